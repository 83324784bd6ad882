// Stand-in for the Grasshopper host: the base of document objects (names, id, attributes, document, state).
using GH_IO.Serialization;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Grasshopper.Kernel
{
    public abstract class GH_DocumentObject : IGH_DocumentObject
    {
        private readonly GH_InstanceDescription description;
        private GH_Document document;

        protected GH_DocumentObject(GH_InstanceDescription tag)
        {
            description = tag;
            InstanceGuid = Guid.NewGuid();
        }

        public Guid InstanceGuid { get; private set; }

        public abstract Guid ComponentGuid { get; }

        public string Name { get => description.Name; set => description.Name = value; }
        public string NickName { get => description.NickName; set => description.NickName = value; }
        public string Description { get => description.Description; set => description.Description = value; }

        public virtual GH_Exposure Exposure => GH_Exposure.primary;

        protected virtual Bitmap Icon => null;

        public IGH_Attributes Attributes { get; set; }

        public virtual void CreateAttributes()
        {
            Attributes = new GH_Attributes(this);
        }

        public GH_Document OnPingDocument()
        {
            return document;
        }

        internal void SetDocument(GH_Document owner)
        {
            document = owner;
        }

        public virtual void AddedToDocument(GH_Document document)
        {
        }

        /// <summary>
        /// Marks the object for the next solution of its document, which runs now when recompute is set.
        /// </summary>
        public virtual void ExpireSolution(bool recompute)
        {
            // Only this object is marked here, and no data is cleared; its targets are marked only
            // once it is solved. Grasshopper instead clears the data and expires downstream
            // objects at once.
            document?.ExpireObject(this, recompute);
        }

        public static ToolStripSeparator Menu_AppendSeparator(ToolStrip menu)
        {
            var separator = new ToolStripSeparator();
            menu.Items.Add(separator);
            return separator;
        }

        public virtual bool Write(GH_IWriter writer)
        {
            writer.SetGuid("InstanceGuid", InstanceGuid);
            writer.SetString("Name", Name);
            writer.SetString("NickName", NickName);
            writer.SetString("Description", Description);
            return true;
        }

        public virtual bool Read(GH_IReader reader)
        {
            InstanceGuid = reader.GetGuid("InstanceGuid");
            Name = reader.GetString("Name");
            NickName = reader.GetString("NickName");
            Description = reader.GetString("Description");
            return true;
        }
    }
}
