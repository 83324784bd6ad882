using System.Linq;

namespace ElviDex.Common.Attributes
{
  /// <inheritdoc/>
  public class ReservedAttributeKeys : IReservedAttributeKeys
  {
    public string Name => "name";
    public string Layer => "layer";
    public string NestedLayer => "nestedLayer";
    public string Color => "color";
    public string PlotColor => "plotColor";
    public string PlotWeight => "plotWeight";
    public string Material => "material";

    /// <inheritdoc/>
    public bool IsReserved(string key)
    {
      return new[] { Name, Layer, NestedLayer, Color, PlotColor, PlotWeight, Material }.Contains(key);
    }
  }
}
