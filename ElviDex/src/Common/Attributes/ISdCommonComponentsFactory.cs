using System.Collections.Generic;

namespace ElviDex.Common.Attributes
{
  /// <summary>
  /// Creates the common attribute components
  /// </summary>
  public interface ISdCommonComponentsFactory
  {
    IAttributeInclusionSettings CreateAttributeInclusionSettings();
    ISdObjectAttributes CreateSdObjectAttributes(IDictionary<string, object> attributes);
  }
}
