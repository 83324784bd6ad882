// Stand-in for the Grasshopper host: the casts between values and goo that parameters and goo types share.
using Rhino.Geometry;
using System;
using System.Drawing;
using System.Globalization;

namespace Grasshopper.Kernel.Types
{
    internal static class GooCast
    {
        public static object Unwrap(object source)
        {
            return source is IGH_Goo goo ? goo.ScriptVariable() : source;
        }

        /// <summary>
        /// Converts between text, numbers, booleans and colours (invariant culture).
        /// </summary>
        public static bool TryConvert(object value, Type type, out object result)
        {
            // Only text, numbers, booleans and colours convert here, while Grasshopper's own
            // GH_Convert also converts geometry types, such as lines to curves.
            result = null;
            if (value == null)
                return false;
            if (type.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }
            try
            {
                if (type == typeof(string))
                    result = Convert.ToString(value, CultureInfo.InvariantCulture);
                else if (type == typeof(Color) && value is string html)
                    result = ColorTranslator.FromHtml(html);
                else if (type == typeof(Color) && value is int argb)
                    result = Color.FromArgb(argb);
                else if ((type == typeof(double) || type == typeof(int) || type == typeof(bool)) && value is IConvertible)
                    result = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                result = null;
            }
            return result != null;
        }

        public static bool CastFrom<T>(object source, ref T value)
        {
            if (!TryConvert(Unwrap(source), typeof(T), out var result))
                return false;
            value = (T)result;
            return true;
        }

        public static bool CastTo<T, Q>(T value, out Q target)
        {
            var ok = TryConvert(value, typeof(Q), out var result);
            target = ok ? (Q)result : default(Q);
            return ok;
        }

        /// <summary>
        /// The built-in goo for a value; values of no built-in type are wrapped as they are.
        /// </summary>
        public static IGH_Goo ToGoo(object value)
        {
            // Grasshopper's GH_Convert.ToGoo also gives specific goo for more types, such as
            // GH_Brep for a Brep; here any type not listed becomes a GH_ObjectWrapper.
            switch (value)
            {
                case null: return null;
                case IGH_Goo goo: return goo;
                case string s: return new GH_String(s);
                case bool b: return new GH_Boolean(b);
                case int i: return new GH_Integer(i);
                case double d: return new GH_Number(d);
                case Color c: return new GH_Colour(c);
                case Point3d p: return new GH_Point(p);
                case Mesh m: return new GH_Mesh(m);
                case Curve c: return new GH_Curve(c);
                default: return new GH_ObjectWrapper(value);
            }
        }

        /// <summary>
        /// Casts an item or value to T: as it is, through a new T's CastFrom, or through the item's CastTo.
        /// </summary>
        public static bool TryCast<T>(object source, out T target)
        {
            target = default(T);
            if (source == null)
                return false;
            if (source is T same)
            {
                target = same;
                return true;
            }
            var value = Unwrap(source);
            if (value is T plain)
            {
                target = plain;
                return true;
            }
            if (typeof(IGH_Goo).IsAssignableFrom(typeof(T)))
            {
                if (typeof(T).IsAbstract || typeof(T).IsInterface)
                {
                    if (!(ToGoo(value) is T wrapped))
                        return false;
                    target = wrapped;
                    return true;
                }
                var created = (IGH_Goo)Activator.CreateInstance(typeof(T));
                try
                {
                    if (!created.CastFrom(source) && !(source is IGH_Goo && value != null && created.CastFrom(value)))
                        return false;
                }
                catch (Exception)
                {
                    // a goo's CastFrom may throw on a value it does not expect
                    return false;
                }
                target = (T)created;
                return true;
            }
            if (source is IGH_Goo item && item.CastTo(out target))
                return true;
            var ok = TryConvert(value, typeof(T), out var converted);
            target = ok ? (T)converted : default(T);
            return ok;
        }
    }
}
