/*
 * Delegates sign-in to the facade's SDK, passing false to its Login, and returns the SDK's task as
 * it is, so callers await the sign-in itself.
 */
using System.Threading.Tasks;
using SdRhinoStargateClient.Service.Interfaces;

namespace SdRhinoStargateClient.Service
{
    /// <inheritdoc/>
    public class SdRhStargateLoginServiceSingleton : ISdRhStargateLoginService
    {
        private readonly ISdRhStargateClientServicesFacade facade;

        public SdRhStargateLoginServiceSingleton(ISdRhStargateClientServicesFacade facade)
        {
            this.facade = facade;
        }

        /// <inheritdoc/>
        public Task Login()
        {
            return facade.ElviDexSDK.Login(false);
        }
    }
}
