using System.Collections.Specialized;
using System.Drawing;
using Rhino;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Display;
using Rhino.Render;

namespace ElviDex.Common.Rhino.Attributes
{
  /// <summary>
  /// RhObjectAttributeReader singleton
  /// </summary>
  /// <remarks>
  /// Since it is a singleton, all injections have to be done only once via the static Setters.
  /// This can be done in a static initializer or e.g. using <see cref="CommonInjectionExtensions.InjectSdPublicLib(ElviDexSdkContext)"/>
  /// </remarks>
  public class RhObjectAttributeReaderSingleton : IRhObjectAttributeReader
  {
    #region RhinoObject.Attributes readers
    /// <summary>
    /// Gets the name of the layer of the .3dm object
    /// </summary>
    /// <param name="geo">.3dm object</param>
    /// <returns>name of the layer</returns>
    public string ReadLayerName(RhinoObject geo)
    {
      var layer = GetLayer(geo);
      if (layer == null)
        return null;
      return layer.Name;
    }
    /// <summary>
    /// Gets full path delimited by '::' to identify the layer of a .3dm object
    /// </summary>
    /// <param name="geo">.3dm object</param>
    /// <returns>full path delimited by '::'</returns>
    public string ReadLayerFullPath(RhinoObject geo)
    {
      // Null when the object has no layer; FullPath uses "::" between levels, which the converter
      // splits on when writing back.
      return GetLayer(geo)?.FullPath;
    }
    /// <summary>
    /// Reads the name of the .3dm object
    /// </summary>
    /// <param name="geo">.3dm object</param>
    /// <returns>name of the object</returns>
    public string ReadName(RhinoObject geo)
    {
      return geo.Attributes.Name;
    }
    /// <summary>
    /// Retrieves the plot color of .3dm object
    /// </summary>
    /// <param name="geo">.3dm object</param>
    /// <param name="parentHierarchy">optional parent hierarchy, is mandatory only if the ObjectPlotColorSource of the object is "from parent"</param>
    /// <returns>the plot color</returns>
    public System.Drawing.Color ReadPlotColor(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy = null)
    {
      // Source resolution order: parent (recursively up the hierarchy), otherwise layer, otherwise
      // the object's own plot colour.
      var plotColorSource = geo.Attributes.PlotColorSource;
      if (plotColorSource == ObjectPlotColorSource.PlotColorFromParent)
      {
        var parent = parentHierarchy?.Object;
        if (parent != null)
        {
          // Recursion climbs one hierarchy level per call and ends when a level is not "from
          // parent" or has no object.
          return ReadPlotColor(parent, parentHierarchy.Parent);
        }
        //fallback to layer
        plotColorSource = ObjectPlotColorSource.PlotColorFromLayer;
      }
      if (plotColorSource == ObjectPlotColorSource.PlotColorFromLayer)
      {
        var layer = GetLayer(geo);
        if (layer != null)
          return layer.PlotColor;
      }
      else if (plotColorSource == ObjectPlotColorSource.PlotColorFromDisplay)
      {
        // Display source resolves through the object's display colour, called without a hierarchy
        // so a "from parent" colour there falls back to the layer.
        return ReadColor(geo);
      }

      // Reached for "from object" and also when the layer lookup failed.
      return geo.Attributes.PlotColor;
    }
    /// <summary>
    /// Retrieves the object color of .3dm object
    /// </summary>
    /// <param name="geo">.3dm object</param>
    /// <param name="parentHierarchy">optional parent hierarchy, is mandatory only if the ObjectColorSource of the object is "from parent"</param>
    /// <returns>the object color</returns>
    public System.Drawing.Color ReadColor(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy = null)
    {
      var objSource = geo.Attributes.ColorSource;
      if (objSource == ObjectColorSource.ColorFromParent)
      {
        var parent = parentHierarchy?.Object;
        if (parent != null)
        {
          return ReadColor(parent, parentHierarchy?.Parent);
        }
        //fallback to layer
        objSource = ObjectColorSource.ColorFromLayer;
      }
      if (objSource == ObjectColorSource.ColorFromLayer)
      {
        var layer = GetLayer(geo);
        if (layer != null)
          return layer.Color;
      }
      else if (objSource == ObjectColorSource.ColorFromMaterial)
      {
        // Material source takes the diffuse colour of the material's simulated display material,
        // falling back to the default material when none is defined.
        var renderMat = GetRenderMaterial(geo);
        return CreateDisplayMaterialFromRenderMaterial(renderMat).Diffuse;
      }
      // Also reached when a layer source finds no layer.
      return geo.Attributes.ObjectColor;
    }
    /// <summary>
    /// Retrieves the plot weight of .3dm object
    /// </summary>
    /// <param name="geo">.3dm object</param>
    /// <param name="parentHierarchy">optional parent hierarchy, is mandatory only if the plot weight of the object is set to "from parent"</param>
    /// <returns>the plot weight</returns>
    public double ReadPlotWeight(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy = null)
    {
      // Same parent, then layer, then object resolution as the colour readers.
      var plotWeightSource = geo.Attributes.PlotWeightSource;
      if (plotWeightSource == ObjectPlotWeightSource.PlotWeightFromParent)
      {
        var parent = parentHierarchy?.Object;
        if (parent != null)
        {
          return ReadPlotWeight(parent, parentHierarchy?.Parent);
        }
        //fallback to layer
        plotWeightSource = ObjectPlotWeightSource.PlotWeightFromLayer;
      }
      if (plotWeightSource == ObjectPlotWeightSource.PlotWeightFromLayer)
      {
        var layer = GetLayer(geo);
        if (layer != null)
          return layer.PlotWeight;
      }
      return geo.Attributes.PlotWeight;
    }
    /// <summary>
    /// Retrieves the user text stored as user strings on the .3dm attributes of the object
    /// </summary>
    /// <param name="geo">.3dm object</param>
    /// <returns>the user text</returns>
    public NameValueCollection ReadAttributeUserText(RhinoObject geo)
    {
      return geo.Attributes.GetUserStrings();
    }
    /// <summary>
    /// Retrieves the user text stored as user strings on the .3dm geometry of the object
    /// </summary>
    /// <param name="geo">.3dm object</param>
    /// <returns>the user text</returns>
    public NameValueCollection ReadGeometryUserText(RhinoObject geo)
    {
      return geo.Geometry.GetUserStrings();
    }
    #endregion
    #region Retrieve topology and object references
    /// <summary>
    /// Retrieves a layer in a .3dm document based on the object layer index
    /// </summary>
    /// <param name="geo">.3dm object</param>
    /// <returns>the layer if one was found</returns>
    public Layer GetLayer(RhinoObject geo)
    {
      RhinoDoc doc = geo.Document;
      // Negative layer indexes mean no layer and return null; callers treat null as "no layer
      // value".
      if (geo.Attributes.LayerIndex < 0)
        return null;
      return doc.Layers[geo.Attributes.LayerIndex];
    }
    #endregion
    #region Rhino.Display and Rhino.DocObjects

