// Stand-in for the Grasshopper host: a value list, a source whose data is the value of its selected items.
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Grasshopper.Kernel.Special
{
    public class GH_ValueList : GH_Param<IGH_Goo>
    {
        public GH_ValueList() : base(new GH_InstanceDescription("Value List", "List", "Provides a list of preset values to choose from", "Params", "Input"))
        {
        }

        public override Guid ComponentGuid => new Guid("6c1f3e5a-2b4d-4e7f-9a8c-0d1e2f3a4b5c");

        public List<GH_ValueListItem> ListItems { get; } = new List<GH_ValueListItem>();

        public GH_ValueListMode ListMode { get; set; }

        /// <summary>
        /// Selects the item (alone, but in check list mode) and expires the solution.
        /// </summary>
        public void SelectItem(int index)
        {
            for (int i = 0; i < ListItems.Count; i++)
                if (i == index)
                    ListItems[i].Selected = true;
                else if (ListMode != GH_ValueListMode.CheckList)
                    ListItems[i].Selected = false;
            ExpireSolution(true);
        }

        /// <summary>
        /// The values of the selected items; with none selected, the first item's.
        /// </summary>
        protected override void CollectLocalData()
        {
            var selected = ListItems.Where(i => i.Selected).DefaultIfEmpty(ListItems.FirstOrDefault()).Where(i => i != null);
            foreach (var item in selected)
                AddVolatileData(new GH_Path(0), item.Value);
        }
    }
}
