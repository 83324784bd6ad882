// Stand-in for the Grasshopper host: one item of a value list, a name and the expression of its value.
using Grasshopper.Kernel.Expressions;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Special
{
    public class GH_ValueListItem
    {
        public GH_ValueListItem(string name, string expression)
        {
            Name = name;
            Expression = expression;
        }

        public string Name { get; set; }

        public string Expression { get; set; }

        public bool Selected { get; set; }

        public IGH_Goo Value => new GH_ExpressionParser().Evaluate(Expression);
    }
}