    /// <summary>
    /// Create a <see cref="global::Rhino.DocObjects.Material"/> from a <see cref="DisplayMaterial"/>.
    /// </summary>
    /// <param name="displayMaterial"></param>
    /// <returns></returns>
    public global::Rhino.DocObjects.Material CreateMaterialFromDisplayMaterial(DisplayMaterial displayMaterial)
    {
      return new global::Rhino.DocObjects.Material
      {
        DiffuseColor = displayMaterial.Diffuse,
        EmissionColor = displayMaterial.Emission,
        Shine = displayMaterial.Shine * global::Rhino.DocObjects.Material.MaxShine,
        SpecularColor = displayMaterial.Specular,
        Transparency = displayMaterial.Transparency
      };
    }
    /// <summary>
    /// Create a <see cref="DisplayMaterial"/> from a <see cref="RenderMaterial"/>.
    /// </summary>
    /// <param name="renderMaterial"></param>
    /// <returns></returns>
    public DisplayMaterial CreateDisplayMaterialFromRenderMaterial(RenderMaterial renderMaterial)
    {
      // Texture generation is skipped; only colour and scalar properties are needed for the
      // display material.
      var simMaterial = renderMaterial.SimulatedMaterial(RenderTexture.TextureGeneration.Skip);
      return new DisplayMaterial(simMaterial);
    }
    #endregion
    #region Render Material
    /// <summary>
    /// Retrieves a RenderMaterial from Rhino.DocObjects.Material.
    /// Also returns a parent RenderMaterial (in case a layer override is in effect), if one is found.
    /// </summary>
    /// <remarks>If parameter parentHierarchy is set, it possibly decides if the layer or the parent is used</remarks>
    /// <param name="geo">.3dm object</param>
    /// <param name="parentHierarchy">optional parent hierarchy, is mandatory only if the RenderMaterial is set to "from parent" of the object</param>
    /// <returns>the render material</returns>
    private RenderMaterial GetDefinedRenderMaterial(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy = null)
    {
      RenderMaterial renderMaterial = null;
      var matSource = geo.Attributes.MaterialSource;
      // Lookups use the object's own document table, also for a parent after recursion.
      MaterialTable matTable = geo.Document.Materials;

      if (matSource == ObjectMaterialSource.MaterialFromParent)
      {
        var parent = parentHierarchy?.Object;
        if (parent != null)
          return GetDefinedRenderMaterial(parent, parentHierarchy?.Parent);

        //fallback to layer
        matSource = ObjectMaterialSource.MaterialFromLayer;
      }
      if (matSource == ObjectMaterialSource.MaterialFromLayer)
      {
        var layer = GetLayer(geo);
        if (layer != null)
        {
          // Old (v5) layer material
          renderMaterial = layer.RenderMaterial;
          if (renderMaterial != null)
            return renderMaterial;

          // New (v6) layer material
          if (layer.RenderMaterialIndex != -1)
            return matTable[layer.RenderMaterialIndex].RenderMaterial;
        }
      }
      else if (matSource == ObjectMaterialSource.MaterialFromObject)
      {
        // -1 means the object has no own material and yields null, so callers fall back to the
        // default.
        if (geo.Attributes.MaterialIndex != -1)
          return matTable[geo.Attributes.MaterialIndex].RenderMaterial;
      }
      // Null is the signal for "no defined material", used by the default-material checks below.
      return null;
    }
    /// <summary>
    /// Retrieves a RenderMaterial from Rhino.DocObjects.Material.
    /// </summary>
    /// <remarks>If parameter parentHierarchy is set, it possibly decides if the layer or the parent is used</remarks>
    /// <param name="geo">.3dm object</param>
    /// <param name="parentHierarchy">optional parent hierarchy, is mandatory only if the RenderMaterial is set to "from parent" of the object</param>
    /// <returns>the render material</returns>
    public RenderMaterial GetRenderMaterial(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy = null)
    {
      var mat = GetDefinedRenderMaterial(geo, parentHierarchy);
      if (mat != null)
        return mat;

      // Fall back to the default material.
      return global::Rhino.DocObjects.Material.DefaultMaterial.RenderMaterial;
    }
    /// <summary>
    /// Determines whether geometry will use the default render material or not.
    /// </summary>
    /// <remarks>If parameter parentHierarchy is set, it possibly decides if the layer or the parent is used</remarks>
    /// <param name="geo">.3dm object</param>
    /// <param name="parentHierarchy">optional parent hierarchy, is mandatory only if the RenderMaterial is set to "from parent" of the object</param>
    /// <returns>true if geometry will use the default render material, otherwise false.</returns>
    public bool UsesDefaultRenderMaterial(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy = null)
    {
      // Uses the same resolution as GetRenderMaterial but reports whether the default fallback
      // would apply.
      var mat = GetDefinedRenderMaterial(geo, parentHierarchy);
      if (mat != null)
        return false;
      return true;
    }
    /// <summary>
    /// Determines whether geometry will use the default render material or not.
    /// </summary>
    /// <remarks>If parameter parentHierarchy is set, it possibly decides if the layer or the parent is used</remarks>
    /// <param name="geo">.3dm object</param>
    /// <param name="parentHierarchy">mandatory parent hierarchy, is mandatory only if the RenderMaterial is set to "from parent" of the object</param>
    /// <param name="renderMaterial">render material</param>
    /// <returns>true if geometry will use the default render material, otherwise false.</returns>
    public bool UsesDefaultRenderMaterial(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy, out RenderMaterial renderMaterial)
    {
      // The out value is never null: the defined material, or the default when none is defined.
      renderMaterial = GetDefinedRenderMaterial(geo, parentHierarchy);
      if (renderMaterial == null)
      {
        // Fall back to the default material.
        renderMaterial = global::Rhino.DocObjects.Material.DefaultMaterial.RenderMaterial;
        return true;
      }
      return false;
    }
    #endregion
  }
}
