namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// Turns a value into the parameter data of a model parameter
    /// </summary>
    public interface IParameterDataBuilder
    {
        /// <summary>
        /// Among builders that support a value, the one of highest priority is used.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// The parameter data for the value; throws if the value does not fit the parameter.
        /// </summary>
        IParameterData Create(DTO.GeometryBackendParameterDto parameter, object data);

        /// <summary>
        /// <c>true</c> if this builder handles the value for the parameter
        /// </summary>
        bool IsSupported(DTO.GeometryBackendParameterDto parameter, object data);
    }
}
