using System.Threading.Tasks;

namespace SdRhinoStargateClient.Service.Interfaces
{
    /// <summary>
    /// Signs the plug-in in to ElviDex
    /// </summary>
    public interface ISdRhStargateLoginService
    {
        /// <summary>
        /// Signs in unless signed in already; faults if the sign-in fails
        /// </summary>
        Task Login();
    }
}
