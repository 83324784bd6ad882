/*
 * Building the plug-in object creates the IoC container, publishes the plug-in as the static
 * Instance, and resolves the services facade and login service from that container. It also holds
 * the current Stargate client and its id, which the connect command sets once a client has
 * registered.
 */
using Rhino;
using Rhino.PlugIns;
using ElviDex.Public.Rhino.Ui;
using SdRhinoStargateClient.Service;
using SdRhinoStargateClient.Service.Interfaces;
using ElviDex.Public.Rhino;
using System.Runtime.Versioning;
using System.Drawing.Imaging;
using SdRhinoStargateClient.StargateCommandHandlers;

namespace SdRhinoStargateClient
{
	public class SdRhinoStargateClient : PlugIn
	{
		public SdRhinoStargateClient()
		{
			//
			// Create the Plugin Inversion of Control (IoC) container
			//
			SdRhStargateIocContainer.Install();

			Instance = this;

			Instance.Facade = SdRhStargateIocContainer.Container.Resolve<ISdRhStargateClientServicesFacade>();
			Instance.LoginService = SdRhStargateIocContainer.Container.Resolve<ISdRhStargateLoginService>();
		}

		public ISdRhStargateClientServicesFacade Facade { get; private set; }
		public ISdRhStargateLoginService LoginService { get; private set; }

		public ElviDex.SDK.Stargate.IStargateClient StargateClient { get; private set; }

		public string StargateClientId { get; private set; }

		/// <summary>
		/// A different client, including null, disposes the previous one before replacing it;
		/// passing the same instance again keeps it alive and only updates the id.
		/// </summary>
		public void SetStargateClient(ElviDex.SDK.Stargate.IStargateClient client, string id)
		{
			if (StargateClient != null && StargateClient != client)
			{
				StargateClient.Dispose();
			}
			StargateClient = client;
			StargateClientId = id;
		}

		public static SdRhinoStargateClient Instance { get; private set; }
	}
}
