// Stand-in for the Grasshopper host: the base of components, solved once per iteration over their inputs.
using GH_IO.Serialization;
using Grasshopper.Kernel.Parameters;
using Rhino;
using Rhino.DocObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Grasshopper.Kernel
{
    public abstract class GH_Component : GH_ActiveObject, IGH_BakeAwareObject
    {
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(new GH_InstanceDescription(name, nickname, description, category, subCategory))
        {
            Params = new GH_ComponentParamServer(this);
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
        }

        public GH_ComponentParamServer Params { get; private set; }

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);

        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);

        protected abstract void SolveInstance(IGH_DataAccess DA);

        public override void ComputeData()
        {
            ClearRuntimeMessages();
            foreach (var input in Params.Input)
                input.CollectData();
            foreach (var output in Params.Output)
                output.ClearData();
            // No BeforeSolveInstance or AfterSolveInstance call wraps the iterations in this stub,
            // unlike Grasshopper, which calls both around every solution.
            SolveIterations();
        }

        /// <summary>
        /// One iteration per item of the longest item-access input (at least one); stops when an
        /// iteration aborts the solution.
        /// </summary>
        internal virtual void SolveIterations()
        {
            for (int i = 0; i < IterationCount; i++)
            {
                var access = new GH_DataAccess(this, i);
                SolveInstance(access);
                if (access.Aborted)
                    return;
            }
        }

        /// <summary>
        /// The count here is the total number of items in all branches of each item-access input.
        /// Grasshopper instead matches the inputs branch by branch with longest-list matching, so
        /// its list and tree inputs also shape the iterations.
        /// </summary>
        internal int IterationCount => Params.Input
            .Where(p => p.Access == GH_ParamAccess.item)
            .Select(p => p.VolatileData.AllData(false).Count())
            .DefaultIfEmpty(0)
            .Max(count => Math.Max(1, count));

        /// <summary>
        /// This stub is bake-capable whenever any output holds a non-null item of any type;
        /// Grasshopper instead asks each bake-aware output parameter whether it can bake.
        /// </summary>
        public virtual bool IsBakeCapable => Params.Output.Any(p => p.VolatileData.AllData(true).Any());

        public virtual void BakeGeometry(RhinoDoc doc, List<Guid> obj_ids)
        {
            BakeGeometry(doc, null, obj_ids);
        }

        /// <summary>
        /// Bakes nothing here; components that bake override this.
        /// </summary>
        public virtual void BakeGeometry(RhinoDoc doc, ObjectAttributes att, List<Guid> obj_ids)
        {
        }

        /// <summary>
        /// Writes the component and, per side, the type and state of each parameter.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            WriteSide(writer, "param_input", Params.Input);
            WriteSide(writer, "param_output", Params.Output);
            return base.Write(writer);
        }

        /// <summary>
        /// Reads the component; parameters that the component does not have yet are created from
        /// their written type.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            ReadSide(reader, "param_input", Params.Input);
            ReadSide(reader, "param_output", Params.Output);
            return base.Read(reader);
        }

        private static void WriteSide(GH_IWriter writer, string name, List<IGH_Param> side)
        {
            writer.SetInt32(name + "_count", side.Count);
            for (int i = 0; i < side.Count; i++)
            {
                var chunk = writer.CreateChunk(name, i);
                chunk.SetString("Type", side[i].GetType().AssemblyQualifiedName);
                side[i].Write(chunk);
            }
        }

        private static void ReadSide(GH_IReader reader, string name, List<IGH_Param> side)
        {
            if (!reader.ItemExists(name + "_count"))
                return;
            for (int i = 0, count = reader.GetInt32(name + "_count"); i < count; i++)
            {
                var chunk = reader.FindChunk(name, i);
                if (i == side.Count)
                    side.Add((IGH_Param)Activator.CreateInstance(Type.GetType(chunk.GetString("Type"), true)));
                side[i].Read(chunk);
            }
        }

        private static int Add(GH_Component owner, List<IGH_Param> side, IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access)
        {
            parameter.Name = name;
            parameter.NickName = nickname;
            parameter.Description = description;
            parameter.Access = access;
            if (side == owner.Params.Input)
                owner.Params.RegisterInputParam(parameter);
            else
                owner.Params.RegisterOutputParam(parameter);
            return side.IndexOf(parameter);
        }

        public class GH_InputParamManager
        {
            private readonly GH_Component owner;

            internal GH_InputParamManager(GH_Component owner)
            {
                this.owner = owner;
            }

            public IGH_Param this[int index] => owner.Params.Input[index];

            public int AddParameter(IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access)
            {
                return Add(owner, owner.Params.Input, parameter, name, nickname, description, access);
            }

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddParameter(new Param_Boolean(), name, nickname, description, access);
            }

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool @default)
            {
                var index = AddBooleanParameter(name, nickname, description, access);
                ((Param_Boolean)this[index]).SetPersistentData(@default);
                return index;
            }

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddParameter(new Param_String(), name, nickname, description, access);
            }

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string @default)
            {
                var index = AddTextParameter(name, nickname, description, access);
                ((Param_String)this[index]).SetPersistentData(@default);
                return index;
            }

            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddParameter(new Param_Integer(), name, nickname, description, access);
            }

            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int @default)
            {
                var index = AddIntegerParameter(name, nickname, description, access);
                ((Param_Integer)this[index]).SetPersistentData(@default);
                return index;
            }
        }

        public class GH_OutputParamManager
        {
            private readonly GH_Component owner;

            internal GH_OutputParamManager(GH_Component owner)
            {
                this.owner = owner;
            }

            public int AddParameter(IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access)
            {
                return Add(owner, owner.Params.Output, parameter, name, nickname, description, access);
            }

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddParameter(new Param_String(), name, nickname, description, access);
            }
        }
    }
}
