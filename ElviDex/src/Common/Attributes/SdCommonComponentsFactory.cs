using System.Collections.Generic;

namespace ElviDex.Common.Attributes
{
  /// <inheritdoc/>
  public class SdCommonComponentsFactory : ISdCommonComponentsFactory
  {
    /// <summary>
    /// Settings that include no attribute until they are set
    /// </summary>
    public IAttributeInclusionSettings CreateAttributeInclusionSettings()
    {
      return new AttributeInclusionSettings();
    }

    /// <inheritdoc/>
    public ISdObjectAttributes CreateSdObjectAttributes(IDictionary<string, object> attributes)
    {
      return new SdObjectAttributes(attributes);
    }
  }
}
