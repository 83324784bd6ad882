// Stand-in for the Grasshopper host: a component's access to its data in one iteration of its solve.
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System.Collections;

namespace Grasshopper.Kernel
{
    public interface IGH_DataAccess
    {
        int Iteration { get; }
        bool GetData<T>(int index, ref T destination);
        bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo;
        bool SetData(int index, object data);
        bool SetDataList(int index, IEnumerable data);
        bool SetDataTree(int index, IGH_Structure tree);
        void AbortComponentSolution();
    }
}
