// Stand-in for the Grasshopper host: a parameter that keeps its own (persistent) data for when it has no sources.
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    public abstract class GH_PersistentParam<T> : GH_Param<T> where T : class, IGH_Goo
    {
        protected GH_PersistentParam(GH_InstanceDescription tag) : base(tag)
        {
        }

        public GH_Structure<T> PersistentData { get; } = new GH_Structure<T>();

        /// <summary>
        /// Replaces the persistent data by the values, cast to T, in branch {0}.
        /// </summary>
        public void SetPersistentData(params object[] values)
        {
            PersistentData.Clear();
            foreach (var value in values)
                if (GooCast.TryCast(value, out T item))
                    PersistentData.Append(item);
        }

        protected override void CollectLocalData()
        {
            AddVolatileDataTree(PersistentData);
        }
    }
}
