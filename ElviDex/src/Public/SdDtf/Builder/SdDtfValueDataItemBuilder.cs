/*
 * Turns plain values into sdTF items that hold their JSON form directly, with no buffer. Both the
 * support check and item creation go through ValueConverter.TryConvertToJson, so an object is
 * supported exactly when an item can be made of it; ComponentFactory and ValueConverter must be
 * set before use.
 */
using System;
using ElviDex.Public.SdDtf.Factory;
using ElviDex.Public.SdDtf.Util;

namespace ElviDex.Public.SdDtf.Builder
{
    /// <summary>
    /// Makes items holding plain values (numbers, integers, booleans, strings, colours, materials) as JSON values
    /// </summary>
    public class SdDtfValueDataItemBuilder : ISdDtfDataItemBuilder
    {
        /// <inheritdoc/>
        public int Priority { get => 0; }

        public ISdDtfComponentFactory ComponentFactory { private get; set; }

        public ISdDtfValueConverter ValueConverter { private get; set; }

        /// <inheritdoc/>
        public ISdDtfDataItem CreateDataItem(object obj)
        {
            // The item gets no attributes.
            return CreateDataItem(obj, null);
        }

        /// <inheritdoc/>
        public ISdDtfDataItem CreateDataItem(object obj, ISdDtfAttributes attributes)
        {
            if (!ValueConverter.TryConvertToJson(obj, out string typeHint, out object json))
                throw new ArgumentException($"Objects of type {obj?.GetType().Name} are no plain values");
            // Each item gets a new type hint object; the writer later merges hints that share a
            // name.
            return ComponentFactory.CreateValueDataItem(json, ComponentFactory.CreateTypeHint(typeHint), attributes);
        }

        /// <inheritdoc/>
        public bool IsObjectSupported(object obj)
        {
            return ValueConverter.TryConvertToJson(obj, out string _, out object _);
        }
    }
}
