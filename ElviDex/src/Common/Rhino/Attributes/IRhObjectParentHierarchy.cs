using Rhino.DocObjects;

namespace ElviDex.Common.Rhino.Attributes
{
  /// <summary>
  /// The parents of an object (e.g. the block instances holding it), nearest first, used where a value comes "from parent"
  /// </summary>
  public interface IRhObjectParentHierarchy
  {
    /// <summary>
    /// The parent object
    /// </summary>
    RhinoObject Object { get; }
    /// <summary>
    /// The parents of the parent object, or null
    /// </summary>
    IRhObjectParentHierarchy Parent { get; }
  }
}
