using System.Collections.Generic;

namespace ElviDex.Common.Attributes
{
  /// <summary>
  /// Attributes of an object, by key
  /// </summary>
  public interface ISdObjectAttributes
  {
    /// <summary>
    /// All attributes, by key
    /// </summary>
    IDictionary<string, object> UserDictionary { get; }
    /// <summary>
    /// Gives the value of the key if there is one of type <typeparamref name="T"/>
    /// </summary>
    bool TryGetValue<T>(string key, out T value);
  }
}
