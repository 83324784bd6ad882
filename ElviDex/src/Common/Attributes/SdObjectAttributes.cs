using System.Collections.Generic;

namespace ElviDex.Common.Attributes
{
  /// <inheritdoc/>
  public class SdObjectAttributes : ISdObjectAttributes
  {
    public SdObjectAttributes(IDictionary<string, object> attributes)
    {
      UserDictionary = new Dictionary<string, object>(attributes);
    }

    /// <inheritdoc/>
    public IDictionary<string, object> UserDictionary { get; }

    /// <inheritdoc/>
    public bool TryGetValue<T>(string key, out T value)
    {
      if (UserDictionary.TryGetValue(key, out var obj) && obj is T typed)
      {
        value = typed;
        return true;
      }
      value = default(T);
      return false;
    }
  }
}
