using Rhino;
using Rhino.DocObjects;
using Rhino.Display;
using Rhino.Render;
using ElviDex.Common;
using ElviDex.Common.Attributes;
using ElviDex.Public.Material;
using ElviDex.Public.Rhino.Material;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace ElviDex.Common.Rhino.Attributes
{
  /// <summary>
  /// IRhObjectAttributeConverter singleton
  /// </summary>
  /// <remarks>
  /// Since it is a singleton, all injections have to be done only once via the static Setters.
  /// This can be done in a static initializer or e.g. using <see cref="CommonInjectionExtensions.InjectSdPublicLib(ElviDexSdkContext)"/>
  /// </remarks>
  public class RhObjectAttributeConverterSingleton : IRhObjectAttributeConverter
  {
    /// <summary>
    /// Describes a Rhino Document section name used to store each referenced <see cref="IMaterial"/> alongside its assigned Rhino material index
    /// </summary>
    private readonly string ELVIDEXMATERIALS_SECTION_KEY = "ELVIDEX_MATERIALS";
    /// <summary>
    /// The <see cref="IRhObjectAttributeReader"/> Setter
    /// </summary>
    public IRhObjectAttributeReader AttributeReader
    {
      private get;
      set;
    }
    /// <summary>
    /// The <see cref="IReservedAttributeKeys"/> Setter
    /// </summary>
    public IReservedAttributeKeys ReservedAttributeKeys
    {
      private get;
      set;
    }
    /// <summary>
    /// The <see cref="ISdCommonComponentsFactory"/> Setter
    /// </summary>
    public ISdCommonComponentsFactory SdCommonComponentsFactory
    {
      private get;
      set;
    }
    /// <summary>
    /// The <see cref="IRhMaterialFactory"/> Setter
    /// </summary>
    public IRhMaterialFactory RhMaterialFactory
    {
      private get;
      set;
    }
    /// <summary>
    /// Converter of a Rhino.DocObjects.RhinoObject into an <see cref="ISdObjectAttributes"/>
    /// </summary>
    /// <param name="robj">Source Rhino.DocObjects.RhinoObject</param>
    /// <param name="options">Conversion options</param>
    /// <param name="parent">Optional parent used in case the options.Material equals ObjectMaterialSource.MaterialFromParent</param>
    /// <returns><see cref="ISdObjectAttributes"/></returns>
    public ISdObjectAttributes ConvertRhinoObjectAttributesToSdObjectAttributes(RhinoObject robj, IAttributeInclusionSettings options, IRhObjectParentHierarchy parent = null)
    {
      // Keys are added in a fixed order (name, layer, nested layer, colours, plot weight,
      // material) so user text processed last can only override them when UserTextPriority is set.
      IDictionary<string, object> attributes = new Dictionary<string, object>();
      if (options.Name)
      {
        var name = AttributeReader.ReadName(robj);
        if (name != null)
          attributes.Add(ReservedAttributeKeys.Name, name);
      }
      if (options.Layer)
      {
        var layer = AttributeReader.ReadLayerName(robj);
        if (layer != null)
          attributes.Add(ReservedAttributeKeys.Layer, layer);
      }
      if (options.NestedLayer)
      {
        var nLayer = AttributeReader.ReadLayerFullPath(robj);
        if (nLayer != null)
          attributes.Add(ReservedAttributeKeys.NestedLayer, nLayer);
      }
      // Colour, plot colour and plot weight are always added when enabled, because the reader
      // resolves parent and layer sources down to a concrete value instead of returning null.
      if (options.ObjectColor)
      {
        var color = AttributeReader.ReadColor(robj, parent);
        attributes.Add(ReservedAttributeKeys.Color, color);
      }
      if (options.PlotColor)
      {
        var plotColor = AttributeReader.ReadPlotColor(robj, parent);
        attributes.Add(ReservedAttributeKeys.PlotColor, plotColor);
      }
      if (options.PlotWeight)
      {
        var plotWeight = AttributeReader.ReadPlotWeight(robj, parent);
        attributes.Add(ReservedAttributeKeys.PlotWeight, plotWeight);
      }
      // The material goes render material, then display material, then factory material; an object
      // without a defined material yields the default material rather than skipping the key.
      if (options.Material)
      {
        var renderMat = AttributeReader.GetRenderMaterial(robj, parent);
        var displayMat = AttributeReader.CreateDisplayMaterialFromRenderMaterial(renderMat);
        var ShapeViewerMat = RhMaterialFactory.CreateFromRhinoDisplayMaterial(displayMat);
        attributes.Add(ReservedAttributeKeys.Material, ShapeViewerMat);
      }
      if (options.UserText)
      {
        var userText = AttributeReader.ReadAttributeUserText(robj);
        // A user key that equals a reserved key such as the name key is dropped unless
        // UserTextPriority is set, in which case it replaces the value read above.
        foreach (var key in userText.AllKeys)
        {
          var value = userText[key];
          if (!attributes.ContainsKey(key))
            attributes.Add(key, value);
          else
          {
            if (options.UserTextPriority)
              attributes[key] = value;
          }
        }
      }
      return SdCommonComponentsFactory.CreateSdObjectAttributes(attributes);
    }
    /// <summary>
    /// Converter of an <see cref="ISdObjectAttributes"/> into a new Rhino.DocObjects.ObjectAttributes
    /// </summary>
    /// <param name="attributes"></param>
    /// <param name="options"></param>
    /// <param name="doc"></param>
    /// <param name="errorMessages"></param>
    /// <returns></returns>
    public ObjectAttributes ConvertSdObjectAttributesToRhinoObjectAttributes(ISdObjectAttributes attributes, IAttributeInclusionSettings options, RhinoDoc doc, List<string> errorMessages = null)
    {
      return ConvertSdObjectAttributesToRhinoObjectAttributes(attributes, options, doc, new ObjectAttributes(), errorMessages);
    }
    /// <summary>
    /// Converter of an <see cref="ISdObjectAttributes"/> into an existing Rhino.DocObjects.ObjectAttributes
    /// </summary>
    /// <param name="attributes"></param>
    /// <param name="options"></param>
    /// <param name="doc"></param>
    /// <param name="objectAttributes"></param>
    /// <param name="errorMessages"></param>
    /// <returns></returns>
    public ObjectAttributes ConvertSdObjectAttributesToRhinoObjectAttributes(ISdObjectAttributes attributes, IAttributeInclusionSettings options, RhinoDoc doc, ObjectAttributes objectAttributes, List<string> errorMessages = null)
    {
      // A null target is replaced with fresh attributes, so callers always get a non-null result.
      if (objectAttributes == null)
        objectAttributes = new ObjectAttributes();

      if (options.Name)
      {
        if (attributes.TryGetValue(ReservedAttributeKeys.Name, out string name))
          objectAttributes.Name = name;
      }
      // Nested layer takes precedence over plain layer; the plain layer branch runs only when the
      // nested path is disabled, missing, null or doc is null.
      if (options.NestedLayer && doc != null && attributes.TryGetValue(ReservedAttributeKeys.NestedLayer, out string nestedLayersStr) && nestedLayersStr != null)
      {
        // Example: "Walls :: Ext::::Brick" yields "Walls", "Ext", "Brick"; empty segments are
        // removed and each part is trimmed before matching.
        var splits = nestedLayersStr.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim());
        int index = 0;
        Layer parent = null;
        foreach (var layerStr in splits)
        {
          // The first segment is matched only among top-level layers (empty parent id), so a
          // same-named child elsewhere is not picked up.
          if (parent == null)
          {
            parent = doc.Layers?.FirstOrDefault(x => x.ParentLayerId == Guid.Empty && x.Name == layerStr);
            if (parent == null)
            {
              if (Layer.IsValidName(layerStr))
              {
                index = doc.Layers.Add(layerStr, Color.Black);
                parent = doc.Layers.FindIndex(index);
              }
              else
              {
                // After an invalid top-level name parent stays null, so the next segment is again
                // treated as a top-level layer.
                errorMessages?.Add($"Invalid layer name \"{layerStr}\".");
              }
            }
            else
              index = parent.Index;
          }
          else
          {
            // Each following segment is matched only among the direct children of the layer
            // resolved so far, creating missing ones under it.
            var otherLayer = parent.GetChildren()?.FirstOrDefault(l => l.Name == layerStr);
            if (otherLayer == null)
            {
              if (Layer.IsValidName(layerStr))
              {
                var layer = new Layer();
                layer.Name = layerStr;
                layer.ParentLayerId = parent.Id;
                layer.Color = System.Drawing.Color.Black;
                otherLayer = layer;

                index = doc.Layers.Add(otherLayer);
                otherLayer = doc.Layers.FindIndex(index);
              }
              else
              {
                // An invalid child name leaves otherLayer null, which resets parent below, so the
                // next segment restarts at top level while index keeps the last valid layer.
                errorMessages?.Add($"Invalid layer name \"{layerStr}\".");
              }
            }
            else
              index = otherLayer.Index;

            // For a newly added child this is the table entry, whose Id the next child uses as
            // ParentLayerId.
            parent = otherLayer;
          }
        }

        // When every segment was invalid or the path was empty, index stays 0, so the object lands
        // on layer index 0.
        objectAttributes.LayerIndex = index;
      }
      else if (options.Layer && doc != null && attributes.TryGetValue(ReservedAttributeKeys.Layer, out string layerString) && layerString != null)
      {
        string layer = layerString.Trim();
        // The name is looked up anywhere in the table; a new layer is added at top level in black.
        var foundLayer = doc.Layers.FindName(layer, RhinoMath.UnsetIntIndex);
        if (foundLayer != null)
          objectAttributes.LayerIndex = foundLayer.Index;
        else
        {
          if (Layer.IsValidName(layer))
          {
            objectAttributes.LayerIndex = doc.Layers.Add(layer, Color.Black);
          }
          else
          {
            errorMessages?.Add($"Invalid layer name \"{layer}\".");
          }
        }
      }
      if (options.ObjectColor)
      {
        if (attributes.TryGetValue(ReservedAttributeKeys.Color, out Color color))
        {
          objectAttributes.ObjectColor = color;
          objectAttributes.ColorSource = ObjectColorSource.ColorFromObject;
        }
      }
      if (options.PlotColor)
      {
        if (attributes.TryGetValue(ReservedAttributeKeys.PlotColor, out Color plotColor))
        {
          objectAttributes.PlotColor = plotColor;
          objectAttributes.PlotColorSource = ObjectPlotColorSource.PlotColorFromObject;
        }
      }
      if (options.PlotWeight)
      {
        if (attributes.TryGetValue(ReservedAttributeKeys.PlotWeight, out double weight))
        {
          objectAttributes.PlotWeight = weight;
          objectAttributes.PlotWeightSource = ObjectPlotWeightSource.PlotWeightFromObject;
        }
        else if (attributes.TryGetValue(ReservedAttributeKeys.PlotWeight, out string weightString) && weightString != null)
        {
          if (Double.TryParse(weightString, out double weightdouble))
          {
            objectAttributes.PlotWeight = weightdouble;
            objectAttributes.PlotWeightSource = ObjectPlotWeightSource.PlotWeightFromObject;
          }
        }
      }
      if (options.Material)
      {
        // Materials are reused by the index recorded in the document strings for this material's
        // hash code, so equal hash codes share one Rhino material.
        if (attributes.TryGetValue(ReservedAttributeKeys.Material, out IMaterial shapeviewerMaterial) && shapeviewerMaterial != null)
        {
          int index = -1;
          //does a corresponding Rhino Material exist in doc?
          if (!TryGetMaterialRhinoDocIndex(shapeviewerMaterial, doc, out index))
          {
            //add material and get index
            index = AddMaterialToDoc(shapeviewerMaterial, doc);
          }
          objectAttributes.MaterialIndex = index;
          objectAttributes.MaterialSource = ObjectMaterialSource.MaterialFromObject;
        }
      }
      if (options.UserText)
      {
        // Only non-null, non-reserved values are written, and only value types and strings, stored
        // as ToString(); reference types other than string are skipped.
        foreach (var kvp in attributes.UserDictionary)
        {
          string key = kvp.Key;
          var value = kvp.Value;
          var type = kvp.Value?.GetType();
          if (value != null && !ReservedAttributeKeys.IsReserved(key))
          {
            if (type.IsPrimitive || type.IsValueType || value is string)
              objectAttributes.SetUserString(key, value.ToString());
          }
        }
      }

      return objectAttributes;
    }
    /// <inheritdoc />
    public int AddMaterialToDoc(IMaterial material, RhinoDoc doc)
    {
      // The document material takes the material's own values, without simulating glTF 2.
      var displayMaterial = RhMaterialFactory.CreateRhinoDisplayMaterial(material, simulateGltf2: false);

      var docMaterial = AttributeReader.CreateMaterialFromDisplayMaterial(displayMaterial);

      //create render material
      var renderMat = RenderMaterial.CreateBasicMaterial(docMaterial, doc);

      //add material and render material to doc
      int index = doc.Materials.Add(docMaterial);
      // Both a plain material and a basic render material built from it are added; the returned
      // index refers to the plain material table.
      doc.RenderMaterials.Add(renderMat);


      //add reference to shapeviewer material
      int hashCode = material.GetHashCode();

      // Records hash code to material index under the section key; the lookup below depends on
      // this same section and key format.
      doc.Strings.SetString(ELVIDEXMATERIALS_SECTION_KEY, hashCode.ToString(), index.ToString());

      return index;
    }
    /// <summary>
    /// Fetches a Rhino Document Index reference from the ShapeViewer Material hash code reference that's stored inside the Rhino Document Strings.
    /// </summary>
    /// <param name="materialToLookFor"></param>
    /// <param name="doc"></param>
    /// <param name="foundIndex"></param>
    /// <returns></returns>
    private bool TryGetMaterialRhinoDocIndex(IMaterial materialToLookFor, RhinoDoc doc, out int foundIndex)
    {
      foundIndex = -1;

      var hashCode = materialToLookFor.GetHashCode();

      // Hash codes are per-process for types that do not override GetHashCode, so the stored
      // mapping only matches across sessions when the material type defines a stable hash.
      var value = doc.Strings.GetValue(ELVIDEXMATERIALS_SECTION_KEY, hashCode.ToString());

      // A missing entry, a non-numeric value, or an index that is outside the table or names a
      // deleted material counts as not found and leads to a new material.
      if (!string.IsNullOrEmpty(value) && int.TryParse(value, out int parsedIndex)
        && parsedIndex >= 0 && parsedIndex < doc.Materials.Count && !doc.Materials[parsedIndex].IsDeleted)
      {
        foundIndex = parsedIndex;
        return true;
      }
      else return false;
    }
  }
}
