// Stand-in for the Grasshopper host: a data tree, branches of goo items by path in the order added.
using Grasshopper.Kernel.Types;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Grasshopper.Kernel.Data
{
    public class GH_Structure<T> : IGH_Structure, IEnumerable<T> where T : IGH_Goo
    {
        /// <summary>
        /// Paths keep the order in which they were first added, and AllData and enumeration follow
        /// that order; Grasshopper's GH_Structure keeps its paths sorted instead.
        /// </summary>
        private readonly List<GH_Path> paths = new List<GH_Path>();
        private readonly Dictionary<GH_Path, List<T>> branches = new Dictionary<GH_Path, List<T>>();

        public int PathCount => paths.Count;

        public IList<GH_Path> Paths => paths.AsReadOnly();

        public GH_Path get_Path(int index) => paths[index];

        /// <summary>
        /// The branch at the path, or null when the tree has no such path.
        /// </summary>
        public List<T> get_Branch(GH_Path path) => branches.TryGetValue(path, out var branch) ? branch : null;

        IList IGH_Structure.get_Branch(GH_Path path) => get_Branch(path);

        public List<T> EnsurePath(GH_Path path)
        {
            if (!branches.TryGetValue(path, out var branch))
            {
                branch = new List<T>();
                branches.Add(path, branch);
                paths.Add(path);
            }
            return branch;
        }

        public void Append(T data) => Append(data, new GH_Path(0));

        public void Append(T data, GH_Path path) => EnsurePath(path).Add(data);

        void IGH_Structure.Append(IGH_Goo data, GH_Path path) => Append((T)data, path);

        public void Clear()
        {
            paths.Clear();
            branches.Clear();
        }

        public IEnumerable<T> AllData(bool skipNulls)
        {
            return paths.SelectMany(p => branches[p]).Where(item => !skipNulls || item != null);
        }

        IEnumerable<IGH_Goo> IGH_Structure.AllData(bool skipNulls) => AllData(skipNulls).Cast<IGH_Goo>();

        public IEnumerator<T> GetEnumerator() => AllData(false).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
