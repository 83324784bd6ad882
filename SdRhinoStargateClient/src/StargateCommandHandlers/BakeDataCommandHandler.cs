/*
 * Answers a Stargate bake-data request. It logs the request, ensures a login, fetches the geometry
 * backend context for the model and computes outputs with the given parameters. The requested
 * output and chunk are checked against the computed result, the output's sdTF asset is then read,
 * and the chunk is located again among the wrappers parsed from that asset. The chunk's hyper
 * objects are baked through the platform pipeline, and the baked count against the input count
 * picks the reply.
 */
using SdRhinoStargateClient.Service.Interfaces;
using ElviDex.Common.Attributes;
using ElviDex.Public.Logging;
using ElviDex.Public.Model;
using ElviDex.Public.Pipeline;
using ElviDex.Public.SdDtf.Util;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.PlatformBackend.DTO;
using ElviDex.SDK.Stargate;
using ElviDex.SDK.Stargate.Commands.Interfaces;
using ElviDex.SDK.Stargate.Dto.Commands;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;

namespace SdRhinoStargateClient.StargateCommandHandlers
{
	public class BakeDataCommandHandler : IBakeDataCommandHandler
	{
		private readonly ISdRhStargateClientServicesFacade facade;
		private readonly ISdRhStargateLoginService loginService;
		private readonly ILogMessageCreator LogMessageCreator;

		public BakeDataCommandHandler(
			ISdRhStargateClientServicesFacade facade,
			ISdRhStargateLoginService loginService,
			ILogMessageCreator logMessageCreator)
		{
			this.facade = facade;
			this.loginService = loginService;
			LogMessageCreator = logMessageCreator;
		}

