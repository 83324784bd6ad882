/*
 * Maps computation stats: two asset sizes, a set of time_ fields, cpu_time_ fields for some of
 * them, and a nested model with component breakdowns. Every numeric field is a non-nullable int,
 * so a missing key reads as zero and cannot be told apart from a measured zero.
 */
using Newtonsoft.Json;

namespace ElviDex.SDK.GeometryBackend.DTO
{
	public class GeometryBackendModelComputationStatsDto
	{
		[JsonProperty("size_assets")] public int SizeAssets { get; set; }
		[JsonProperty("size_assets_storage")] public int SizeAssetsStorage { get; set; }
		[JsonProperty("time_completion")] public int TimeCompletion { get; set; }
		[JsonProperty("time_model_download")] public int TimeModelDownload { get; set; }
		[JsonProperty("time_model_open")] public int TimeModelOpen { get; set; }
		[JsonProperty("time_processing")] public int TimeProcessing { get; set; }
		[JsonProperty("time_check_stored")] public int TimeCheckStored { get; set; }
		[JsonProperty("time_check_loaded")] public int TimeCheckLoaded { get; set; }
		[JsonProperty("time_storage")] public int TimeStorage { get; set; }
		[JsonProperty("time_solver")] public int TimeSolver { get; set; }
		[JsonProperty("time_solver_collect")] public int TimeSolverCollect { get; set; }
		[JsonProperty("time_solver_ext")] public int TimeSolverExt { get; set; }
		[JsonProperty("time_wait")] public int TimeWait { get; set; }
		[JsonProperty("time_cache_outputs")] public int TimeCacheOutputs { get; set; }
		/// <summary>
		/// Newtonsoft matches keys by name when reading, so the position of Model between the time
		/// and cpu_time fields does not matter there.
		/// </summary>
		[JsonProperty("model")] public GeometryBackendModelComputationModelDto Model { get; set; }
		[JsonProperty("cpu_time_check_stored")] public int CpuTimeCheckStored { get; set; }
		[JsonProperty("cpu_time_check_loaded")] public int CpuTimeCheckLoaded { get; set; }
		[JsonProperty("cpu_time_storage")] public int CpuTimeStorage { get; set; }
		[JsonProperty("cpu_time_model_download")] public int CpuTimeModelDownload { get; set; }
		[JsonProperty("cpu_time_model_open")] public int CpuTimeModelOpen { get; set; }
		/// <summary>
		/// The cpu_time_solver, cpu_time_solver_collect and cpu_time_solver_ext keys land in
		/// properties named CpuTimeModelSolver, CpuTimeModelSolverCollect and
		/// CpuTimeModelSolverExt, so these property names differ from their keys more than the rest
		/// do.
		/// </summary>
		[JsonProperty("cpu_time_solver")] public int CpuTimeModelSolver { get; set; }
		[JsonProperty("cpu_time_solver_collect")] public int CpuTimeModelSolverCollect { get; set; }
		[JsonProperty("cpu_time_solver_ext")] public int CpuTimeModelSolverExt { get; set; }
		[JsonProperty("cpu_time_cache_outputs")] public int CpuTimeCacheOutputs { get; set; }
	}
}
