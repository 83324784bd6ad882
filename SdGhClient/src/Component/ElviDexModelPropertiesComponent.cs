/*
 * Grasshopper component that takes one ElviDex model and splits it into five text outputs: name,
 * slug, description, platform backend ID and geometry backend ID. The register methods store each
 * parameter's index in a field, and SolveInstance reads and writes through those indices, so
 * registration must run first. TryGetModelInput unwraps the goo input and adds an error when the
 * input is missing or invalid; in that case no output is set for that solve.
 */
using Grasshopper.Kernel;
using SdGhClient.Goo;
using SdGhClient.Parameters;
using System;
using System.Linq;

namespace SdGhClient.Component
{
    /// <summary>
    /// Grasshopper component which exposes the particular properties of a ElviDex model.
    /// </summary>
    /// <seealso cref="Grasshopper.Kernel.GH_Component" />
    public class ElviDexModelPropertiesComponent : GH_Component
    {
        /// <summary>
        /// These hold the indices returned by the parameter managers; -1 means not yet registered,
        /// and they stay -1 until the register methods have run.
        /// </summary>
        private int idxDescriptionOutput = -1;
        private int idxGuidOutput = -1;
        private int idxIdOutput = -1;
        private int idxModelInput = -1;
        private int idxNameOutput = -1;

        private int idxSlugOutput = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ElviDexModelPropertiesComponent"/> class.
        /// </summary>
        public ElviDexModelPropertiesComponent() : base("ElviDex Model Properties",
            "ModelProps",
            "Extract the properties associated with a ElviDex model. Local use only!",
            "ElviDex",
            "Client plugin")
        {
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("748ACA77-23E5-4552-92AB-32D86D1A731F"); }
        }

        /// <summary>
        ///     Component icon.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => SdGhClient.Properties.Resources.model_properties;
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // This is the only input, so it gets index 0; item access makes SolveInstance run once
            // per model supplied.
            idxModelInput = pManager.AddParameter(new ElviDexModelParameter(),
                "Model",
                "M",
                "Model to extract properties from",
                GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Output indices follow registration order: Name gets 0, Slug 1, Description 2, ID 3
            // and GUID 4.
            idxNameOutput = pManager.AddTextParameter("Name",
                "N",
                "Name of the ElviDex model.",
                GH_ParamAccess.item);
            idxSlugOutput = pManager.AddTextParameter("Slug",
                "S",
                "Slug of the ElviDex model.",
                GH_ParamAccess.item);
            idxDescriptionOutput = pManager.AddTextParameter("Description",
                "D",
                "Description of the ElviDex model.",
                GH_ParamAccess.item);
            idxIdOutput = pManager.AddTextParameter("ID",
                "I",
                "ID(Platform backend ID) of the ElviDex model.",
                GH_ParamAccess.item);
            idxGuidOutput = pManager.AddTextParameter("GUID",
                "G",
                "GUID(Geometry backend ID) of the ElviDex model.",
                GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // On failure an error message has already been added, and returning here leaves all
            // five outputs empty for this iteration.
            if (!TryGetModelInput(DA, out var model))
            {
                return;
            }

            // The Name output is filled from Title, since the model has no Name member.
            DA.SetData(idxNameOutput, model.Title);
            DA.SetData(idxSlugOutput, model.Slug);
            DA.SetData(idxDescriptionOutput, model.Description);
            // Both IDs are written as text but come from separate backends: the platform ID goes
            // to ID and the geometry ID goes to GUID.
            DA.SetData(idxIdOutput, model.PlatformBackendModelId);
            DA.SetData(idxGuidOutput, model.GeometryBackendModelId);
        }

        /// <summary>
        /// Returns true only when a value was read and its goo reports IsValid; whenever it returns
        /// false, model stays null.
        /// </summary>
        private bool TryGetModelInput(IGH_DataAccess DA, out Models.ElviDexModel model)
        {
            model = null;

            ElviDexModelGoo gooModel = null;

            if (!DA.GetData(idxModelInput, ref gooModel))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid model value.");
                return false;
            }
            // A value can arrive and still be marked invalid, so the goo's own check runs before
            // its value is taken.
            if (!gooModel.IsValid)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid model value.");
                return false;
            }

            model = gooModel.Value;
            return true;
        }
    }
}
