/*
 * Converts values to and from sdTF items and reads geometry out of buffer views holding 3dm
 * content. TryConvertToJson turns a plain value into a type hint plus JSON value, and
 * ConvertFromJson turns it back. ReadObject either decodes the item's inline JSON the same way or
 * looks the item up in the 3dm file of its buffer view, which is parsed once per view and cached.
 * Both attribute conversions apply this per entry. The factory properties are set from outside and
 * must be assigned before the methods that call them run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using ElviDex.Common.Attributes;
using ElviDex.Public.Material;
using ElviDex.Public.Rhino.Material;
using ElviDex.Public.Rhino.SdDtf.Factory;
using ElviDex.Public.SdDtf.Factory;
using Newtonsoft.Json.Linq;
using Rhino.Display;
using Rhino.FileIO;

namespace ElviDex.Public.SdDtf.Util
{
    /// <inheritdoc/>
    public class SdDtfValueConverterSingleton : ISdDtfValueConverter
    {
        /// <summary>
        /// Buffer views with any other content type give no 3dm file, so their items read as null.
        /// </summary>
        private const string Rhino3dmContentType = "model/vnd.3dm";

        /// <summary>
        /// The 3dm content of each buffer view, read once and dropped with the view
        /// </summary>
        private readonly ConditionalWeakTable<ISdDtfBufferView, File3dm> files = new ConditionalWeakTable<ISdDtfBufferView, File3dm>();

        /// <summary>
        /// Creates the attribute containers and their data items in ConvertToSdDtfAttributes.
        /// </summary>
        public ISdDtfComponentFactory ComponentFactory { private get; set; }

        public ISdCommonComponentsFactory SdCommonComponentsFactory { private get; set; }

        /// <summary>
        /// Builds the material objects that ConvertFromJson returns for the "material" type hint.
        /// </summary>
        public IRhMaterialFactory RhMaterialFactory { private get; set; }

        /// <summary>
        /// "#" followed by lower-case RRGGBBAA
        /// </summary>
        private static string ToHex(Color c) => $"#{c.R:x2}{c.G:x2}{c.B:x2}{c.A:x2}";

        /// <summary>
        /// Reads RRGGBBAA after "#" or "0x"
        /// </summary>
        public static Color FromHex(string text)
        {
            // A "#" prefix skips one character and anything else skips two. For example,
            // "#ff000080" yields 0xff000080. Text that is not hex throws FormatException, and more
            // than eight hex digits throw OverflowException.
            var rgba = Convert.ToUInt32(text.Substring(text.StartsWith("#") ? 1 : 2), 16);
            // The low byte is alpha and the top byte is red. Tracing 0xff000080: alpha 0x80, red
            // 0xff, green 0, blue 0.
            return Color.FromArgb((int)(rgba & 0xff), (int)(rgba >> 24), (int)(rgba >> 16 & 0xff), (int)(rgba >> 8 & 0xff));
        }

        /// <inheritdoc/>
        public bool TryConvertToJson(object value, out string typeHint, out object json)
        {
            (typeHint, json) = value switch
            {
                double or float => ("double", Convert.ToDouble(value)),
                int or long => ("int", Convert.ToInt64(value)),
                bool => ("boolean", value),
                string => ("string", value),
                Color color => ("color", ToHex(color)),
                IMaterial material => ("material", new JObject
                {
                    ["color"] = ToHex(material.Color),
                    ["metalness"] = material.Metalness,
                    ["transparency"] = material.Transparency
                }),
                _ => (null, null)
            };
            // The switch arms are the only source of a hint. Any other value type hits the default
            // arm, giving false with both outputs null. Floats and ints are widened to double and
            // long.
            return typeHint != null;
        }

        /// <summary>
        /// The value of a JSON value of the type hint; the JSON value itself for other type hints
        /// </summary>
        private object ConvertFromJson(string typeHint, object json)
        {
            // A null hint and the "string" hint both fall to default, so the JSON value comes back
            // unchanged.
            switch (typeHint)
            {
                case "double":
                    // The invariant culture makes string input such as "1.5" parse the same on
                    // every machine locale.
                    return Convert.ToDouble(json, CultureInfo.InvariantCulture);
                case "int":
                    // Ints are written as long by TryConvertToJson, but here they are read as
                    // Int32, so a value outside the Int32 range throws OverflowException.
                    return Convert.ToInt32(json, CultureInfo.InvariantCulture);
                case "boolean":
                    return Convert.ToBoolean(json, CultureInfo.InvariantCulture);
                case "color":
                    return FromHex((string)json);
                case "material":
                    // The keys match the ones TryConvertToJson writes for a material. Metalness is
                    // carried in the display material's Shine.
                    var material = (JObject)json;
                    return RhMaterialFactory.CreateFromRhinoDisplayMaterial(new DisplayMaterial
                    {
                        Diffuse = FromHex((string)material["color"]),
                        Shine = (double)material["metalness"],
                        Transparency = (double)material["transparency"]
                    });
                default:
                    return json;
            }
        }

        /// <inheritdoc/>
        public object ReadObject(ISdDtfDataItem item)
        {
            // An item without an accessor or buffer view holds its value inline as JSON.
            var view = item.Accessor?.BufferView;
            if (view == null)
                return ConvertFromJson(item.TypeHint?.Name, item.Value);
            // GetValue runs the factory only for a view not yet seen and caches its result, null
            // included. The bytes are cut from the shared buffer by the view's offset and length
            // before being parsed.
            var file = files.GetValue(view, v => v.ContentType != Rhino3dmContentType || v.Buffer?.Data == null ? null
                : File3dm.FromByteArray(v.Buffer.Data.Skip((int)v.ByteOffset).Take((int)v.ByteLength).ToArray()));
            // The accessor id is read as the object's GUID inside the file. An unparsable id, a
            // missing file or a missing object all give null.
            var geometry = Guid.TryParse(item.Accessor.Id, out var id) ? file?.Objects.FindId(id)?.Geometry : null;
            // A point with the Point3d type hint comes back as a bare Point3d.
            // GhCastingSingleton.TryCastToRhinoGeometry turns it back into a Point when baking.
            return geometry is global::Rhino.Geometry.Point point && item.TypeHint?.Name == Rhino3dmSdDtfBufferView.Point3dTypeName ? point.Location : (object)geometry;
        }

        /// <inheritdoc/>
        public ISdDtfAttributes ConvertToSdDtfAttributes(ISdObjectAttributes attributes)
        {
            // Null in gives null out, whereas ConvertToSdObjectAttributes turns null into an empty
            // dictionary.
            if (attributes == null)
                return null;
            var result = ComponentFactory.CreateAttributes();
            foreach (var entry in attributes.UserDictionary)
            {
                // Entries whose value type has no type hint are dropped without error.
                if (TryConvertToJson(entry.Value, out string typeHint, out object json))
                    result.Entries[entry.Key] = ComponentFactory.CreateValueDataItem(json, ComponentFactory.CreateTypeHint(typeHint), null);
            }
            return result;
        }

        /// <inheritdoc/>
        public ISdObjectAttributes ConvertToSdObjectAttributes(ISdDtfAttributes attributes)
        {
            var result = new Dictionary<string, object>();
            // Null attributes are treated as having no entries.
            foreach (var entry in attributes?.Entries ?? new Dictionary<string, ISdDtfDataItem>())
            {
                // Only inline entries are kept; entries backed by an accessor are skipped.
                if (entry.Value.Accessor == null)
                    result[entry.Key] = ConvertFromJson(entry.Value.TypeHint?.Name, entry.Value.Value);
            }
            return SdCommonComponentsFactory.CreateSdObjectAttributes(result);
        }
    }
}
