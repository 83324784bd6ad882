/*
 * Maps a value for a string list parameter to the option index sent to the backend. Strings are
 * first looked up as choice text and, only if not found, read as an index. Other data is converted
 * to an integer, and every index is checked against the choice count. With choices a, b, c: "b"
 * gives "1", "2" gives "2", and "7" fails.
 */
using ElviDex.SDK.GeometryBackend;
using System;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// A <see cref="IParameterDataBuilder"/> implementation for parameters of type <see cref="DTO.ParameterTypeEnum.StringList"/>
    /// </summary>
    public class StringListParameterDataBuilderSingleton : IParameterDataBuilder
    {
        /// <inheritdoc/>
        public int Priority => 10;

        /// <inheritdoc/>
        public IParameterData Create(DTO.GeometryBackendParameterDto parameter, object data)
        {
            if (!IsSupported(parameter, data))
            {
                throw new ArgumentException("Builder does not support the given data.");
            }

            var paramDescription = $"Parameter {parameter.Name} (Id: {parameter.Id}, Type: {parameter.Type})";

            int optionIndex;

            if (data is string stringData)
            {
                // Choice text wins over a numeric reading, so if "2" is itself an option, its
                // position is sent rather than index 2.
                var idx = parameter.Choices.IndexOf(stringData);

                if (idx >= 0)
                {
                    return new ParameterData(parameter.Id, idx.ToString());
                }

                try
                {
                    // Text that is neither a choice nor an integer fails here and is reported as
                    // an option not found.
                    idx = Convert.ToInt32(stringData);
                }
                catch
                {
                    throw new ArgumentException($"{paramDescription}: Option {stringData} not found.");
                }

                if (idx < 0 || idx >= parameter.Choices.Count)
                {
                    throw new ArgumentException($"{paramDescription}: Invalid option index {idx}.");
                }

                return new ParameterData(parameter.Id, idx.ToString());
            }

            try
            {
                // Convert.ToInt32 rounds fractional numbers to the nearest integer, halves to
                // even, so 1.6 gives index 2. Null converts to 0.
                optionIndex = Convert.ToInt32(data);
            }
            catch (Exception e)
            {
                throw new ArgumentException($"{paramDescription}: Could not convert value to integer.", e);
            }

            if (optionIndex < 0 || optionIndex >= parameter.Choices.Count)
            {
                throw new ArgumentException($"{paramDescription}: Invalid option index {optionIndex}.");
            }

            return new ParameterData(parameter.Id, optionIndex.ToString());
        }

        /// <summary>
        /// <c>true</c> if parameter type equals <see cref="DTO.ParameterTypeEnum.StringList"/>
        /// <c>false</c> in all other cases
        /// </summary>
        public bool IsSupported(DTO.GeometryBackendParameterDto parameter, object data)
            => parameter.Type == DTO.ParameterTypeEnum.StringList;
    }
}
