namespace ElviDex.SDK.Stargate.Dto.Commands
{
    /// <summary>
    /// Data of the command "Status" (none)
    /// </summary>
    public class StatusCommandDto
    {
    }
}
