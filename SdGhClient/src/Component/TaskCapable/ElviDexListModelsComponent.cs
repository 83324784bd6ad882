/*
 * Grasshopper component that lists models from the platform backend. PresolveInstance reads and
 * checks the filter text, category and limit. It then schedules an async task that builds the
 * query filters, queries models with a Created ascending sorter and returns the response, or null
 * after any failure. SetOutputData maps the response's models to ElviDexModel values for the
 * single list output, then flushes the geometry backend context cache. Parameter indices are
 * recorded at registration and used for every data access.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using SdGhClient.Common;
using SdGhClient.Component.Result;
using SdGhClient.Goo;
using SdGhClient.Models;
using SdGhClient.Service.Interfaces;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.PlatformBackend.DTO;
using ElviDex.SDK.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SdGhClient.Component.TaskCapable
{
	public class ElviDexListModelsComponent : ElviDexTaskCapableComponentBase<QueryResponseDto<ModelDto>>
	{
		private readonly ISdGhFloatingParametersService floatingParametersService;

		/// <summary>
		/// Upper bound for the Limit input; larger values are clamped to it with a warning.
		/// </summary>
		private readonly int maxLimit = 100;
		/// <summary>
		/// Each expression is quoted text for the Category value list. TryGetRequestFilters
		/// compares the category against the unquoted words.
		/// </summary>
		private List<GH_ValueListItem> filterItems = new List<GH_ValueListItem>()
		{
			new GH_ValueListItem("My Models", "\"mymodels\""),
			new GH_ValueListItem("Public", "\"public\""),
			new GH_ValueListItem("Bookmarked", "\"bookmarked\""),
			new GH_ValueListItem("Shared With Me", "\"sharedwithme\""),
			new GH_ValueListItem("Organization", "\"organization\""),
		};

		/// <summary>
		/// Set in RegisterInputParams and RegisterOutputParams; each is -1 until then.
		/// </summary>
		private int idxCategoryInput = -1;
		private int idxFilterInput = -1;
		private int idxLimitInput = -1;
		private int idxModelsOutput = -1;

		public ElviDexListModelsComponent() : base(
			name: "List Models",
			nickname: "ListModels",
			description: "List the ElviDex models associated with your account. Only models that allow backend access will be listed here. Local use only!",
			category: "ElviDex",
			subCategory: "Client plugin")
		{
			floatingParametersService = SdGhClientContainer.Container.Resolve<ISdGhFloatingParametersService>();
		}

		public override Guid ComponentGuid => new Guid("25CE6267-2003-4FFD-B125-5C942E67D09C");

		protected override System.Drawing.Bitmap Icon => Properties.Resources.list_models;

		public override void AddedToDocument(GH_Document document)
		{
			// Only a user-placed component gets a new value list wired to the Category input. One
			// read from a file is left as it is.
			if (InstanceSource == ComponentInstanceSource.UserInteraction)
				floatingParametersService.CreateValueList(this, idxCategoryInput, filterItems.ToArray());

			base.AddedToDocument(document);
		}

		protected override void PresolveInstance(IGH_DataAccess DA)
		{
			// 1. Get input
			if (!TryGetFilterInput(DA, out var filterInput)) return;
			if (!TryGetCategoryInput(DA, out var categoryInput)) return;
			if (!TryGetLimitInput(DA, out var limitInput)) return;

			// 2. Set task
			ScheduleTask(async () =>
			{
				// When filters cannot be built (organization category without a finished login or
				// without an organization), no query is sent and the task returns null.
				if (TryGetRequestFilters(DA, filterInput, categoryInput, out var filters))
				{
					var query = facade.PlatformClient.ModelApi.CreateQueryBody(
						limitInput,
						true,
						null,
						filters,
						Sorter.Create(SorterType.Created, SortOrder.Asc).ToList(),
						null);

					try
					{
						return await facade.PlatformClient.ModelApi.Query<ModelDto>(query);
					}
					catch (Exception ex)
					{
						// A failed query is reported as an error, and the task falls through to
						// return null.
						AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.Message);
					}
				}

				return default;
			});
		}

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			idxFilterInput = pManager.AddTextParameter("Filter", "F", "Filter models that match this query text.", GH_ParamAccess.item, string.Empty);
			pManager[idxFilterInput].Optional = true;

			// The default is the first item's expression text, quotes included. It matches none of
			// the category words, so it lands in the current-user branch of TryGetRequestFilters.
			idxCategoryInput = pManager.AddTextParameter("Category", "C", "One of “My Models”, “Shared With Me”, “Bookmarked”, “Organization” or “Public”", GH_ParamAccess.item, filterItems.First().Expression);

			idxLimitInput = pManager.AddIntegerParameter("Limit", "L", "Maximum number of results expected from the request. If the request matches more models than the given number, they will be ignored. Value must be between [1-100].", GH_ParamAccess.item, 10);
			pManager[idxLimitInput].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			idxModelsOutput = pManager.AddParameter(new Parameters.ElviDexModelParameter(), "Model", "M", "List of ElviDex Models matching the input filters.", GH_ParamAccess.list);
		}

		protected override void SetOutputData(IGH_DataAccess DA, QueryResponseDto<ModelDto> result)
		{
			// A null response or an empty result list leaves the output unset.
			if (result?.Data?.Result.FirstOrDefault() == null)
			{
				return;
			}

			// Set list of compatible models as output
			var compatibleModels = facade.SdMapper.Map<List<ElviDexModel>>(result.Data.Result);
			DA.SetDataList(idxModelsOutput, compatibleModels);

			// Flush context cache
			facade.GeometryBackendContextCache.Flush();
		}

		private bool TryGetCategoryInput(IGH_DataAccess DA, out string category)
		{
			category = string.Empty;
			if (!DA.GetData(idxCategoryInput, ref category))
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid category value.");
				return false;
			}

			return true;
		}

		private bool TryGetFilterInput(IGH_DataAccess DA, out string filter)
		{
			filter = string.Empty;
			if (!DA.GetData(idxFilterInput, ref filter))
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid filter value.");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Example: 0 or -3 adds an error and fails; 150 adds a warning and becomes 100; 10 passes
		/// unchanged.
		/// </summary>
		private bool TryGetLimitInput(IGH_DataAccess DA, out int limit)
		{
			limit = 0;
			if (!DA.GetData(idxLimitInput, ref limit))
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid limit value.");
				return false;
			}
			if (limit <= 0)
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Please input valid limit which must be greater then 0.");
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
		/// Always starts with a filter for models that are not deleted and have status done. It
		/// then adds one or two category filters and, when filter text is given, a title-or-slug
		/// Like match. It returns false, with a warning and a null result, only in the organization
		/// branch.
		/// </summary>
		private bool TryGetRequestFilters(IGH_DataAccess DA, string filterInput, string categoryInput, out List<IFilterQueryCollection<ModelQuery>> result)
		{
			// Default filters
			var filters = new List<IFilterQueryCollection<ModelQuery>>();

			// 1) Filter to parse "deleted" flag and "Status" flag
			filters.Add(Queriable<ModelQuery>.Start
										.Property(x => x.DeletedAt).IsNull()
										.And()
										.Property(x => x.Status).EqualTo("done"));

			// Filter for category
			result = filters;
			if (categoryInput == "bookmarked")
			{
				result.Add(Queriable<ModelQuery>.Start.Property(x => x.Bookmarked).EqualTo(true));
			}
			else if (categoryInput == "organization")
			{
				// LoggedInUser is a task, and its Result is read only after it has completed, so
				// the warning asks for a recompute instead of waiting.
				if (!facade.ElviDexSDK.LoggedInUser.IsCompleted)
				{
					AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Login has not been completed, please recompute the solution in a few seconds.");
					result = null;
					return false;
				}

				if (facade.ElviDexSDK.LoggedInUser.Result.Organization == null)
				{
					AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"To use 'organization' filter, user must be an organization member.");
					result = null;
					return false;
				}

				result.Add(Queriable<ModelQuery>.Start.Property(x => x.OrganizationId).EqualTo(facade.ElviDexSDK.LoggedInUser.Result.Organization.Id));
				result.Add(Queriable<ModelQuery>.Start.Property(x => x.Visibility).EqualTo(VisibilityFilterEnum.Organization.GetEnumMemberValue()));
			}
			else if (categoryInput == "public")
			{
				result.Add(Queriable<ModelQuery>.Start.Property(x => x.Visibility).EqualTo(VisibilityFilterEnum.Public.GetEnumMemberValue()));
			}
			else if (categoryInput == "sharedwithme")
			{
				result.Add(Queriable<ModelQuery>.Start.Property(x => x.Visibility).EqualTo(VisibilityFilterEnum.Collaborator));
			}
			else
			{
				// Any other category, including an empty or unrecognized one, limits results to
				// the current user's models.
				result.Add(Queriable<ModelQuery>.Start.Property(x => x.UserId).EqualTo(facade.PlatformClient.AuthenticationClient.GetUserId()));
			}

			// Add filter for title or slug
			if (!string.IsNullOrEmpty(filterInput))
			{
				result.Add(Queriable<ModelQuery>.Start
					.Property(x => x.Title).Like(filterInput)
					.Or()
					.Property(x => x.Slug).Like(filterInput));
			}

			return true;
		}
	}
}
