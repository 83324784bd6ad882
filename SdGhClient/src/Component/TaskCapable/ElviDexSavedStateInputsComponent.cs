/*
 * Exposes the input values stored in a saved state as component outputs that are created at
 * runtime from the model's parameter definitions. PresolveInstance checks the saved state and
 * schedules the service call that fetches its input parameters, and SetOutputData receives them.
 * On a result with no outputs mapped yet, InsertParameters adds one tree output per parameter and
 * records each parameter id with its output index. The solution is then expired and this pass
 * aborted, so the next pass writes values through AddValuesToOutputParameters. The model id and
 * that mapping are written to and read from the document, so a reopened component reuses its
 * outputs instead of creating them again.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.Public.Grasshopper.SdDtf.Util;
using ElviDex.Public.SdDtf.Util;
using SdGhClient.Common;
using SdGhClient.Dto;
using SdGhClient.Models;
using SdGhClient.Parameters;
using SdGhClient.Service.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SdGhClient.Component.TaskCapable
{
    /// <summary>
    /// Implements IGH_VariableParameterComponent but refuses every user insert or remove, so
    /// outputs change only through InsertParameters.
    /// </summary>
    public class ElviDexSavedStateInputsComponent : ElviDexTaskCapableComponentBase<IEnumerable<InputParameterDto>>, IGH_VariableParameterComponent
    {
        public override Guid ComponentGuid
        {
            get { return new Guid("b934c357-28ab-483b-a6bb-cbeef726478c"); }
        }

        /// <summary>
        /// Resolved once in the constructor and used to fetch the saved state's input parameters.
        /// </summary>
        readonly ISdGhSavedStateService savedStateService = null;

        #region Model Inputs/Outputs

        int idxSavedStateInput = -1;

        #endregion

        /// <summary>
        /// Keys under which modelId and the output mapping are stored in the component's archive.
        /// </summary>
        const string SERIALIZE_MODEL_ID = @"model_id";
        const string SERIALIZE_OUTPUTS_IDS = @"outputs";

        /// <summary>
        /// SDK ElviDex model identifier
        /// </summary>
        string modelId = null;
        /// <summary>
        /// Parameter id - deserialized output index in GH component dictionary
        /// </summary>
        Dictionary<string, int> parameterIdOutputParamIndexDict = new Dictionary<string, int>();

        public ElviDexSavedStateInputsComponent() : base("Saved State Inputs", "StateInputs", "List the inputs and their values associated with a ElviDex Saved State. Local use only!", "ElviDex", "Client plugin")
        {
            savedStateService = SdGhClientContainer.Container.Resolve<ISdGhSavedStateService>();
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.saved_state_inputs;

        #region Parameter manager

        /// <summary>
        /// Returning false here and in CanRemoveParameter keeps users from adding or removing
        /// outputs by hand.
        /// </summary>
        public bool CanInsertParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        public bool CanRemoveParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        public IGH_Param CreateParameter(GH_ParameterSide side, int index)
        {
            throw new NotImplementedException("Not implemented.");
        }

        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// The custom values are read before base.Read restores the output parameters. Without the
        /// outputs key the mapping stays empty, so the first solve inserts outputs.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            if (reader.ItemExists(SERIALIZE_MODEL_ID))
            {
                modelId = reader.GetString(SERIALIZE_MODEL_ID);
            }

            if (reader.ItemExists(SERIALIZE_OUTPUTS_IDS))
            {
                byte[] buffer = reader.GetByteArray(SERIALIZE_OUTPUTS_IDS);
                parameterIdOutputParamIndexDict = buffer.Deserialize<Dictionary<string, int>>();
            }

            return base.Read(reader);
        }

        /// <summary>
        /// Nothing to adjust, since outputs are only ever added by InsertParameters.
        /// </summary>
        public void VariableParameterMaintenance()
        {
        }

        /// <summary>
        /// Each value is written only when present, so an empty mapping is not stored and reads
        /// back as the empty default.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Model
            if (modelId != null)
            {
                writer.SetString(SERIALIZE_MODEL_ID, modelId);
            }

            // Outputs
            if (parameterIdOutputParamIndexDict.Any())
            {
                writer.SetByteArray(SERIALIZE_OUTPUTS_IDS, parameterIdOutputParamIndexDict.Serialize<Dictionary<string, int>>());
            }

            return base.Write(writer);
        }

        #endregion
        /// <summary>
        /// An invalid saved state posts an error in TryGetSavedStateInput and no task is scheduled.
        /// </summary>
        protected override void PresolveInstance(IGH_DataAccess DA)
        {
            if (TryGetSavedStateInput(DA, out ElviDexSavedState savedState))
            {
                ScheduleTask(() => savedStateService.GetParametersForInputAsync(savedState));
            }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            idxSavedStateInput = pManager.AddParameter(new ElviDexSavedStateParameter(), "Saved State", "S", "Saved State to list inputs from.", GH_ParamAccess.item);
        }

        /// <summary>
        /// No outputs at registration; they are created from the first fetched result.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {}

        /// <summary>
        /// When outputs were just added, ExpireSolution(true) queues a new solve and this pass
        /// stops. On the rerun the mapping is filled, InsertParameters returns false and the values
        /// are written.
        /// </summary>
        protected override void SetOutputData(IGH_DataAccess DA, IEnumerable<InputParameterDto> result)
        {
            if (InsertParameters(result))
            {
                ExpireSolution(true);
                DA.AbortComponentSolution();
                return;
            }

            AddValuesToOutputParameters(DA, result);
        }

        #region Data

        /// <summary>
        /// Writes each parameter to its mapped output and collects the indices written. Example:
        /// mapping {a:0, b:1} and a result with a and c warns about c, sets output 0 and then warns
        /// that output 1 has no matching parameter.
        /// </summary>
        void AddValuesToOutputParameters(IGH_DataAccess DA, IEnumerable<InputParameterDto> result)
        {
            List<int> valuesToSetIndices = new List<int>();

            foreach (var inputParameter in result)
            {
                GeometryBackendParameterDto paramDef = inputParameter.ParameterDefinition;
                string parameterId = paramDef.Id;
                bool isSdtfAsset = inputParameter.IsSdtfType;

                if (!parameterIdOutputParamIndexDict.ContainsKey(parameterId))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"No component output found for model parameter {paramDef.Name}");
                    continue;
                }

                int outParamIdx = parameterIdOutputParamIndexDict[parameterId];
                valuesToSetIndices.Add(outParamIdx);

                // A null chunk skips the write, but its index is already recorded, so that output
                // draws no missing-parameter warning.
                if (isSdtfAsset)
                {
                    var chunkDownloadResult = inputParameter.ChunkWrapper;
                    if (chunkDownloadResult == null)
                    {
                        continue;
                    }

                    // The converter turns the downloaded chunk into a Grasshopper data structure
                    // that is written as a whole tree.
                    IGhSdDtfChunkData chunkData = facade.GhStructureToSdtfAssetConverter.ExtractChunkData(chunkDownloadResult.Chunk);
                    DA.SetDataTree(outParamIdx, chunkData.GH_Structure);
                }
                else
                {
                    // Other types arrive as string values and are converted to goo according to
                    // the parameter's type.
                    IGH_Goo goo = facade.SdGhParamUtilsExt.ConvertParameterStringValueToGoo(inputParameter.ParameterDefinition.Type, inputParameter.Value);
                    DA.SetData(outParamIdx, goo);
                }
            }

            for (int i = 0, len = Params.Output.Count; i < len; ++i)
            {
                if(!valuesToSetIndices.Contains(i))
                {
                    IGH_Param param = Params.Output[i];
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Model does not contain a matching parameter for component output { param.Name}");
                }
            }
        }

        bool InsertParameters(IEnumerable<InputParameterDto> result)
        {
            // A non-empty mapping means outputs already exist, either created earlier or read from
            // the document, so outputs are inserted at most once per instance.
            if (parameterIdOutputParamIndexDict.Count > 0)
                return false;

            foreach (InputParameterDto input in result)
            {
                GeometryBackendParameterDto paramDefinition = input.ParameterDefinition;

                // A parameter for which no output can be created gets no mapping and is warned
                // about later in AddValuesToOutputParameters.
                IGH_Param outParam = facade.SdGhParamUtilsExt.CreateGhParameter(paramDefinition);

                if (outParam != null)
                {
                    // Tree access lets these outputs take both SetDataTree for chunk data and
                    // SetData for single values.
                    outParam.Access = GH_ParamAccess.tree;

                    if (Params.RegisterOutputParam(outParam))
                    {
                        // The stored index is the output's position after registration, which
                        // AddValuesToOutputParameters uses directly.
                        parameterIdOutputParamIndexDict.Add(paramDefinition.Id, Params.Output.IndexOf(outParam));
                    }
                }
            }
            // With no output added there is nothing to solve again for; the values are set now.
            if (parameterIdOutputParamIndexDict.Count == 0)
                return false;
            // Tells Grasshopper the output layout has changed before the solution is expired.
            Params.OnParametersChanged();
            AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "Outputs have been added to the component.");
            return true;
        }

        #endregion

        #region Request

        bool TryGetSavedStateInput(IGH_DataAccess DA, out ElviDexSavedState savedState)
        {
            savedState = null;

            Goo.ElviDexSavedStateGoo savedStateGoo = null;
            if (!DA.GetData(idxSavedStateInput, ref savedStateGoo))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid saved state value.");
                return false;
            }

            if (!savedStateGoo.IsValid)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid saved state value.");
                return false;
            }

            savedState = savedStateGoo.Value;

            // Warns only when an earlier model id exists and differs. Outputs are kept, so the new
            // model's parameters without a matching id are each warned about later.
            if (!string.IsNullOrEmpty(modelId) && modelId != savedState.PlatformBackendModelId)
            {
                StringBuilder sb = new StringBuilder($"Model {modelId} has already been set and outputs have been instantiated. ");
                sb.AppendLine("Using a saved state of another model might result in component outputs being ignored. ");
                sb.AppendLine("Create a new instance of this component to make sure all saved state inputs have matching component outputs. ");
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, sb.ToString());
            }

            // Overwritten even after the warning, so a repeated solve with the same new state does
            // not warn again.
            modelId = savedState.PlatformBackendModelId;

            return true;
        }
        #endregion

        public override void BakeGeometry(Rhino.RhinoDoc doc, List<Guid> obj_ids)
        {
            // Default document attributes are created, then baking goes through the overload
            // below.
            var att = doc.CreateDefaultAttributes();   //use this function instead of doc->Attributes because it now includes meta-data.
            BakeGeometry(doc, att, obj_ids);
        }

        /// <summary>
        /// Bakes every output parameter through the facade's baking helper, appending the new
        /// object ids to obj_ids.
        /// </summary>
        public override void BakeGeometry(Rhino.RhinoDoc doc, Rhino.DocObjects.ObjectAttributes att, List<Guid> obj_ids)
        {
            foreach (IGH_Param param in Params.Output)
            {
                facade.GhBaking.BakeGeometry(param, doc, att, obj_ids, null);
            }
        }
    }
}
