using System.Collections.Specialized;
using System.Drawing;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Render;

namespace ElviDex.Common.Rhino.Attributes
{
  /// <summary>
  /// Reads the attributes of Rhino objects, resolving parent, layer and material sources
  /// </summary>
  public interface IRhObjectAttributeReader
  {
    string ReadLayerName(RhinoObject geo);
    string ReadLayerFullPath(RhinoObject geo);
    string ReadName(RhinoObject geo);
    Color ReadPlotColor(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy = null);
    Color ReadColor(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy = null);
    double ReadPlotWeight(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy = null);
    NameValueCollection ReadAttributeUserText(RhinoObject geo);
    global::Rhino.DocObjects.Material CreateMaterialFromDisplayMaterial(DisplayMaterial displayMaterial);
    DisplayMaterial CreateDisplayMaterialFromRenderMaterial(RenderMaterial renderMaterial);
    RenderMaterial GetRenderMaterial(RhinoObject geo, IRhObjectParentHierarchy parentHierarchy = null);
  }
}
