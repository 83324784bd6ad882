namespace SdGhClient.Component.TaskCapable
{
	/// <summary>
	/// Enumeration is used to set the component's instance source in order to adapt its behavior. Some actions like changing the component's layout can only be performed
	/// when they come from users interaction.
	/// </summary>
	public enum ComponentInstanceSource
	{
		/// <summary>
		/// When the component is embedded from the user to the Grasshopper space
		/// </summary>
		UserInteraction,

		/// <summary>
		/// When the component is read from a Grasshopper file (3dm or ghx)
		/// </summary>
		Reader
	}
}
