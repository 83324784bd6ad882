/*
 * Builds a Grasshopper component whose inputs and outputs come from an ElviDex model rather than
 * from fixed registration. On the first solve with a model, an async task loads the model's
 * backend context and registers one output per output chunk and one optional input per included
 * parameter. It then wires those inputs to a newly created group of floating parameters and
 * expires the component so it solves again. Later solves either send the current input values to
 * the saved state service and store the returned chunk trees, or replay the last stored results,
 * depending on the Active input. A single `resultContext` is shared across all of this: its
 * `ModelId` marks whether setup has happened, it maps parameter indexes to model ids, it holds
 * outputs and runtime messages, and it is saved and loaded with the document.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.DocObjects;
using SdGhClient.Component.Result;
using SdGhClient.Dto;
using SdGhClient.Goo;
using SdGhClient.Models;
using SdGhClient.Parameters;
using SdGhClient.Service.Interfaces;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.Public.Grasshopper.SdDtf.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace SdGhClient.Component.TaskCapable
{
    public class ElviDexComputationComponent : ElviDexTaskCapableComponentBase<ComputationComponentResultContext>, IGH_VariableParameterComponent
    {
        private readonly ISdGhFloatingParametersService floatingParametersService;
        private readonly ISdGhGeometryBackendService geometryBackendService;
        private readonly ISdGhSavedStateService savedStateService;

        /// <summary>
        /// Both indexes stay -1 until `RegisterInputParams` assigns them; every data access below
        /// reads through them.
        /// </summary>
        private int idxActiveInput = -1;
        private int idxModelInput = -1;

        /// <summary>
        /// This one instance is what every scheduled task returns, so `SetOutputData` can read from
        /// the field directly; an empty `ModelId` on it means the dynamic parameters have not been
        /// created yet.
        /// </summary>
        private ComputationComponentResultContext resultContext = new ComputationComponentResultContext();

        public ElviDexComputationComponent() : base(
            "Computation",
            "Computation",
            "Run computations of a ElviDex model. Local use only!",
            "ElviDex",
            "Client plugin"
        )
        {
            // The services are resolved once per component instance from the plugin's container
            // and reused for every solve.
            floatingParametersService = SdGhClientContainer.Container.Resolve<ISdGhFloatingParametersService>();
            geometryBackendService = SdGhClientContainer.Container.Resolve<ISdGhGeometryBackendService>();
            savedStateService = SdGhClientContainer.Container.Resolve<ISdGhSavedStateService>();
        }

        public override Guid ComponentGuid
        {
            get
            {
                // This fixed id identifies the component type in saved definitions, so changing it
                // stops existing files from finding this component.
                return new Guid("2b935d74-622f-4266-b717-2504c14fc42e");
            }
        }
        protected override Bitmap Icon => Properties.Resources.computation;

        public override void AddedToDocument(GH_Document document)
        {
            // Only instances placed by the user get a new Compute button, so components created
            // from a file or by copying do not get another one; `idxActiveInput` is already set
            // here because input registration has run.
            if (InstanceSource == ComponentInstanceSource.UserInteraction)
            {
                floatingParametersService.CreateButton(this, idxActiveInput, "Compute");
            }
        }

        /// <summary>
        /// This and the next three members refuse every user edit, so parameters are added only by
        /// `InitializeSetupInputsAndOutputs`.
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
            return null;
        }

        public bool DestroyParameter(GH_ParameterSide side, int index)
        {
            return false;
        }

        public void VariableParameterMaintenance()
        {
        }

        protected override void AfterSolveInstance(IGH_DataAccess DA)
        {
            if (!TryGetActiveInput(DA, out var active))
            {
                return;
            }

            // When active, messages raised during this solve are copied into the context; when
            // inactive, the stored messages are replayed so the warnings from the last computation
            // stay visible. Remarks are not carried over.
            if (active)
            {
                // transfer runtime messages set directly on this component instance
                var levels = new List<GH_RuntimeMessageLevel>
                {
                    GH_RuntimeMessageLevel.Blank,
                    GH_RuntimeMessageLevel.Warning,
                    GH_RuntimeMessageLevel.Error
                };

                foreach (var level in levels)
                {
                    foreach (var message in RuntimeMessages(level))
                    {
                        resultContext.AddRuntimeMessage(level, message);
                    }
                }
            }
            else
            {
                resultContext.RuntimeMessages.ForEach(kvp => AddRuntimeMessage(kvp.Key, kvp.Value));
            }
        }

        /// <summary>
        /// Chooses one of three tasks: first-time setup, a fresh computation, or returning the
        /// cached context.
        /// </summary>
        protected override void PresolveInstance(IGH_DataAccess DA)
        {
            if (!TryGetModelInput(DA, out var modelInput))
            {
                return;
            }

            if (!TryGetActiveInput(DA, out var active))
            {
                return;
            }

            if (string.IsNullOrEmpty(resultContext.ModelId))
            {
                // set inputs/outputs
                ScheduleTask(async () =>
                {
                    var result = await InitializeSetupInputsAndOutputs(modelInput);

                    RhinoApp.InvokeOnUiThread(new Action(() => ExpireSolution(true)));

                    return result;
                });

                DA.AbortComponentSolution();
                return;
            }

            // A different model id only produces a warning, and the existing index mappings keep
            // being used, so inputs and outputs from the new model that have no match are not
            // shown.
            if (resultContext.ModelId != modelInput.PlatformBackendModelId)
            {
                var msg = $"Model id {resultContext.ModelId} has already been set and inputs/outputs have been instantiated.\n";
                msg += $"Using another model id might result in component inputs/outputs being ignored.\n";
                msg += $"Create a new instance of this component to make sure all model inputs/outputs have matching component inputs/outputs.";

                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, msg);
            }

            if (active)
            {
                // compute outputs
                ScheduleTask(() =>
                {
                    return ComputeOutputs(DA);
                });

                return;
            }

            // just set previous outputs
            ScheduleTask(() =>
            {
                return Task.FromResult(resultContext);
            });
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            idxModelInput = pManager.AddParameter(
                new ElviDexModelParameter(),
                "Model",
                "M",
                "ElviDex model for which to run computations.",
                GH_ParamAccess.item
            );
            // Defaults to true, so an unconnected Active input still computes.
            idxActiveInput = pManager.AddBooleanParameter(
                "Active",
                "ON",
                "Set this to true to enable computations.",
                GH_ParamAccess.item,
                true
            );
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
        }

        protected override void SetOutputData(IGH_DataAccess DA, ComputationComponentResultContext result)
        {
            // Only outputs that have a stored result are written; each one is cleared first so it
            // holds just the new tree.
            foreach (var kvp in resultContext.ComputeOutputResults)
            {
                var idx = kvp.Key;
                var data = kvp.Value;

                Params.Output[idx].ClearData();

                DA.SetDataTree(idx, data);
            }
        }

        private async Task<ComputationComponentResultContext> InitializeSetupInputsAndOutputs(ElviDexModel model)
        {
            // this also verifies that the model id is valid
            var backendContext = await facade.GeometryBackendContextCache
                .GetContextAsync(model.PlatformBackendModelId, true);

            // during task processing, the result context is already set
            if (!string.IsNullOrEmpty(resultContext.ModelId))
            {
                // the result context has already been initialized, simply return it
                return resultContext;
            }

            // set outputs
            var backendOutputs = backendContext.ModelData.Outputs.Values
                .OrderBy(o => o.Order.GetValueOrDefault())
                .Where(o => o.Chunks != null)
                .SelectMany(o => o.Chunks)
                .ToList();

            foreach (var backendOutput in backendOutputs)
            {
                var param = facade.SdGhParamUtilsExt.CreateGhParameter(backendOutput);

                if (param == null)
                {
                    // no output created for backend output type
                    continue;
                }

                Params.RegisterOutputParam(param);
                // The index is read back after registration and stored against the chunk id;
                // `ComputeOutputs` uses this map to route each returned chunk.
                var idx = Params.Output.IndexOf(param);
                resultContext.AddOutput(backendOutput.Id, idx);
            }


            // add inputs for included parameters
            var includedBackendParameters = geometryBackendService
                .GetParametersToIncludeOnGhCanvas(backendContext);

            // Only the parameters that actually produced an input are passed on to the floating
            // group, so the group matches the component's inputs.
            var includedParams = new List<GeometryBackendParameterDto>();
            foreach (var parameterDto in includedBackendParameters)
            {
                var param = facade.SdGhParamUtilsExt.CreateGhParameter(parameterDto);

                if (param == null)
                {
                    // no inputs created for parameter type
                    continue;
                }

                param.Optional = true; // computations might not have a value set
                Params.RegisterInputParam(param);
                var idx = Params.Input.IndexOf(param);
                resultContext.AddInput(idx, parameterDto.Id);
                includedParams.Add(parameterDto);
            }

            // `ModelId` is set only after all parameters are registered, because it is the flag
            // that later solves test to skip setup.
            resultContext.ModelId = model.PlatformBackendModelId;


            // Places the floating group to the left of the component: its pivot X minus the
            // component width minus 120 canvas units, at the same height.
            var position = new PointF(
                Attributes.Pivot.X - Attributes.Bounds.Width - 120,
                Attributes.Pivot.Y
            );

            var createResult = await floatingParametersService
                .CreateFloatingParameterInputGroup(
                    model.PlatformBackendModelId,
                    "default state",
                    position,
                    includedParams
                );

            // connect component inputs to new floating parameters
            foreach (var kvp in resultContext.MapInputParamIndexToParameterId)
            {
                var idx = kvp.Key;
                var paramId = kvp.Value;

                var input = Params.Input[idx];

                // Inputs that have no matching floating parameter in the result are left
                // unconnected.
                if (createResult.ResultData.TryGetValue(paramId, out var floatingParameter))
                {
                    input.AddSource(floatingParameter);
                }
            }

            createResult.Messages.ForEach(kvp => AddRuntimeMessage(kvp.Key, kvp.Value));

            // Grasshopper is told that the parameter layout changed, and a canvas redraw is
            // scheduled so the new inputs and outputs appear.
            Params.OnParametersChanged();
            Instances.ActiveCanvas.ScheduleRegen(1);

            AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "Inputs and outputs have been added to the component.");

            return resultContext;
        }

        /// <summary>
        /// Collects one parameter value per mapped input, asks the saved state service for the
        /// output chunks, and stores each chunk's tree under its output index.
        /// </summary>
        private async Task<ComputationComponentResultContext> ComputeOutputs(IGH_DataAccess DA)
        {
            resultContext.ClearCache();

            // this also verifies that the model id is valid
            var backendContext = await facade.GeometryBackendContextCache
                .GetContextAsync(resultContext.ModelId, true);

            var backendInputParameters = new List<IParameterData>();
            foreach (var kvp in resultContext.MapInputParamIndexToParameterId)
            {
                var idx = kvp.Key;
                var param = Params.Input[idx];

                var modelParamId = kvp.Value;
                // Model parameters can disappear after setup, so a stale input is reported and
                // skipped rather than failing the whole computation.
                if (!backendContext.ModelData.Parameters.ContainsKey(modelParamId))
                {
                    // this is not an error condition
                    AddRuntimeMessage(
                        GH_RuntimeMessageLevel.Warning,
                        $"Ignoring component input {param.Name}, could not find a matching model parameter"
                    );
                    continue;
                }

                var modelParam = backendContext.ModelData.Parameters[modelParamId];
                var inputDataStructure = facade.SdGhParamUtilsExt.GetInputDataAsStructure(DA, idx, param);

                if (inputDataStructure == null)
                {
                    // no data available
                    continue;
                }

                // Types that use sdTF transfer convert the whole data tree. Other types use only
                // the first non-null item of the flattened tree, so branches {0}:[5,7] and {1}:[9]
                // send just 5. In both paths an input without data is skipped, while a value that
                // cannot be converted throws.
                var requiresSdtfTransfer = facade.GeometryBackendUtil.ParameterTypeRequiresSdtf(modelParam.Type);

                if (requiresSdtfTransfer)
                {
                    var parameterData = facade.GeometryBackendUtil.CreateParameterData(modelParam, inputDataStructure);

                    if (parameterData == null)
                    {
                        // no parameter data available
                        throw new ArgumentException($"Parameter {modelParam.Name} (Id: {modelParam.Id}, Type: {modelParam.Type}): Could not handle value.");
                    }

                    backendInputParameters.Add(parameterData);
                    continue;
                }

                var firstData = inputDataStructure.AllData(true).FirstOrDefault();

                if (firstData == null || !firstData.CastTo(out object inputData))
                {
                    // no parameter values available
                    continue;
                }

                var parameter = facade.GeometryBackendUtil.CreateParameterData(modelParam, inputData);

                if (parameter == null)
                {
                    throw new ArgumentException($"Parameter {modelParam.Name} (Id: {modelParam.Id}, Type: {modelParam.Type}): Could not handle value {inputData}.");
                }

                backendInputParameters.Add(parameter);
            }

            // The values gathered above are the inputs for this request; inputs left out by the
            // skips are simply not sent.
            var chunkResults = await savedStateService.GetOutputChunksAsync(
                resultContext.ModelId, backendInputParameters
            );

            foreach (var cr in chunkResults)
            {
                // Chunks are matched to outputs by the chunk id recorded during setup; a chunk
                // with no mapped output gets a warning and its data is dropped.
                if (resultContext.MapOutputChunkIdToParamIndex.TryGetValue(cr.ChunkDto.Id, out var outputParamIndex))
                {
                    var chunkData = facade.GhStructureToSdtfAssetConverter
                        .ExtractChunkData(cr.ChunkWrapper.Chunk);

                    // transfer data to resultContext
                    resultContext.ComputeOutputResults[outputParamIndex] = chunkData.GH_Structure;
                }
                else
                {
                    AddRuntimeMessage(
                        GH_RuntimeMessageLevel.Warning,
                        $"Ignoring model output chunk {cr.ChunkDto.Id}, could not find a matching output."
                    );
                }
            }

            return resultContext;
        }

        /// <summary>
        /// Returns false and adds an error when the Active input yields no value; callers stop
        /// processing in that case.
        /// </summary>
        private bool TryGetActiveInput(IGH_DataAccess DA, out bool active)
        {
            active = false;

            GH_Boolean activeInput = null;
            if (!DA.GetData(idxActiveInput, ref activeInput))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid active value.");
                return false;
            }

            active = activeInput.Value;
            return true;
        }
        /// <summary>
        /// The model must be present and must report `IsValid`; either failure adds the same error
        /// and returns false.
        /// </summary>
        private bool TryGetModelInput(IGH_DataAccess DA, out ElviDexModel model)
        {
            model = null;

            ElviDexModelGoo modelGoo = null;
            if (!DA.GetData(idxModelInput, ref modelGoo))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid model value.");
                return false;
            }

            if (!modelGoo.IsValid)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid model value.");
                return false;
            }

            model = modelGoo.Value;

            return true;
        }

        /// <summary>
        /// The context is read before the base data, matching the order used in `Write`, so
        /// mappings and cached outputs survive save and reopen and setup does not run again.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            resultContext.Read(reader);
            return base.Read(reader);
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            resultContext.Write(writer);
            return base.Write(writer);
        }

        /// <summary>
        /// Uses the document's default object attributes and passes them to the overload below.
        /// </summary>
        public override void BakeGeometry(RhinoDoc doc, List<Guid> obj_ids)
        {
            ObjectAttributes att = doc.CreateDefaultAttributes();
            BakeGeometry(doc, att, obj_ids);
        }

        /// <summary>
        /// Each output parameter is baked in turn, all into the same id list.
        /// </summary>
        public override void BakeGeometry(RhinoDoc doc, ObjectAttributes att, List<Guid> obj_ids)
        {
            foreach (var param in Params.Output)
            {
                facade.GhBaking.BakeGeometry(param, doc, att, obj_ids, null);
            }
        }
    }
}
