/*
 * Holds a saved-state component's link to a model: which input index maps to which parameter id,
 * plus the created saved state and runtime messages from the last run. Inputs must be added before
 * ModelId is set. Write and Read persist the id and the input map, and ClearCache drops only the
 * saved state and messages.
 */
using Grasshopper.Kernel;
using GH_IO.Serialization;
using ElviDex.SDK.PlatformBackend.DTO;
using System.Collections.Generic;
using System.Linq;
using System;
using SdGhClient.Common;

namespace SdGhClient.Component.Result
{
	public class CreateSavedStateComponentResultContext
	{
		public CreateSavedStateComponentResultContext()
		{ }

		public IReadOnlyDictionary<int, string> MapInputParamIndexToParameterId => mapInputParamIndexToParameterId;
		public string ModelId;
		public SavedStateDto CreatedSavedState { get; set; }
		public List<KeyValuePair<GH_RuntimeMessageLevel, string>> RuntimeMessages { get; internal set; } = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();

		public void AddInput(int inputIndex, string sdParameterId)
		{
			// Once ModelId holds a non-empty value, the input map is locked. Read sets ModelId
			// directly, so after a stored id has been read this method throws.
			if (!string.IsNullOrEmpty(ModelId))
				throw new ArgumentException("No inputs must be added after ModelId has been set.");

			mapInputParamIndexToParameterId[inputIndex] = sdParameterId;
		}

		public void Read(GH_IReader reader)
		{
			// id
			if (reader.ItemExists(SERIALIZABLE_MODEL_ID))
				ModelId = reader.GetString(SERIALIZABLE_MODEL_ID);

			// input
			if (reader.ItemExists(SERIALIZABLE_INPUT_PARAMETER_SD_PARAM_ID))
			{
				var ba = reader.GetByteArray(SERIALIZABLE_INPUT_PARAMETER_SD_PARAM_ID);
				mapInputParamIndexToParameterId = SdGhClientUtil.Deserialize<Dictionary<int, string>>(ba);
			}
		}

		public void Write(GH_IWriter writer)
		{
			// If no id is found, it won't be possible to restore the component
			if (!string.IsNullOrEmpty(ModelId))
				writer.SetString(SERIALIZABLE_MODEL_ID, ModelId);

			// An empty map is not written, and Read then keeps its empty default.
			if (mapInputParamIndexToParameterId.Any())
			{
				var ba = mapInputParamIndexToParameterId.Serialize();
				writer.SetByteArray(SERIALIZABLE_INPUT_PARAMETER_SD_PARAM_ID, ba);
			}
		}

		public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string msg)
		{
			RuntimeMessages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, msg));
		}

		public void ClearCache()
		{
			CreatedSavedState = null;
			RuntimeMessages.Clear();
		}

		#region Private Fields

		private Dictionary<int, string> mapInputParamIndexToParameterId = new Dictionary<int, string>();

		#endregion

		#region Serializable items

		/// <summary>
		/// These keys use the same strings as the computation result context, so both read the same
		/// item names from a reader.
		/// </summary>
		private const string SERIALIZABLE_MODEL_ID = "model_id";
		private const string SERIALIZABLE_INPUT_PARAMETER_SD_PARAM_ID = "input_param_sd_param_id";

		#endregion
	}
}
