/*
 * Holds one computation component's link to a model: which input index feeds which parameter id,
 * and which output chunk id goes to which output index. It also holds the latest output results
 * and runtime messages. The mappings must be filled through AddInput and AddOutput before ModelId
 * is set. Write and Read persist the id and both mappings through the Grasshopper writer and
 * reader. Results and messages are cached state only; ClearCache empties them without touching the
 * mappings.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using GH_IO.Serialization;
using System.Collections.Generic;
using System.Linq;
using System;
using SdGhClient.Common;

namespace SdGhClient.Component.Result
{
	public class ComputationComponentResultContext
	{
		public ComputationComponentResultContext()
		{ }

		/// <summary>
		/// These read-only views read the private fields on each access, so they follow the
		/// dictionaries that Read swaps in.
		/// </summary>
		public IReadOnlyDictionary<int, string> MapInputParamIndexToParameterId => mapInputParamIndexToParameterId;
		public IReadOnlyDictionary<string, int> MapOutputChunkIdToParamIndex => mapOutputChunkIdToParamIndex;
		public string ModelId { get; set; }
		public Dictionary<int, IGH_Structure> ComputeOutputResults { get; internal set; } = new Dictionary<int, IGH_Structure>();
		public List<KeyValuePair<GH_RuntimeMessageLevel, string>> RuntimeMessages { get; internal set; } = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();

		public void AddInput(int inputIndex, string parameterId)
		{
			// An empty string counts as unset. Repeating an index overwrites its earlier id.
			if (!string.IsNullOrEmpty(ModelId))
				throw new ArgumentException("No inputs must be added after ModelId has been set.");

			mapInputParamIndexToParameterId[inputIndex] = parameterId;
		}

		public void AddOutput(string chunkId, int outputIndex)
		{
			if (!string.IsNullOrEmpty(ModelId))
				throw new ArgumentException("No outputs must be added after ModelId has been set.");

			mapOutputChunkIdToParamIndex[chunkId] = outputIndex;
		}

		/// <summary>
		/// Each item is optional: a missing one leaves the current value. A context written with
		/// empty maps therefore reads back with the empty defaults.
		/// </summary>
		public void Read(GH_IReader reader)
		{
			// id
			if (reader.ItemExists(SERIALIZED_MODEL_ID))
				ModelId = reader.GetString(SERIALIZED_MODEL_ID);

			// input
			if (reader.ItemExists(SERIALIZED_INPUT_PARAMETER_SD_PARAM_ID))
			{
				var ba = reader.GetByteArray(SERIALIZED_INPUT_PARAMETER_SD_PARAM_ID);
				mapInputParamIndexToParameterId = SdGhClientUtil.Deserialize<Dictionary<int, string>>(ba);
			}

			// outputs
			if (reader.ItemExists(SERIALIZED_OUTPUT_PARAMETER_CHUNK_ID_PARAM_INDEX))
			{
				var ba = reader.GetByteArray(SERIALIZED_OUTPUT_PARAMETER_CHUNK_ID_PARAM_INDEX);
				mapOutputChunkIdToParamIndex = SdGhClientUtil.Deserialize<Dictionary<string, int>>(ba);
			}
		}

		public void Write(GH_IWriter writer)
		{
			// If no id is found, it won't be possible to restore the component
			if (!string.IsNullOrEmpty(ModelId))
				writer.SetString(SERIALIZED_MODEL_ID, ModelId);

			// Write serialized input data
			if (MapInputParamIndexToParameterId.Any())
				writer.SetByteArray(SERIALIZED_INPUT_PARAMETER_SD_PARAM_ID, MapInputParamIndexToParameterId.Serialize());

			if (MapOutputChunkIdToParamIndex.Any())
				writer.SetByteArray(SERIALIZED_OUTPUT_PARAMETER_CHUNK_ID_PARAM_INDEX, MapOutputChunkIdToParamIndex.Serialize());
		}

		public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string msg)
		{
			RuntimeMessages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, msg));
		}

		public void ClearCache()
		{
			ComputeOutputResults.Clear();

			RuntimeMessages.Clear();
		}

		#region Private Fields

		private Dictionary<int, string> mapInputParamIndexToParameterId = new Dictionary<int, string>();
		private Dictionary<string, int> mapOutputChunkIdToParamIndex = new Dictionary<string, int>();

		#endregion

		#region Serializable items

		/// <summary>
		/// Item keys shared by Read and Write. Renaming one means files written with the old key
		/// read back without that value.
		/// </summary>
		private const string SERIALIZED_MODEL_ID = "model_id";
		private const string SERIALIZED_INPUT_PARAMETER_SD_PARAM_ID = "input_param_sd_param_id";
		private const string SERIALIZED_OUTPUT_PARAMETER_CHUNK_ID_PARAM_INDEX = "output_param_chunk_id_param_idx";

		#endregion
	}
}
