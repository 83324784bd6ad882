using ElviDex.Common.Attributes;

namespace ElviDex.Public.Grasshopper.Attributes
{
    /// <summary>
    /// Attributes that a Grasshopper item carries together with its value
    /// </summary>
    public interface ISdGhObjectAttributes : ISdObjectAttributes
    {
        /// <summary>
        /// The value (plain value or Rhino geometry) the attributes belong to
        /// </summary>
        object Object { get; }
    }
}
