/*
 * Lists the saved states of a model from the platform backend as a Grasshopper component.
 * PresolveInstance reads and checks the model, category, filter and limit inputs, stopping at the
 * first one that fails. It then builds a lazy sequence of query filters and schedules an async
 * query that embeds each state's owner. The base class later hands the response to SetOutputData,
 * which maps the results to saved state models and writes them to the single list output. When a
 * user places the component, a value list offering the three categories is attached to the
 * category input.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.PlatformBackend.DTO;
using SdGhClient.Models;
using SdGhClient.Parameters;
using SdGhClient.Service.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System;

namespace SdGhClient.Component.TaskCapable
{
    /// <summary>
    /// Lists the saved states of one ElviDex model. Inputs are the model, a category, a name
    /// filter and a result limit. The query runs as a scheduled task, and its response is mapped to
    /// saved state outputs.
    /// </summary>
    public class ElviDexListSavedStatesComponent : ElviDexTaskCapableComponentBase<QueryResponseDto<SavedStateDto>>
    {
        /// <summary>
        /// Fixed identity Grasshopper uses to match this component type in saved documents, so
        /// changing it stops existing files from loading it.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("cb5f3bf0-ad94-458f-b7a1-561d4cb9d316"); }
        }

        /// <summary>
        /// Resolved once in the constructor and used only to attach the category value list.
        /// </summary>
        readonly ISdGhFloatingParametersService floatingParametersService = null;
        /// <summary>
        /// Upper bound for the limit input: a request for 250 is clamped to 100 with a warning.
        /// </summary>
        readonly int maxLimit = 100;

        #region Model Inputs/Outputs

        /// <summary>
        /// Each expression is wrapped in double quotes so the value list evaluates it to a text
        /// value such as mystates, which CreateRequestFilters compares against.
        /// </summary>
        List<GH_ValueListItem> filterItems = new List<GH_ValueListItem>
        {
            new GH_ValueListItem("My States", @"""mystates"""),
            new GH_ValueListItem("All States", @"""all"""),
            new GH_ValueListItem("Shared With Me", @"""sharedwithme""")
        };
        /// <summary>
        /// Indices stay at -1 until RegisterInputParams assigns them.
        /// </summary>
        int idxCategoryInput = -1;
        int idxFilterInput = -1;
        int idxLimitInput = -1;
        int idxModelInput = -1;

        int idxSavedStatesOutput = -1;

        #endregion

        public ElviDexListSavedStatesComponent() : base("List Saved States", "ListSavedStates", "List the Saved States associated with a ElviDex model. Local use only!", "ElviDex", "Client plugin")
        {
            floatingParametersService = SdGhClientContainer.Container.Resolve<ISdGhFloatingParametersService>();
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.list_saved_states; }
        }

        #region Initialize

        public override void AddedToDocument(GH_Document document)
        {
            // Only a user drop adds the list, so a component loaded from a file or created another
            // way gets no extra value list.
            if (InstanceSource == ComponentInstanceSource.UserInteraction)
                floatingParametersService.CreateValueList(this, idxCategoryInput, filterItems.ToArray());

            base.AddedToDocument(document);
        }

        #endregion

        /// <summary>
        /// Each Try helper posts its own error before returning false, and returning here schedules
        /// no task, so the output stays empty for this solve.
        /// </summary>
        protected override void PresolveInstance(IGH_DataAccess DA)
        {
            if (!TryGetModelInput(DA, out ElviDexModel model))
                return;

            if (!TryGetCategoryInput(DA, out string category))
                return;

            if (!TryGetFilterInput(DA, out string filter))
                return;

            if (!TryGetLimitInput(DA, out int limit))
                return;

            // CreateRequestFilters is an iterator, so its body, including the user id lookup, runs
            // only when the query enumerates the sequence, not here.
            IEnumerable<IFilterQueryCollection<SavedStateQuery>> filters = CreateRequestFilters(DA, model, filter, category);

            ScheduleTask(async () =>
            {
                try
                {
                    // Asks for at most limit states that match every filter, with each state's
                    // owner embedded in the response.
                    return await facade.PlatformClient.SavedStateApi.Query<SavedStateDto>(limit, true, null, filters, null, new List<SavedStateQueryEmbeddableFields> 
                    {
                        SavedStateQueryEmbeddableFields.Owner
                    });
                }
                catch (Exception e)
                {
                    // The exception becomes an error message and null is returned; SetOutputData
                    // treats a null result as nothing to output.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message);
                }

                return null;
            });
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Registration order fixes the indices: Model 0, Filter 1, Category 2, Limit 3, and
            // AddedToDocument relies on the category index being set.
            idxModelInput = pManager.AddParameter(new ElviDexModelParameter(), "Model", "M", "ElviDex model from which saved states are listed.", GH_ParamAccess.item);

            idxFilterInput = pManager.AddTextParameter("Filter", "F", "Filter states whose name match this query text.", GH_ParamAccess.item, string.Empty);
            pManager[idxFilterInput].Optional = true;

            // The default is the first item's expression text. Any text other than all or
            // sharedwithme, this default included, takes the my-states branch in
            // CreateRequestFilters.
            idxCategoryInput = pManager.AddTextParameter("Category", "C", "One of “mystates”, “sharedwithme”, “all”.", GH_ParamAccess.item, filterItems.First().Expression);

            // Optional with a default of 10, so an unconnected limit still passes
            // TryGetLimitInput.
            idxLimitInput = pManager.AddIntegerParameter("Limit", "L", "Maximum number of results expected from the request. If the request matches more saved states than the given number, they will be ignored.", GH_ParamAccess.item, 10);
            pManager[idxLimitInput].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            idxSavedStatesOutput = pManager.AddParameter(new ElviDexSavedStateParameter(), "Saved State", "S", "	\r\nList of ElviDex Saved States matching the input filters.", Grasshopper.Kernel.GH_ParamAccess.list);
        }

        protected override void SetOutputData(IGH_DataAccess DA, QueryResponseDto<SavedStateDto> result)
        {
            // The null-conditional chain covers a failed task, a response without data and an
            // empty result list; in each case the output is left unset.
            if(result?.Data?.Result?.FirstOrDefault() == null)
                return;

            List<ElviDexSavedState> savedStates = facade.SdMapper.Map<List<ElviDexSavedState>>(result.Data.Result);
            savedStates.Select(x => x.CreateGoo());
            DA.SetDataList(idxSavedStatesOutput, savedStates);
        }

        #region Request

        /// <summary>
        /// The model id filter always comes first, the category picks the visibility and owner
        /// filters, and a name filter is added only for non-empty text. For example, category
        /// sharedwithme with filter roof yields model id, visibility SharedWithMe and name Like
        /// roof.
        /// </summary>
        IEnumerable<IFilterQueryCollection<SavedStateQuery>> CreateRequestFilters(IGH_DataAccess DA, ElviDexModel model, string filterInput, string categoryInput)
        {
            yield return Queriable<SavedStateQuery>.Start.Property(x => x.ModelId).EqualTo(model.PlatformBackendModelId);

            if (categoryInput == "all")
            {
                yield return Queriable<SavedStateQuery>.Start.Property(x => x.Visibility).InArray(new List<VisibilityFilterEnum>
                {
                    VisibilityFilterEnum.Public,
                    VisibilityFilterEnum.Private,
                    VisibilityFilterEnum.Unlisted,
                    VisibilityFilterEnum.SharedWithMe
                });
            }
            else if (categoryInput == "sharedwithme")
            {
                yield return Queriable<SavedStateQuery>.Start.Property(x => x.Visibility).EqualTo(VisibilityFilterEnum.SharedWithMe);
            }
            else
            {
                // Own states: the owner must be the signed-in user, with any of the four
                // visibilities.
                yield return Queriable<SavedStateQuery>.Start.Property(x => x.OwnerId).EqualTo(facade.PlatformClient.AuthenticationClient.GetUserId(null));
                yield return Queriable<SavedStateQuery>.Start.Property(x => x.Visibility).InArray(new List<VisibilityFilterEnum>
                {
                    VisibilityFilterEnum.Public,
                    VisibilityFilterEnum.Private,
                    VisibilityFilterEnum.Unlisted,
                    VisibilityFilterEnum.SharedWithMe
                });
            }

            // The filter input defaults to an empty string, which adds no name constraint.
            if (!string.IsNullOrEmpty(filterInput))
            {
                yield return Queriable<SavedStateQuery>.Start.Property(x => x.Name).Like(filterInput);
            }
        }

        bool TryGetCategoryInput(IGH_DataAccess DA, out string category)
        {
            // The out value is set before reading so it is defined even when GetData fails.
            category = string.Empty;

            if (!DA.GetData(idxCategoryInput, ref category))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid category value.");
                return false;
            }

            return true;
        }

        bool TryGetFilterInput(IGH_DataAccess DA, out string filter)
        {
            filter = string.Empty;

            if (!DA.GetData(idxFilterInput, ref filter))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid filter value.");
                return false;
            }

            return true;
        }

        bool TryGetLimitInput(IGH_DataAccess DA, out int limit)
        {
            limit = 0;

            if (!DA.GetData(idxLimitInput, ref limit))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid limit value.");
                return false;
            }

            // Zero or a negative number rejects the solve, while values above maxLimit are only
            // clamped below.
            if (limit <= 0)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Please input valid limit which must be greater then 0.");
                return false;
            }

            if (limit > maxLimit)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Maximum limit value is set to {maxLimit}. Trying to fetch {maxLimit} results.");
                limit = maxLimit;
            }

            return true;
        }

        /// <summary>
        /// A missing value and an invalid goo get the same error; model is non-null only when both
        /// checks pass.
        /// </summary>
        bool TryGetModelInput(IGH_DataAccess DA, out ElviDexModel model)
        {
            model = null;

            Goo.ElviDexModelGoo modelGoo = null;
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
        #endregion
    }
}