		public async Task<BakeDataReplyDto> Handle(BakeDataCommandDto data)
		{
			// The log message is disposed at once, so it only records the request.
			LogMessageCreator.Create("BAKE_DATA", data).Dispose();

			await loginService.Login();

			IGeometryBackendContext context = await facade.GeometryBackendContextCache.GetContextAsync(data.Model.Id, false);
			IComputationResult compResult = await facade.GeometryBackendClient.ComputeOutputs(context, data.Parameters);

			Dictionary<string, GeometryBackendOutputDto> allOutputs = compResult.ResultDto.Outputs;
			if (!allOutputs.ContainsKey(data.Output.Id))
			{
				throw new StargateException($"An output with id {data.Output.Id} does not exist for model {data.Model.Id}.");
			}
			GeometryBackendOutputDto outputDto = allOutputs[data.Output.Id];

			// These flags remember which selector passed the check; a non-empty chunk id takes
			// precedence over the name.
			bool specifiedById = false;
			bool specifiedByName = false;
			if (!String.IsNullOrEmpty(data.Output.Chunk.Id))
			{
				if (!outputDto.Chunks.Any(x => x.Id == data.Output.Chunk.Id))
				{
					throw new StargateException($"Chunk id '{data.Output.Chunk.Id}' not found in output '{data.Output.Id}'.");
				}
				specifiedById = true;
			}
			else if (!String.IsNullOrEmpty(data.Output.Chunk.Name))
			{
				if (!outputDto.Chunks.Any(x => x.Name == data.Output.Chunk.Name))
				{
					throw new StargateException($"Chunk name '{data.Output.Chunk.Name}' not found in output '{data.Output.Id}'.");
				}
				specifiedByName = true;
			}
			else
			{
				// With neither an id nor a name the request is rejected before any asset is
				// downloaded.
				throw new StargateException("Baking of all chunks not implemented yet. Please specify a chunk id or name.");
			}

			var assets = facade.GeometryBackendClient.GetAllOutputAssetsForFormat(
					context, compResult, "sdtf");
			// Picks the sdTF asset of the requested output.
			IGeometryBackendAsset asset = assets.FirstOrDefault(x => x.OutputId == data.Output.Id);
			if (asset == null)
			{
				throw new StargateException($"No sdTF asset found for output {data.Output.Id} of model {data.Model.Id}.");
			}
			// Disposed when the request ends, on every path.
			using Stream structAssetStream = await asset.GetStream();

			// The single asset stream is passed as a one-element array.
			var chunkWrappers = facade.SdtfUtils.CreateChunkWrappers(new[] { structAssetStream });

			IChunkWrapper chunkWrapper = null;
			if (specifiedById)
			{
				chunkWrapper = chunkWrappers.FirstOrDefault(x => x.Id == data.Output.Chunk.Id);
			}
			else if (specifiedByName)
			{
				chunkWrapper = chunkWrappers.FirstOrDefault(x => x.Name == data.Output.Chunk.Name);
			}

			// This null case only arises when the chunk exists in the computed output but not in
			// the parsed sdTF asset, since the missing-selector case already threw.
			if (chunkWrapper == null)
			{
				if (specifiedById)
				{
					throw new StargateException(
						$"Chunk id {data.Output.Chunk.Id} not found in the sdTF asset for output {asset.OutputId} version {outputDto.Version}.");
				}
				else if (specifiedByName)
				{
					throw new StargateException(
						$"Chunk name {data.Output.Chunk.Name} not found in the sdTF asset for output {asset.OutputId} version {outputDto.Version}.");
				}
			}

			// The return value is ignored, so hyperObjects is assumed non-null here.
			chunkWrapper.TryGetValues<object>(out IEnumerable<IHyperObject> hyperObjects);

			// An empty chunk returns SUCCESS with Count 0 and never reaches the pipeline.
			if (hyperObjects.Count() == 0)
			{
				return new BakeDataReplyDto
				{
					Info = new BakeDataInfoReplyDto
					{
						Count = 0,
						Result = BakeDataResultEnum.SUCCESS,
					}
				};
			}

			// Bake

			var bakeData = facade.PlatformPipeline.ComponentFactory.CreatePlatformPipelineDataCollectionUntyped();
			// numItems counts what is handed to the pipeline, for comparison with the baked count
			// below.
			int numItems = 0;
			foreach (var hyperObject in hyperObjects)
			{
				bakeData.Add(hyperObject.Object, hyperObject.Attributes);
				++numItems;
			}

			var chunk = chunkWrapper.Chunk;

			var paramStructure = ParamDataStructure.None;
			var paramType = ParamTypeCodes.None;

			// Every listed attribute is carried into the bake, and UserTextPriority is switched
			// off.
			var inclusionSettings = facade.SdCommonComponentsFactory.CreateAttributeInclusionSettings();
			inclusionSettings.Layer = true;
			inclusionSettings.NestedLayer = true;
			inclusionSettings.Material = true;
			inclusionSettings.Name = true;
			inclusionSettings.ObjectColor = true;
			inclusionSettings.PlotColor = true;
			inclusionSettings.PlotWeight = true;
			inclusionSettings.UserText = true;
			inclusionSettings.UserTextPriority = false;

			// The context type comes from the first object only; the empty check above guarantees
			// there is one.
			var type = hyperObjects.First().Object.GetType();
			// The chunk id must parse as a GUID, or the Guid constructor throws a FormatException.
			var bakeContext = facade.PlatformPipeline.ComponentFactory.CreateContext(
				paramStructure,
				inclusionSettings,
				chunk.Name,
				new Guid(chunkWrapper.Id),
				paramType,
				type);

			IPlatformPipelineBakeResult bakeResult = facade.PlatformPipeline.Bake(bakeData, bakeContext);

			// Zero baked gives FAILED; fewer than sent gives SUCCESS with a partial note, e.g. 7
			// of 10 adds "7 out of 10 items could be baked."; all baked passes the pipeline
			// message through unchanged.
			if (bakeResult.NumItems == 0)
			{
				string message = bakeResult.Message ?? "";
				// A space is added only between a non-empty message and the note: "Layer missing."
				// becomes "Layer missing. No items could be baked."
				if (message.Length > 0 && message.Last() != ' ')
				{
					message += " ";
				}
				message += "No items could be baked.";
				return Reply(
					BakeDataResultEnum.FAILED,
					message: message
				);
			}
			else if (bakeResult.NumItems < numItems)
			{
				string message = bakeResult.Message ?? "";
				if (message.Length > 0 && message.Last() != ' ')
				{
					message += " ";
				}
				message += $"{bakeResult.NumItems} out of {numItems} items could be baked.";
				return Reply(
					BakeDataResultEnum.SUCCESS,
					bakeResult.NumItems,
					message: message
				);
			}
			else
			{
				return Reply(
					BakeDataResultEnum.SUCCESS,
					bakeResult.NumItems,
					bakeResult.Message
					);
			}
		}

		/// <summary>
		/// Builds the reply; Count defaults to 0 and Message to null when not given.
		/// </summary>
		private BakeDataReplyDto Reply(BakeDataResultEnum result, int bakedItems = 0, string message = null)
		{
			return new BakeDataReplyDto
			{
				Info = new BakeDataInfoReplyDto
				{
					Count = bakedItems,
					Result = result,
					Message = message
				}
			};
		}
	}
}
