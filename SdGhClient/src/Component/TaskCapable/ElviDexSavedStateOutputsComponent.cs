/*
 * Lists the output chunks of a saved state as component outputs, whose number is set by the data
 * itself. PresolveInstance reads the saved state input and schedules an async fetch of its output
 * chunks. When results arrive and no chunk-to-output mapping exists yet, one output is created per
 * chunk and its index recorded; the solve then expires and aborts so a fresh solve can fill the
 * new outputs. Later solves look each chunk up by id and set its data tree on the recorded output.
 * The mapping and the model id are saved with the document, so a reopened file reuses the existing
 * outputs instead of creating them again.
 */
using Grasshopper.Kernel;
using SdGhClient.Common;
using SdGhClient.Dto;
using SdGhClient.Goo;
using SdGhClient.Models;
using SdGhClient.Service.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SdGhClient.Component.TaskCapable
{
    public class ElviDexSavedStateOutputsComponent : ElviDexTaskCapableComponentBase<IEnumerable<OutputChunkDto>>,
      IGH_VariableParameterComponent
    {

        /// <summary>
        /// Keys under which Write stores the model id and the chunk-id mapping and from which Read
        /// restores them.
        /// </summary>
        private const string SERIALIZE_MODEL_ID = "model_id";
        private const string SERIALIZE_OUTPUT_IDS = "outputs";


        private readonly ISdGhSavedStateService savedStateService;

        public ElviDexSavedStateOutputsComponent() :
            base("Saved State Outputs", "StateOutputs", "List the outputs and their values associated with a"
                + " ElviDex Saved State. Local use only!", "ElviDex", "Client plugin")
        {

            // Resolved once per instance from the shared container; PresolveInstance uses it to
            // fetch the chunks.
            savedStateService = SdGhClientContainer.Container.Resolve<ISdGhSavedStateService>();
        }

        public override Guid ComponentGuid => new Guid("7ce62b44-93ef-4968-a215-64bd1ba1cff3");

        /// <summary>
        /// Maps a chunk Id to the index of its output parameter. A non-empty mapping means outputs
        /// already exist, and that stops InsertParameters from adding more.
        /// </summary>
        private Dictionary<string, int> chunkIdOutputParamIndexDict = new Dictionary<string, int>();

        /// <summary>
        /// Holds -1 until RegisterInputParams assigns the registered input's index.
        /// </summary>
        private int idxSavedStateInput = -1;

        /// <summary>
        /// Backend model id of the last saved state read, compared with each new input so that a
        /// change of model produces a remark.
        /// </summary>
        private string modelId;

        protected override System.Drawing.Bitmap Icon => Properties.Resources.saved_state_outputs;

        /// <summary>
        /// None of the variable-parameter hooks allow edits, so outputs come only from
        /// InsertParameters.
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

        public void VariableParameterMaintenance()
        {
        }

        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            if (reader.ItemExists(SERIALIZE_MODEL_ID))
                modelId = reader.GetString(SERIALIZE_MODEL_ID);

            // An empty mapping is never written, so when the key is absent the field keeps the
            // empty dictionary it was initialized with.
            if (reader.ItemExists(SERIALIZE_OUTPUT_IDS))
            {
                var buffer = reader.GetByteArray(SERIALIZE_OUTPUT_IDS);
                chunkIdOutputParamIndexDict = buffer.Deserialize<Dictionary<string, int>>();
            }
            return base.Read(reader);
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            if (modelId != null)
                writer.SetString(SERIALIZE_MODEL_ID, modelId);

            if (chunkIdOutputParamIndexDict.Any())
                writer.SetByteArray(SERIALIZE_OUTPUT_IDS, chunkIdOutputParamIndexDict.Serialize());

            return base.Write(writer);
        }

        protected override void PresolveInstance(IGH_DataAccess DA)
        {
            // An unusable input schedules no task for this iteration.
            if (!TryGetSavedStateInput(DA, out var savedState))
                return;

            // The fetch runs on a worker thread after login, and its result reaches SetOutputData
            // in the output pass.
            ScheduleTask(() => savedStateService.GetOutputChunksAsync(savedState));
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            idxSavedStateInput = pManager.AddParameter(new Parameters.ElviDexSavedStateParameter(),
                "Saved State", "S", "Saved State to list inputs from.", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
        }

        protected override void SetOutputData(IGH_DataAccess DA, IEnumerable<OutputChunkDto> result)
        {
            // Creating outputs changes the parameter layout, so this solve is abandoned and a new
            // one is requested; the second pass finds the mapping filled and sets the data.
            if (InsertParameters(result))
            {
                ExpireSolution(true);
                DA.AbortComponentSolution();
                return;
            }
            AddValuesToOutputParameters(DA, result);
        }

        private void AddValuesToOutputParameters(IGH_DataAccess DA, IEnumerable<OutputChunkDto> result)
        {
            // Indices that received a chunk; each output missing from this list gets a remark
            // after the loop.
            var outputIdxSet = new List<int>();
            foreach (var resultChunk in result)
            {
                if (!chunkIdOutputParamIndexDict.ContainsKey(resultChunk.ChunkDto.Id))
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Remark,
                        $"No component output found for output chunk {resultChunk.ChunkDto.Name}");
                    continue;
                }

                var outputParamIdx = chunkIdOutputParamIndexDict[resultChunk.ChunkDto.Id];
                // The index is recorded before the null check, so a chunk without a wrapper still
                // counts as matched and simply leaves its output empty.
                outputIdxSet.Add(outputParamIdx);
                try
                {
                    var wrapper = resultChunk.ChunkWrapper;
                    if (wrapper is null)
                        continue;
                    var chunkData = facade.GhStructureToSdtfAssetConverter.ExtractChunkData(wrapper.Chunk);
                    DA.SetDataTree(outputParamIdx, chunkData.GH_Structure);
                }
                catch (Exception ex)
                {
                    var message = $"Failed to set data for output \"{resultChunk.ChunkDto.Name}\": {ex.Message}";
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning,
                        message);
                }
            }
            for (int i = 0, len = Params.Output.Count; i < len; i++)
            {
                if (outputIdxSet.Contains(i))
                    continue;
                var outparm = Params.Output[i];
                AddRuntimeMessage(GH_RuntimeMessageLevel.Remark,
                    $"Model does not contain a matching output chunk for component output {outparm.Name}");
            }
        }

        private bool InsertParameters(IEnumerable<OutputChunkDto> result)
        {
            // Runs only once, because any existing mapping, whether built earlier or read from the
            // file, means the outputs are already there.
            if (chunkIdOutputParamIndexDict.Count > 0)
                return false;

            foreach (var item in result)
            {
                var chunk = item.ChunkDto;
                // Chunks for which no parameter can be made are skipped and get no output.
                var ghParam = facade.SdGhParamUtilsExt.CreateGhParameter(chunk);
                if (ghParam is null)
                    continue;

                // No outputs are registered up front, so with three chunks where the middle one
                // yields no parameter, the other two map to indices 0 and 1. A repeated chunk id
                // makes Add throw, and the base class reports that as a warning.
                if (Params.RegisterOutputParam(ghParam))
                {
                    // note: keep a record of the chunk id in order to set data corectly on subsequent solves.
                    chunkIdOutputParamIndexDict.Add(chunk.Id, Params.Output.IndexOf(ghParam));
                }
            }

            // With no output created there is nothing to solve again for, so the cycle is skipped.
            if (chunkIdOutputParamIndexDict.Count == 0)
                return false;
            // Notifies Grasshopper of the new outputs before the caller expires the solution.
            Params.OnParametersChanged();
            AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "Outputs have been added to the component.");
            return true;
        }

        private bool TryGetSavedStateInput(IGH_DataAccess DA, out ElviDexSavedState savedState)
        {
            savedState = null;
            ElviDexSavedStateGoo savedStateGoo = null;
            // A missing value and an invalid one give the same warning and both stop the fetch.
            if (!DA.GetData(idxSavedStateInput, ref savedStateGoo))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Invalid saved state value.");
                return false;
            }
            if (!savedStateGoo.IsValid)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Invalid saved state value.");
                return false;
            }
            savedState = savedStateGoo.Value;

            // A different model only produces a remark and the solve still proceeds; the new id
            // then replaces the old one, so feeding the same new state again gives no further
            // remark.
            if (!string.IsNullOrEmpty(modelId) && modelId != savedState.PlatformBackendModelId)
            {
                var message = new StringBuilder($"Model {modelId} has already been set and outputs have been instantiated. ");
                message.AppendLine("Using a saved state of another model might result in component outputs being ignored. ");
                message.AppendLine("Create a new instance of this component to make sure all saved state outputs have matching component outputs. ");
                AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, message.ToString());
            }

            modelId = savedState.PlatformBackendModelId;

            return true;
        }

        public override void BakeGeometry(Rhino.RhinoDoc doc, List<Guid> obj_ids)
        {
            // Default document attributes are used when the caller gives none.
            var att = doc.CreateDefaultAttributes();
            BakeGeometry(doc, att, obj_ids);
        }

        public override void BakeGeometry(Rhino.RhinoDoc doc, Rhino.DocObjects.ObjectAttributes att,
          List<Guid> obj_ids)
        {
            // Every output is handed to the baking helper, including outputs that received no
            // data.
            foreach (var ghParam in Params.Output)
            {
                facade.GhBaking.BakeGeometry(ghParam, doc, att, obj_ids, null);
            }
        }
    }
}
