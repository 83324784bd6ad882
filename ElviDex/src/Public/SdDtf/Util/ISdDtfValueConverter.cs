using ElviDex.Common.Attributes;

namespace ElviDex.Public.SdDtf.Util
{
    /// <summary>
    /// Converts plain values (numbers, integers, booleans, strings, colours, materials), attributes and items to their sdTF form and back
    /// </summary>
    public interface ISdDtfValueConverter
    {
        /// <summary>
        /// <c>true</c> if the value is a plain value, with its type hint name and JSON value
        /// </summary>
        bool TryConvertToJson(object value, out string typeHint, out object json);
        /// <summary>
        /// The object of the item: Rhino geometry read from its 3dm buffer, or the plain value; null if it cannot be read
        /// </summary>
        object ReadObject(ISdDtfDataItem item);
        /// <summary>
        /// The sdTF form of the attributes whose values are plain values, or null for null
        /// </summary>
        ISdDtfAttributes ConvertToSdDtfAttributes(ISdObjectAttributes attributes);
        /// <summary>
        /// The attributes with plain values (empty for null)
        /// </summary>
        ISdObjectAttributes ConvertToSdObjectAttributes(ISdDtfAttributes attributes);
    }
}
