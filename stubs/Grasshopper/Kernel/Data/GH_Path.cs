// Stand-in for the Grasshopper host: the path of a data tree branch, e.g. {0;1}.
using System.Linq;

namespace Grasshopper.Kernel.Data
{
    public class GH_Path
    {
        private readonly int[] indices;

        public GH_Path(params int[] indices)
        {
            this.indices = (int[])indices.Clone();
        }

        public int[] Indices => (int[])indices.Clone();

        public override bool Equals(object obj)
        {
            return obj is GH_Path other && indices.SequenceEqual(other.indices);
        }

        public override int GetHashCode()
        {
            return indices.Aggregate(17, (hash, i) => hash * 31 + i);
        }

        public override string ToString()
        {
            return "{" + string.Join(";", indices) + "}";
        }
    }
}
