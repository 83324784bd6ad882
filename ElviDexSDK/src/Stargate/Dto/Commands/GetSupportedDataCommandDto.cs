namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Data of the command "GetSupportedData" (none)
    /// </summary>
    public class GetSupportedDataCommandDto
    {
    }
}
