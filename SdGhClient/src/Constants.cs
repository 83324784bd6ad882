namespace SdGhClient
{
	/// <summary>
	/// These values must match the category strings that components pass to their base constructor,
	/// or the components appear under a separate tab.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// Main category in which all components will be located
		/// </summary>
		public const string Category = "ElviDex";
		/// <summary>
		/// Main subcategory in which all components will be located
		/// </summary>
		public const string SubCategory = "Client plugin";
		/// <summary>
		/// Principal category for accessing ElviDex parameters
		/// </summary>
		public const string ParamsCategory = "Params";
		/// <summary>
		/// Subcategory for retrieving and updating parameter values
		/// </summary>
		public const string ParamsSubCategory = "Primitive";
	}
}
