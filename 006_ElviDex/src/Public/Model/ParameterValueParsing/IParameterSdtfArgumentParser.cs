namespace ElviDex.Public.Model.ParameterValueParsing
{
    /// <summary>
    /// Parses sdTF arguments of parameter values; the plug-ins take it as a service and call no member of it
    /// </summary>
    public interface IParameterSdtfArgumentParser
    {
    }
}
