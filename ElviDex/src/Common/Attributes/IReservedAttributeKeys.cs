namespace ElviDex.Common.Attributes
{
  /// <summary>
  /// The attribute keys that ElviDex reserves for the attributes it converts
  /// </summary>
  public interface IReservedAttributeKeys
  {
    string Name { get; }
    string Layer { get; }
    string NestedLayer { get; }
    string Color { get; }
    string PlotColor { get; }
    string PlotWeight { get; }
    string Material { get; }
    /// <summary>
    /// True if the key is one of the reserved keys
    /// </summary>
    bool IsReserved(string key);
  }
}
