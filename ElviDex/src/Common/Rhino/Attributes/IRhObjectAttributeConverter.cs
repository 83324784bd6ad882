using System.Collections.Generic;
using ElviDex.Common.Attributes;
using ElviDex.Public.Material;
using Rhino;
using Rhino.DocObjects;

namespace ElviDex.Common.Rhino.Attributes
{
  /// <summary>
  /// Converts attributes of Rhino objects into <see cref="ISdObjectAttributes"/> and back
  /// </summary>
  public interface IRhObjectAttributeConverter
  {
    ISdObjectAttributes ConvertRhinoObjectAttributesToSdObjectAttributes(RhinoObject robj, IAttributeInclusionSettings options, IRhObjectParentHierarchy parent = null);
    ObjectAttributes ConvertSdObjectAttributesToRhinoObjectAttributes(ISdObjectAttributes attributes, IAttributeInclusionSettings options, RhinoDoc doc, List<string> errorMessages = null);
    ObjectAttributes ConvertSdObjectAttributesToRhinoObjectAttributes(ISdObjectAttributes attributes, IAttributeInclusionSettings options, RhinoDoc doc, ObjectAttributes objectAttributes, List<string> errorMessages = null);
    /// <summary>
    /// Adds the material to the document and returns its material index
    /// </summary>
    int AddMaterialToDoc(IMaterial material, RhinoDoc doc);
  }
}
