/*
 * Validates and formats a value for Int, Even, Odd or Float parameters. Create converts the data
 * to decimal, rounds it to the parameter's DecimalPlaces and checks it against Min and Max. For
 * Even and Odd it also checks the parity of the value rounded to a whole number. It returns the
 * invariant-culture text; with default banker's rounding, 2.345 with two decimal places becomes
 * "2.34".
 */
using ElviDex.SDK.GeometryBackend;

namespace ElviDex.SDK.GeometryBackend;

/// <summary>
/// A <see cref="IParameterDataBuilder"/> implementation for number parameters
/// </summary>
public class NumberParameterDataBuilderSingleton : IParameterDataBuilder
{
    /// <inheritdoc/>
    public int Priority => 10;

    /// <inheritdoc/>
    public IParameterData Create(DTO.GeometryBackendParameterDto parameter, object data)
    {
        if (!IsSupported(parameter, data))
        {
            throw new System.ArgumentException($"Builder does not support the given data.");
        }

        string paramDescription = $"Parameter {parameter.Name} (Id: {parameter.Id}, Type: {parameter.Type})";

        decimal value;

        try
        {
            // Convert.ToDecimal parses strings with the current culture and turns null into 0.
            // Anything it cannot convert is rethrown as ArgumentException.
            value = System.Convert.ToDecimal(data);
        }
        catch (System.Exception e)
        {
            throw new System.ArgumentException($"{paramDescription}: Could not convert value to decimal.", e);
        }

        // Rounding happens before the range check, so 9.996 with two places becomes 10.00 and then
        // fails a Max of 9.99.
        value = System.Math.Round(value, (int)parameter.DecimalPlaces);

        if (value < parameter.Min.Value || value > parameter.Max.Value)
        {
            throw new System.ArgumentOutOfRangeException($"{paramDescription}: Value must be between {parameter.Min} and {parameter.Max}.");
        }

        if (parameter.Type == DTO.ParameterTypeEnum.Even)
        {
            // The parity test rounds again to a whole number, so with one decimal place 3.6 is
            // treated as 4 and accepted as even.
            if (System.Math.Abs((int)System.Math.Round(value, 0)) % 2 != 0)
            {
                throw new System.ArgumentOutOfRangeException($"{paramDescription}: Value must be even.");
            }
        }
        else if (parameter.Type == DTO.ParameterTypeEnum.Odd)
        {
            if (System.Math.Abs((int)System.Math.Round(value, 0)) % 2 != 1)
            {
                throw new System.ArgumentOutOfRangeException($"{paramDescription}: Value must be odd.");
            }
        }

        return new ParameterData(parameter.Id, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// <c>true</c> if parameter types are any of <see cref="DTO.ParameterTypeEnum.Int"/>, <see cref="DTO.ParameterTypeEnum.Even"/><br/>
    /// <see cref="DTO.ParameterTypeEnum.Odd"/>, <see cref="DTO.ParameterTypeEnum.Float"/><br/>
    /// <c>false</c> in all other cases
    /// </summary>
    public bool IsSupported(DTO.GeometryBackendParameterDto parameter, object data)
        => (parameter.Type == DTO.ParameterTypeEnum.Even
        || parameter.Type == DTO.ParameterTypeEnum.Float
        || parameter.Type == DTO.ParameterTypeEnum.Int
        || parameter.Type == DTO.ParameterTypeEnum.Odd);
}
