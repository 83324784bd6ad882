// Stand-in for the Grasshopper host: the data access of one iteration, reading inputs and filling outputs.
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Grasshopper.Kernel
{
    internal class GH_DataAccess : IGH_DataAccess
    {
        private readonly GH_Component component;

        public GH_DataAccess(GH_Component component, int iteration)
        {
            this.component = component;
            Iteration = iteration;
        }

        public int Iteration { get; private set; }

        public bool Aborted { get; private set; }

        public void AbortComponentSolution()
        {
            Aborted = true;
        }

        /// <summary>
        /// The item of this iteration (the last item once the input has fewer), cast to T.
        /// </summary>
        public bool GetData<T>(int index, ref T destination)
        {
            // All branches are flattened into one list here, while Grasshopper matches items along
            // the paths of the data trees.
            var items = component.Params.Input[index].VolatileData.AllData(false).ToList();
            if (items.Count == 0 || !GooCast.TryCast(items[Math.Min(Iteration, items.Count - 1)], out T value))
                return false;
            destination = value;
            return true;
        }

        public bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo
        {
            var data = component.Params.Input[index].VolatileData;
            tree = new GH_Structure<T>();
            for (int i = 0; i < data.PathCount; i++)
            {
                var path = data.get_Path(i);
                foreach (var item in data.get_Branch(path))
                    tree.Append(GooCast.TryCast(item, out T value) ? value : default(T), path);
            }
            return true;
        }

        public bool SetData(int index, object data)
        {
            // Every iteration writes to branch {0} here; Grasshopper instead takes the output path
            // from the input paths of the iteration.
            component.Params.Output[index].AddVolatileData(new GH_Path(0), data);
            return true;
        }

        public bool SetDataList(int index, IEnumerable data)
        {
            component.Params.Output[index].AddVolatileDataList(new GH_Path(Iteration), data);
            return true;
        }

        public bool SetDataTree(int index, IGH_Structure tree)
        {
            component.Params.Output[index].AddVolatileDataTree(tree);
            return true;
        }
    }
}
