namespace ElviDex.Common.Attributes
{
  /// <summary>
  /// Which attributes are taken over when attributes are converted
  /// </summary>
  public interface IAttributeInclusionSettings
  {
    bool Name { get; set; }
    bool Layer { get; set; }
    bool NestedLayer { get; set; }
    bool ObjectColor { get; set; }
    bool PlotColor { get; set; }
    bool PlotWeight { get; set; }
    bool Material { get; set; }
    bool UserText { get; set; }
    /// <summary>
    /// User text replaces a value of the same key read from the other attributes
    /// </summary>
    bool UserTextPriority { get; set; }
  }
}
