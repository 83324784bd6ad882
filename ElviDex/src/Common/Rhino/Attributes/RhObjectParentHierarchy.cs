using Rhino.DocObjects;

namespace ElviDex.Common.Rhino.Attributes
{
  /// <inheritdoc/>
  public class RhObjectParentHierarchy : IRhObjectParentHierarchy
  {
    public RhObjectParentHierarchy(RhinoObject obj, IRhObjectParentHierarchy parent = null)
    {
      Object = obj;
      Parent = parent;
    }

    /// <inheritdoc/>
    public RhinoObject Object { get; }
    /// <inheritdoc/>
    public IRhObjectParentHierarchy Parent { get; }
  }
}
