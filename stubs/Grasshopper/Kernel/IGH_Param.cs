// Stand-in for the Grasshopper host: a parameter, a document object that holds and hands on a data tree.
using Grasshopper.Kernel.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Grasshopper.Kernel
{
    public interface IGH_Param : IGH_DocumentObject
    {
        Type Type { get; }
        GH_ParamAccess Access { get; set; }
        bool Optional { get; set; }
        IGH_Structure VolatileData { get; }
        IList<IGH_Param> Sources { get; }
        int SourceCount { get; }
        void AddSource(IGH_Param source);
        void CollectData();
        void ClearData();
        void AddVolatileData(GH_Path path, object data);
        void AddVolatileDataList(GH_Path path, IEnumerable list);
        void AddVolatileDataTree(IGH_Structure tree);
        void AppendAdditionalMenuItems(ToolStripDropDown menu);
    }
}
