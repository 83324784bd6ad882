/*
 * Turns a value for a colour parameter into the string sent with that parameter's id. A string is
 * passed through unchanged, and a System.Drawing.Color is encoded as lowercase hex. IsSupported
 * checks only the parameter type, so Create must reject any other data type itself after that
 * check.
 */
using ElviDex.SDK.GeometryBackend;
using System;
using System.Drawing;

namespace ElviDex.SDK.GeometryBackend
{
    /// <summary>
    /// A <see cref="IParameterDataBuilder"/> implementation for parameters of type <see cref="DTO.ParameterTypeEnum.Color"/>
    /// </summary>
    public class ColorParameterDataBuilderSingleton : IParameterDataBuilder
    {
        /// <inheritdoc/>
        public int Priority => 10;

        /// <summary>
        /// Order is red, green, blue, alpha, two hex digits each; opaque red (255, 0, 0, 255)
        /// becomes "0xff0000ff".
        /// </summary>
        private string HexConverter(Color c)
            => ("0x" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2") + c.A.ToString("X2")).ToLower();


        /// <inheritdoc/>
        public IParameterData Create(DTO.GeometryBackendParameterDto parameter, object data)
        {


            if (!IsSupported(parameter, data))
            {
                throw new ArgumentException("Builder does not support the given data.");
            }

            var paramDescription = $"Parameter {parameter.Name} (Id: {parameter.Id}, Type: {parameter.Type})";

            // Text is taken as already encoded and is not parsed.
            if (data is string stringData)
            {
                return new ParameterData(parameter.Id, stringData);
            }

            if (data is Color colorData)
            {
                return new ParameterData(parameter.Id, HexConverter(colorData));
            }


            // Reached for any other data, for example an int.
            throw new ArgumentException($"{paramDescription}: Expected data of type {typeof(string)} or {typeof(Color)}");
        }

        /// <summary>
        /// <c>true</c> if parameter type equals <see cref="DTO.ParameterTypeEnum.Color"/>
        /// <br/>
        /// <c>false</c> in all other cases
        /// </summary>
        public bool IsSupported(DTO.GeometryBackendParameterDto parameter, object data)
            => parameter.Type == DTO.ParameterTypeEnum.Color;
    }
}
