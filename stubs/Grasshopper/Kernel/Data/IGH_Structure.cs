// Stand-in for the Grasshopper host: a data tree of any goo type.
using Grasshopper.Kernel.Types;
using System.Collections;
using System.Collections.Generic;

namespace Grasshopper.Kernel.Data
{
    public interface IGH_Structure
    {
        int PathCount { get; }
        GH_Path get_Path(int index);
        IList get_Branch(GH_Path path);
        IEnumerable<IGH_Goo> AllData(bool skipNulls);
        void Append(IGH_Goo data, GH_Path path);
        void Clear();
    }
}
