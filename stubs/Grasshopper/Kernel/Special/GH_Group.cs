// Stand-in for the Grasshopper host: a group of document objects, by their ids.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Grasshopper.Kernel.Special
{
    public class GH_Group : GH_DocumentObject
    {
        public GH_Group() : base(new GH_InstanceDescription("Group", "Group", "A group of objects", "Params", "Util"))
        {
        }

        public override Guid ComponentGuid => new Guid("c552a431-af5b-46a9-a8a4-0fcbc27ef596");

        public Color Colour { get; set; }

        public List<Guid> ObjectIDs { get; } = new List<Guid>();

        public void AddObject(Guid id)
        {
            if (!ObjectIDs.Contains(id))
                ObjectIDs.Add(id);
        }

        /// <summary>
        /// The grouped objects that are in the document of the group.
        /// </summary>
        public List<IGH_DocumentObject> Objects()
        {
            var document = OnPingDocument();
            if (document == null)
                return new List<IGH_DocumentObject>();
            return document.Objects.Where(o => ObjectIDs.Contains(o.InstanceGuid)).ToList();
        }
    }
}
