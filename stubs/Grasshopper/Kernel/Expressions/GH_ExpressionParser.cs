// Stand-in for the Grasshopper host: evaluates expressions of literal values.
using Grasshopper.Kernel.Types;
using System.Globalization;

namespace Grasshopper.Kernel.Expressions
{
    public class GH_ExpressionParser
    {
        /// <summary>
        /// "text" in double quotes gives the text, true/false a boolean, a number a number;
        /// anything else cannot be evaluated here and gives null.
        /// </summary>
        public IGH_Goo Evaluate(string expression)
        {
            var text = expression?.Trim() ?? string.Empty;
            if (text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\""))
                return new GH_String(text.Substring(1, text.Length - 2));
            if (bool.TryParse(text, out var boolean))
                return new GH_Boolean(boolean);
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                return new GH_Number(number);
            return null;
        }
    }
}
