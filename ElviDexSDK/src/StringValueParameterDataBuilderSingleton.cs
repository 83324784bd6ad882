using ElviDex.SDK.GeometryBackend;
using System;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// A <see cref="IParameterDataBuilder"/> implementation for parameters of type <see cref="DTO.ParameterTypeEnum.String"/>
    /// </summary>
    public class StringValueParameterDataBuilderSingleton : IParameterDataBuilder
    {
        /// <inheritdoc/>
        public int Priority => 5;

        /// <inheritdoc/>
        public IParameterData Create(DTO.GeometryBackendParameterDto parameter, object data)
        {
            if (!IsSupported(parameter, data))
            {
                throw new ArgumentException("Builder does not support the given data.");
            }

            string paramDescription = $"Parameter {parameter.Name} (Id: {parameter.Id}, Type: {parameter.Type})";

            // Any object that reaches here is sent as its ToString() text.
            string stringValue = data.ToString();

            // For String parameters Max is a character limit; other types that accept string data
            // are not length-checked here.
            if (parameter.Type == DTO.ParameterTypeEnum.String && stringValue.Length > parameter.Max)
            {
                throw new ArgumentException($"{paramDescription}: Maximum length of {parameter.Max} characters exceeded.");
            }

            return new ParameterData(parameter.Id, stringValue);
        }

        /// <summary>
        /// <c>true</c> if data is of <see cref="string"/> type
        /// <c>false</c> in all other cases
        /// </summary>
        public bool IsSupported(DTO.GeometryBackendParameterDto parameter, object data)
            => data.GetType() == typeof(string);
    }
}
