namespace ElviDex.Public.Model.ParameterValueParsing
{
    /// <summary>
    /// The service for sdTF arguments of parameter values; the plug-ins take it but call no member of it, so it has none
    /// </summary>
    public interface IParameterSdtfArgumentParser
    {
    }
}
