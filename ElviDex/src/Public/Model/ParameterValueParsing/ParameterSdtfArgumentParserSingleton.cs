namespace ElviDex.Public.Model.ParameterValueParsing
{
    /// <inheritdoc/>
    public class ParameterSdtfArgumentParserSingleton : IParameterSdtfArgumentParser
    {
    }
}
