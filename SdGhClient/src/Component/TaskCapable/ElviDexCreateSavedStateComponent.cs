/*
 * Grasshopper component that creates a saved state for a model on the remote geometry and platform
 * backends. On its first solve it has no stored model id, so it schedules a task that fetches the
 * model's parameters, registers one optional input per parameter, and wires a floating input group
 * to them. It then expires its own solution. Later solves read the fixed inputs and, while Active
 * is true, collect every parameter value, upload any asset data and either save new defaults or
 * validate and create a saved state. The result context holds the input-index-to-parameter-id map,
 * the created state and runtime messages, and it is persisted with the document.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Rhino;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Drawing;
using System.Text;
using ElviDex.Public;
using ElviDex.SDK.Client;
using SdGhClient.Component.Result;
using SdGhClient.Goo;
using SdGhClient.Models;
using SdGhClient.Parameters;
using ElviDex.SDK.PlatformBackend.DTO;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.GeometryBackend;
using SdGhClient.Service.Interfaces;
using GH_IO.Serialization;

namespace SdGhClient.Component.TaskCapable
{
    public class ElviDexCreateSavedStateComponent : ElviDexTaskCapableComponentBase<CreateSavedStateComponentResultContext>,
        IGH_VariableParameterComponent
    {
        /// <summary>
        /// Resolved from the shared container in the constructor; builds the floating value list,
        /// the button and the parameter input group wired to this component.
        /// </summary>
        private readonly ISdGhFloatingParametersService floatingParametersService;
        private readonly ISdGhGeometryBackendService geometryBackendService;
        /// <summary>
        /// Input and output indices stay at -1 until RegisterInputParams and RegisterOutputParams
        /// assign them.
        /// </summary>
        private int idxActiveInput = -1;
        private int idxCategoryVisibilityInput = -1;
        private int idxDescriptionInput = -1;
        private int idxModelInput = -1;
        private int idxNameInput = -1;
        private int idxSavedStateOutput = -1;

        /// <summary>
        /// Shared by every solve and written to the document, so the model id, input map and last
        /// created state survive reopening the file.
        /// </summary>
        private CreateSavedStateComponentResultContext resultContext = new CreateSavedStateComponentResultContext();

        /// <summary>
        /// Each expression is a quoted string, so the value list emits the lowercase text that
        /// TryGetVisibilityInput matches in its switch.
        /// </summary>
        private readonly List<GH_ValueListItem> visibilityItems = new List<GH_ValueListItem>
        {
            new GH_ValueListItem("Public", "\"public\""),
            new GH_ValueListItem("Organization", "\"organization\""),
            new GH_ValueListItem("Private", "\"private\"")
        };

        public ElviDexCreateSavedStateComponent()
            : base(
                "Create Saved State",
                "CreateSavedState",
                "Create a Saved State from a specified ElviDex Model. Local use only!",
                "ElviDex", "Client plugin")
        {
            this.geometryBackendService = SdGhClientContainer.Container.Resolve<ISdGhGeometryBackendService>();
            this.floatingParametersService = SdGhClientContainer.Container.Resolve<ISdGhFloatingParametersService>();
        }

        public override Guid ComponentGuid => new Guid("c7cef323-af5e-4f2f-808a-4d4d8a713f66");
        protected override Bitmap Icon => Properties.Resources.create_saved_state;

        public override void AddedToDocument(GH_Document document)
        {
            // The value list and button are only created when a user places the component, so
            // reopening a saved file does not add them a second time.
            if (InstanceSource == ComponentInstanceSource.UserInteraction)
            {
                floatingParametersService.CreateValueList(
                    this,
                    idxCategoryVisibilityInput,
                    visibilityItems.ToArray()
                );
                floatingParametersService.CreateButton(this, idxActiveInput, "Create");
            }

            base.AddedToDocument(document);
        }

        #region IGH_VariableParameterComponent

        /// <summary>
        /// Inputs are added only by code in InitializeSetupInputsAndOutputs, so the user cannot
        /// insert, remove or create parameters from the canvas.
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

        public override bool Read(GH_IReader reader)
        {
            // Restores the model id and the input map, so a reopened component skips setup and
            // keeps its dynamic inputs mapped to parameter ids.
            resultContext.Read(reader);

            return base.Read(reader);
        }

        public override bool Write(GH_IWriter writer)
        {
            resultContext.Write(writer);

            return base.Write(writer);
        }

        #endregion

        #region ElviDexTaskCapableComponentBase

        /// <summary>
        /// Only runs when the Active input can be read.
        /// </summary>
        protected override void AfterSolveInstance(IGH_DataAccess DA)
        {
            if (TryGetActiveInput(DA, out var active))
            {
                // While active, the solve's remarks, warnings and errors are copied into the
                // persisted context.
                if (active)
                {
                    // Copy GH runtime messages to the result context
                    var levels = new List<GH_RuntimeMessageLevel>()
                    {
                        GH_RuntimeMessageLevel.Remark,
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
                    // While inactive, the stored messages are replayed, so the last creation's
                    // feedback stays visible without sending anything to the backend.
                    resultContext.RuntimeMessages
                        .ForEach(kvp => { AddRuntimeMessage(kvp.Key, kvp.Value); });
                }
            }
        }

        /// <inheritdoc cref="SolveInstance" />
        protected override void PresolveInstance(IGH_DataAccess DA)
        {
            // Get input from user
            if (!TryGetModelInput(DA, out var modelInput)) return;
            // The required inputs are read in order: model, then visibility, then name. The first
            // failure has already logged an error and ends the solve with nothing scheduled.
            if (!TryGetVisibilityInput(DA, out var visibilityInput)) return;
            if (!TryGetNameInput(DA, out var nameInput)) return;
            // Only warns. The chosen visibility is still sent unchanged.
            CompareVisibility(modelInput, visibilityInput);
            string descriptionInput = null;
            DA.GetData(idxDescriptionInput, ref descriptionInput);
            if (!TryGetActiveInput(DA, out var active)) return;
          
            // An empty ModelId means the parameter inputs have not been built yet. Setup runs as a
            // task, and the solution is expired on the UI thread so that a fresh solve sees the
            // new inputs.
            if (string.IsNullOrEmpty(resultContext.ModelId))
            {
                ScheduleTask(async () =>
                {
                    var result = await InitializeSetupInputsAndOutputs(modelInput);
                    RhinoApp.InvokeOnUiThread(new Action(() => ExpireSolution(true)));
                    return result;
                });
                // Stops this solve, because the parameter inputs do not exist until the setup task
                // has finished.
                DA.AbortComponentSolution();
                return;
            }
            else if(!string.IsNullOrEmpty(resultContext.ModelId) && resultContext.ModelId != modelInput.PlatformBackendModelId)
            {
                // The inputs stay mapped to the first model's parameter ids. Lookups for another
                // model can fail in RecomputePassCreateSavedState.
                var msg = new StringBuilder($"Model with id {resultContext.ModelId} has already been set and inputs/outputs have been instantiated. ");
                msg.AppendLine("Using another model id might result in component inputs/outputs being ignored. ");
                msg.AppendLine("Create a new instance of this component to make sure all model inputs/outputs have matching component inputs/outputs. ");
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, msg.ToString());
            }

            // Only an active solve talks to the backend. With Active set to false, no saved state
            // is created.
            if (active)
            {
                ScheduleTask(() => RecomputePassCreateSavedState(
                    DA,
                    modelInput,
                    nameInput,
                    descriptionInput,
                    visibilityInput));
            }
            else
            {
                // Hands the stored context back unchanged, so SetOutputData shows the previously
                // created state.
                ScheduleTask(() => Task.FromResult(resultContext));
            }
        }

        /// <inheritdoc cref="RegisterInputParams" />
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            idxModelInput = pManager.AddParameter(
                new ElviDexModelParameter(),
                "Model",
                "M",
                "ElviDex model for which a saved state will be created.",
                GH_ParamAccess.item);

            idxNameInput = pManager.AddTextParameter("Name", "N",
                "Name of the Saved State to create",
                GH_ParamAccess.item);

            // The default value comes from the first value list item, the public one.
            idxCategoryVisibilityInput = pManager.AddTextParameter(
                "Visibility",
                "V",
                "Visibility of the Saved State to create. One of “Public”, “Organization”, “Private”.",
                GH_ParamAccess.item,
                visibilityItems.First().Value.ToString());
            
            idxDescriptionInput = pManager.AddTextParameter("Description", "D",
                "Description of the Saved State to create.",
                GH_ParamAccess.item);
            // Description is the only optional fixed input. When it is unconnected,
            // descriptionInput stays null.
            pManager[idxDescriptionInput].Optional = true;

            // Defaults to false, so nothing is created until the button or a boolean turns it on.
            idxActiveInput = pManager.AddBooleanParameter(
                "Active",
                "ON",
                "If not active, saved state won't be created. If active saved state is created.",
                GH_ParamAccess.item, false);
        }

        /// <inheritdoc cref="RegisterOutputParams" />
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            idxSavedStateOutput = pManager.AddParameter(
                new ElviDexSavedStateParameter(),
                "Saved State",
                "S",
                "	\r\nThe Saved State that was created.",
                GH_ParamAccess.item);
        }

        /// <inheritdoc cref="SetOutputData" />
        protected override void SetOutputData(IGH_DataAccess DA, CreateSavedStateComponentResultContext resultContext)
        {
            // Leaves the output empty when no state exists yet, for example before the first
            // active run.
            if (resultContext.CreatedSavedState != null)
            {
                var savedStateGoo = facade.SdMapper.Map<ElviDexSavedState>(resultContext.CreatedSavedState)
                    .CreateGoo();
                DA.SetData(idxSavedStateOutput, savedStateGoo);
            }
        }

        #endregion

        #region private

        /// <summary>
        /// Warns when the requested visibility is wider than the model's own. For a private model,
        /// ORGANIZATION or PUBLIC triggers the warning. The check depends on VisibilityEnum's
        /// numeric order. Any other model visibility is not checked.
        /// </summary>
        private void CompareVisibility(ElviDexModel model, VisibilityEnum visibilityInput)
        {
            if (model.Visibility == "private")
            {
                if (visibilityInput >= VisibilityEnum.ORGANIZATION)
                    AddRuntimeMessage(
                        GH_RuntimeMessageLevel.Warning,
                        $"The visibility of the saved state will be limited by the visibility of the ElviDex model."
                    );
            }
            else if (model.Visibility == "organization")
            {
                if (visibilityInput >= VisibilityEnum.PUBLIC)
                    AddRuntimeMessage(
                        GH_RuntimeMessageLevel.Warning,
                        $"The visibility of the saved state will be limited by the visibility of the ElviDex model."
                    );
            }
        }

        private async Task<CreateSavedStateComponentResultContext> InitializeSetupInputsAndOutputs(ElviDexModel model)
        {
            // Only the parameters the service selects for the canvas are fetched. The rest are
            // filled in from defaults in RecomputePassCreateSavedState.
            var parameters = await geometryBackendService.GetParametersToIncludeOnGhCanvasAsync(model);
            // After the await, ModelId may already have been set by an earlier run of this task.
            // Returning here keeps the inputs from being registered twice.
            if (!string.IsNullOrEmpty(resultContext.ModelId)) return resultContext;
            var newParameters = new List<GeometryBackendParameterDto>();

            foreach (var p in parameters)
            {
                var ghParameter = facade.SdGhParamUtilsExt.CreateGhParameter(p);
                // Parameter types with no Grasshopper counterpart are skipped with a remark. They
                // get no input and no map entry, and they are left out of newParameters.
                if (ghParameter == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Remark,
                        $"Skipped parameter \"{p.Name}\" of type \"{p.Type}\".");
                    continue;
                }

                // Optional, so an unconnected input falls back to the parameter's default value
                // when the state is created.
                ghParameter.Optional = true;
                Params.RegisterInputParam(ghParameter);
                var indexOfParam = Params.IndexOf(ghParameter);
                // Records the input's index against the backend parameter id. Later solves rely on
                // this map to find each value.
                resultContext.AddInput(indexOfParam, p.Id);

                newParameters.Add(p);
            }

            // Set before the group is created. From here on PresolveInstance treats setup as done.
            resultContext.ModelId = model.PlatformBackendModelId;

            // Places the floating input group to the left of the component, offset by the
            // component's width plus 120 canvas units.
            var locationPivot = new PointF(
                Attributes.Pivot.X - Attributes.Bounds.Width - 120,
                Attributes.Pivot.Y
            );

            var groupCreationResult = await floatingParametersService.CreateFloatingParameterInputGroup(
                model.PlatformBackendModelId,
                "default state",
                locationPivot,
                newParameters
            );

            // Connects each mapped input to the matching floating parameter. Ids that the group
            // did not return stay unconnected.
            foreach (var kvp in resultContext.MapInputParamIndexToParameterId)
            {
                var paramIndex = kvp.Key;
                var parameterId = kvp.Value;
                var targetParam = Params.Input[paramIndex];
                if (!groupCreationResult.ResultData.TryGetValue(parameterId, out var ghParameter))
                    continue;
                targetParam.AddSource(ghParameter);
            }

            groupCreationResult.Messages
                .ForEach(kvp => { AddRuntimeMessage(kvp.Key, kvp.Value); });

            // Tells Grasshopper the inputs changed and asks the canvas to redraw, so the new
            // parameters appear.
            Params.OnParametersChanged();
            Grasshopper.Instances.ActiveCanvas.ScheduleRegen(1);
            AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "Inputs have been added to the component.");
            
            return resultContext;
        }
        
        private async Task<CreateSavedStateComponentResultContext> RecomputePassCreateSavedState(IGH_DataAccess DA, ElviDexModel model, string name, string description, VisibilityEnum visibility)
        {
            // Called before any await, so a failed run leaves no stale state from an earlier one.
            resultContext.ClearCache();
            IGeometryBackendContext geometryBackendContext =
                await facade.GeometryBackendContextCache.GetContextAsync(
                    model.PlatformBackendModelId,
                    true
                    );
            
            var processedActionName = name.ToLowerInvariant();
            // A name of "__reset__" or "__default__" (in any case) writes backend default values
            // instead of creating a saved state. "__reset__" also blanks the defaults of
            // parameters that need asset data.
            var resetSdtfDefaultValues = processedActionName == "__reset__";
            var isDefaultAction = resetSdtfDefaultValues || processedActionName == "__default__";

            var parametersToUploadToBackend = new List<IParameterData>();
            
            
            // Gives the fallback value for unconnected or hidden parameters. A parameter that
            // needs asset data gets "" on reset and its Defval otherwise. Every other type always
            // gets Defval.
            var precomputedValueForParameterId = new Func<GeometryBackendParameterDto, string>(
                p => facade.GeometryBackendUtil.ParameterTypeRequiresSdtf(p.Type) ?  resetSdtfDefaultValues ? "" : p.Defval : p.Defval
            );

            // 1. Iterate over all parameters we set up for registered model inputs
            foreach (var kvp in resultContext.MapInputParamIndexToParameterId)
            {
                var paramIndex = kvp.Key;
                var sdParameterId = kvp.Value;
                var inputParam = Params.Input[paramIndex];

                // A mapped id that is missing from the current model data ends the run with an
                // error, before any upload or creation.
                if (!geometryBackendContext.ModelData.Parameters.TryGetValue(sdParameterId,
                        out var sdParameterDto))
                {
                    AddRuntimeMessage(
                        GH_RuntimeMessageLevel.Error,
                        $"Unable to resolve parameter with id \"{sdParameterId}\". Reason: model might have been changed, please recreate the component."
                    );
                    // Returns without creating anything, so CreatedSavedState is not set by this
                    // run.
                    return resultContext;
                }

                // A null structure means the input has no data, so the default branch below is
                // used.
                var structure = facade.SdGhParamUtilsExt.GetInputDataAsStructure(
                    DA, paramIndex, inputParam);

                if (structure != null)
                {
                    // User did provide us with an input struct
                    if (facade.GeometryBackendUtil.ParameterTypeRequiresSdtf(sdParameterDto.Type))
                    {
                        var parameter = facade.GeometryBackendUtil.CreateParameterData(
                            sdParameterDto,
                            structure);
                        if (parameter == null)
                        {
                            // Throwing here aborts the task. Nothing is uploaded or created.
                            throw new ArgumentException(
                                $"Parameter {sdParameterDto.Name} (Id: {sdParameterDto.Id}, Type: {sdParameterDto.Type}): Could not handle value.");
                        }

                        parametersToUploadToBackend.Add(parameter);
                    }
                    else
                    {
                        // Create a GeometryBackend parameter from the first input value
                        var singleInput = structure.AllData(true).FirstOrDefault();
                        
                        // If there is no value, or it cannot be cast, the parameter is left out of
                        // the upload entirely rather than given a default.
                        if (singleInput != null && singleInput.CastTo(out object neutralInputValue))
                        {
                            var parameter = facade.GeometryBackendUtil.CreateParameterData(
                                sdParameterDto,
                                neutralInputValue);

                            if (parameter == null)
                            {
                                throw new ArgumentException(
                                    $"Parameter {sdParameterDto.Name} (Id: {sdParameterDto.Id}, Type: {sdParameterDto.Type}): Could not handle value {neutralInputValue}.");
                            }

                            parametersToUploadToBackend.Add(parameter);
                        }
                    }
                }
                else
                {
                    // Default parameter value - user did not bind to input.
                    var parameter = facade.GeometryBackendUtil.CreateParameterData(
                        sdParameterDto,
                        precomputedValueForParameterId(sdParameterDto)
                    );
                    parametersToUploadToBackend.Add(parameter);
                }
            }
            
            // Include the parameters that are not shown on the canvas with their default values
            foreach (var sdParameterDto in geometryBackendService.GetParametersToExcludeFromGhCanvas(geometryBackendContext))
            {
                var parameter = facade.GeometryBackendUtil.CreateParameterData(
                    sdParameterDto,
                    precomputedValueForParameterId(sdParameterDto));
                parametersToUploadToBackend.Add(parameter);
            }
            
            // Uploads the asset data and returns the parameters, presumably carrying asset ids.
            // The list is replaced so later steps use these returned items.
            var parametersToUploadToBackendWithUploadedSdtfs  = await facade.GeometryBackendClient.UploadSdtfAsset(geometryBackendContext, parametersToUploadToBackend);
            parametersToUploadToBackend = parametersToUploadToBackendWithUploadedSdtfs.ToList();

            // The default-value path does not validate first and creates no platform saved state.
            // It only builds a local DTO for the output.
            if (isDefaultAction)
            {
                // Update the backend's default values
                await facade.GeometryBackendClient.SaveParameterDefaultValues(
                    geometryBackendContext,
                    parametersToUploadToBackend
                );
                var propsToSave = new SavedStateDto();
                propsToSave.Name = name;
                propsToSave.Description = "New default parameter values of the model";
                // Asset-backed parameters are keyed to their AssetId and all others to their
                // StringValue. ToDictionary throws if two entries share an Id.
                propsToSave.Parameters = parametersToUploadToBackend.ToDictionary(x => x.Id,
                    v => v.AssetId == null ? v.StringValue : v.AssetId);
                propsToSave.ModelId = model.PlatformBackendModelId;
                propsToSave.Visibility = visibility;
                resultContext.CreatedSavedState = propsToSave;

            }
            else
            {
                // Validate with backend
                try
                {
                    // Validation runs before creation, so invalid values never produce a saved
                    // state.
                    await facade.GeometryBackendClient.ValidateParameterValues(geometryBackendContext,
                        parametersToUploadToBackend);
                }
                catch (GeometryBackendSdParameterValidationError gbSdpvError)
                {
                    var errorMessage = gbSdpvError.ErrorResponse.Message;

                    foreach (var v in geometryBackendContext.ModelData.Parameters.Values)
                    {
                        // Makes the backend message readable by replacing each parameter id with
                        // its name, for example "abc" becomes "'Width' (abc)".
                        errorMessage = errorMessage.Replace(v.Id, $"'{v.Name}' ({v.Id})");
                    }

                    // The original validation error is rethrown as a client error that carries the
                    // rewritten message.
                    throw new GeometryBackendClientError(errorMessage);
                }

                // Create the actual saved state
                var createResponse = await facade.PlatformClient.SavedStateApi.Create(new SavedStateCreateDto()
                {
                    Name = name,
                    Description = description,
                    Parameters = parametersToUploadToBackend.ToDictionary(
                        x => x.Id,
                        v => v.AssetId == null ? v.StringValue : v.AssetId),
                    ModelId = model.PlatformBackendModelId,
                    Visibility = visibility
                });

                // The platform's response becomes the context's state, so the output and the
                // persisted context show what the server stored.
                resultContext.CreatedSavedState = createResponse.Data;
            }
          
            return resultContext;
        }

        private bool TryGetActiveInput(IGH_DataAccess DA, out bool active)
        {
            active = false;
            GH_Boolean activeInput = null;
            // Fails when Active has no data. Without this check, activeInput would be null and the
            // next line would throw.
            if (!DA.GetData(idxActiveInput, ref activeInput))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Invalid active value.");
                return false;
            }

            active = activeInput.Value;
            return true;
        }

        private bool TryGetModelInput(
            IGH_DataAccess DA,
            out ElviDexModel model
        )
        {
            model = null;
            ElviDexModelGoo inputModel = null;
            if (!DA.GetData(idxModelInput, ref inputModel))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Invalid model value.");
                return false;
            }

            // Goo that is present but invalid is rejected with the same message as missing data.
            if (!inputModel.IsValid)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Invalid model value.");
                return false;
            }

            model = inputModel.Value;

            return true;
        }

        private bool TryGetNameInput(
            IGH_DataAccess DA,
            out string name
        )
        {
            name = string.Empty;
            if (!DA.GetData(idxNameInput, ref name))
            {
                AddRuntimeMessage(
                    GH_RuntimeMessageLevel.Error,
                    $"Invalid filter value."
                );
                return false;
            }

            // Names shorter than five characters are rejected. "Tower" passes and "Box" fails.
            // This also covers "__reset__" and "__default__", which are long enough.
            if (string.IsNullOrEmpty(name) || name.Length < 5)
            {
                AddRuntimeMessage(
                    GH_RuntimeMessageLevel.Error,
                    $"Please provide a name with at least 5 characters."
                );
                return false;
            }

            return true;
        }


        private bool TryGetVisibilityInput(
            IGH_DataAccess DA,
            out VisibilityEnum visibilityInput
        )
        {
            // Only a placeholder. Every path that returns true overwrites it, and callers ignore
            // it when false is returned.
            visibilityInput = VisibilityEnum.PUBLIC;
            var visibilityValue = string.Empty;

            if (!DA.GetData(idxCategoryVisibilityInput, ref visibilityValue))
            {
                AddRuntimeMessage(
                    GH_RuntimeMessageLevel.Error,
                    $"Invalid visibility value."
                );
                return false;
            }

            // The match is exact and case-sensitive. "public" is accepted, while the display label
            // "Public" typed as text is rejected.
            switch (visibilityValue)
            {
                case "public":
                    visibilityInput = VisibilityEnum.PUBLIC;
                    break;
                case "organization":
                    visibilityInput = VisibilityEnum.ORGANIZATION;
                    break;
                case "private":
                    visibilityInput = VisibilityEnum.PRIVATE;
                    break;
                default:
                    AddRuntimeMessage(
                        GH_RuntimeMessageLevel.Error,
                        $"Invalid visibility value {visibilityValue}. Must be one of 'public', 'organization' or 'private'"
                    );
                    return false;
            }

            return true;
        }

        #endregion
    }
}
