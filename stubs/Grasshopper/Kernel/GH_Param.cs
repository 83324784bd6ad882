// Stand-in for the Grasshopper host: the base of parameters holding goo of type T.
using GH_IO.Serialization;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Grasshopper.Kernel
{
    public abstract class GH_Param<T> : GH_ActiveObject, IGH_Param where T : class, IGH_Goo
    {
        protected GH_Structure<T> m_data = new GH_Structure<T>();
        private readonly List<IGH_Param> sources = new List<IGH_Param>();

        protected GH_Param(GH_InstanceDescription tag) : base(tag)
        {
        }

        public Type Type => typeof(T);

        public GH_ParamAccess Access { get; set; }

        public bool Optional { get; set; }

        IGH_Structure IGH_Param.VolatileData => m_data;

        public IList<IGH_Param> Sources => sources.AsReadOnly();

        public int SourceCount => sources.Count;

        public void AddSource(IGH_Param source)
        {
            if (!sources.Contains(source))
                sources.Add(source);
        }

        /// <summary>
        /// Takes the data of the sources, branch by branch, cast to T; without sources, the
        /// parameter's own data.
        /// </summary>
        public virtual void CollectData()
        {
            ClearData();
            if (sources.Count == 0)
            {
                CollectLocalData();
                return;
            }
            foreach (var source in sources)
                AddVolatileDataTree(source.VolatileData);
        }

        /// <summary>
        /// The data of a parameter without sources; none here.
        /// </summary>
        protected virtual void CollectLocalData()
        {
        }

        public virtual void ClearData()
        {
            m_data.Clear();
        }

        public override void ComputeData()
        {
            ClearRuntimeMessages();
            CollectData();
        }

        /// <summary>
        /// Appends the value cast to T; a value that does not cast gives a null item and an error.
        /// </summary>
        public void AddVolatileData(GH_Path path, object data)
        {
            T item = null;
            if (data != null && !GooCast.TryCast(data, out item))
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Data conversion failed from {data.GetType().Name} to {typeof(T).Name}");
            m_data.Append(item, path);
        }

        public void AddVolatileDataList(GH_Path path, IEnumerable list)
        {
            m_data.EnsurePath(path);
            foreach (var data in list)
                AddVolatileData(path, data);
        }

        public void AddVolatileDataTree(IGH_Structure tree)
        {
            for (int i = 0; i < tree.PathCount; i++)
            {
                var path = tree.get_Path(i);
                AddVolatileDataList(path, tree.get_Branch(path));
            }
        }

        public virtual void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
        }

        public override bool Write(GH_IWriter writer)
        {
            writer.SetInt32("Access", (int)Access);
            writer.SetBoolean("Optional", Optional);
            return base.Write(writer);
        }

        public override bool Read(GH_IReader reader)
        {
            Access = (GH_ParamAccess)reader.GetInt32("Access");
            Optional = reader.GetBoolean("Optional");
            return base.Read(reader);
        }
    }
}
