/*
 * Two Rhino commands share the plug-in's IoC container. ElviDex logs in and then, inside a
 * continuation, reads the Stargate endpoint from the platform API, opens and registers a
 * StargateClient, wires console handlers to its events, registers five command interfaces, and
 * finally stores the client on the plug-in. ElviDexBake is hidden and bakes whatever the bake
 * repository currently holds into the active document. Its constructor hands its name to that
 * repository, so the container must be usable when Rhino creates the command.
 */
using Rhino;
using Rhino.Commands;
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Versioning;
using ElviDex.Public.Logging;
using SdRhinoStargateClient.Service;
using ElviDex.Common.Rhino.Logging;
using System.Runtime.InteropServices;
using SdRhinoStargateClient.StargateCommandHandlers;
using SdRhinoStargateClient.Service.Interfaces;
using ElviDex.Public.Rhino.Baking;
using Castle.Windsor;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.Stargate;
using ElviDex.Common.Attributes;
using ElviDex.SDK.PlatformBackend;
using ElviDex.SDK.Stargate.Client.Interfaces;

namespace SdRhinoStargateClient
{
	[CommandStyle(Style.Hidden)]
	[System.Runtime.InteropServices.Guid("3C3FFF86-1663-4EA7-9E4E-C7765CF5CC3B")]
	public class StargateBakeCommand : Command
	{
		public StargateBakeCommand()
		{
			Instance = this;
			// Reading BakeRepository here resolves the repository from the container during
			// construction.
			BakeRepository.BakeCommandName = EnglishName;
		}

		public static StargateBakeCommand Instance { get; private set; }

		public override string EnglishName => "ElviDexBake";

		private IBakeRepository _bakeRepository;
		/// <summary>
		/// Resolved from the container on first use and cached for later runs.
		/// </summary>
		protected IBakeRepository BakeRepository
		{
			get
			{
				if (_bakeRepository == null)
				{
					_bakeRepository = SdRhStargateIocContainer.Container.Resolve<IBakeRepository>();
				}
				return _bakeRepository;
			}
		}

		protected override Result RunCommand(RhinoDoc doc, RunMode mode)
		{
			// The count is read before Bake, and the gap between the two counts is reported as
			// failures: 10 held and 8 baked prints "baked 8 objects, failed to bake 2 objects".
			int n = BakeRepository.Count;
			int m = BakeRepository.Bake(doc).Count;
			if (n == m)
			{
				RhinoApp.WriteLine($"Successfully baked {n} objects.");
			}
			else
			{
				RhinoApp.WriteLine($"Successfully baked {m} objects, failed to bake {n-m} objects.");
			}
			doc.Views.ActiveView?.Redraw();
			// The command reports success even when some objects failed to bake.
			return Result.Success;
		}
	}

	[System.Runtime.InteropServices.Guid("336942E6-FD00-4B2B-A116-D208725C9C57")]
	public class StargateCommand : Command
	{
		public StargateCommand()
		{
			Instance = this;
		}

		public static StargateCommand Instance { get; private set; }

		public override string EnglishName => "ElviDex";


		protected override Result RunCommand(RhinoDoc doc, RunMode mode)
		{
			RhinoApp.WriteLine("Launching connection to Stargate");
			LaunchStargate();
			return Result.Success;
		}

		/// <summary>
		/// Returns as soon as login starts; the rest runs in the continuation, and errors are
		/// printed to the Rhino console rather than thrown, since nothing keeps the returned task.
		/// </summary>
		public void LaunchStargate()
		{
			var platformClient = SdRhinoStargateClient.Instance.Facade.PlatformClient;

			var loginService = SdRhinoStargateClient.Instance.LoginService;
			// Raises the console reporter to debug level on every launch.
			SdRhStargateIocContainer.Container.Resolve<ILogMessageReporterRhinoConsolePublic>().MinLevel = LogMessageLevel.debug;
			loginService.Login().ContinueWith(async (task) => {
				// A faulted login stops here without creating a client.
				if (task.IsFaulted)
				{
					RhinoApp.WriteLine("ElviDex login failed.");
					return;
				}

				StargateClient socket = null;
				try
				{
					// The first value of the endpoint collection is used; an empty collection
					// gives null, which aborts with a StargateException.
					string stargateEndPoint = (await platformClient.StargateApi.GetConfig()).Endpoint.Values.FirstOrDefault();
					if (stargateEndPoint == null)
					{
						throw new StargateException("Could not determine endpoint of Stargate service.");
					}
					socket = new StargateClient(stargateEndPoint, platformClient.AuthenticationClient);
					// The socket is initialized before RegisterAsync, which supplies the client id
					// kept alongside the client.
					await socket.InitAsync();

					string clientName = "Rhino 6";
					// The client version comes from the executing assembly's informational version
					// attribute.
					string clientVersion = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
					string hostOs = System.Environment.OSVersion.VersionString;
					string hostName = Dns.GetHostName();
					string userName = System.Environment.UserName;
					string clientId = (await socket.RegisterAsync(
						clientName, clientVersion,
						hostOs, hostName, userName)
					).Id;
					RhinoApp.WriteLine($"Registered with ElviDex Stargate as {clientName} {clientVersion}, host OS {hostOs}, hostname {hostName}, username {userName}.");
					RhinoApp.WriteLine($"Stargate client id: {clientId}.");

					// The event handlers only print to the console; after a disconnect the user
					// must run this command again.
					socket.OnDisconnect += (cl, ev) =>
					{
						RhinoApp.WriteLine(ev.ToString());
						RhinoApp.WriteLine($"Try re-connecting using command \"{EnglishName}\"");
					};
					socket.OnError += (cl, ev) =>
					{
						RhinoApp.WriteLine("StargateErrorEvent: " + ev.Message);
					};
					socket.OnMessageReceived += (cl, ev) =>
					{
						RhinoApp.WriteLine(ev.ToString());
					};

					// Each command interface is registered against the same container that built
					// the plug-in's services.
					socket.AddCommand<ElviDex.SDK.Stargate.Commands.Interfaces.IBakeDataCommand>(
						SdRhStargateIocContainer.Container);
					socket.AddCommand<ElviDex.SDK.Stargate.Commands.Interfaces.IGetDataCommand>(
						SdRhStargateIocContainer.Container);
					socket.AddCommand<ElviDex.SDK.Stargate.Commands.Interfaces.IGetSupportedDataCommand>(
						SdRhStargateIocContainer.Container);
					socket.AddCommand<ElviDex.SDK.Stargate.Commands.Interfaces.IStatusCommand>(
						SdRhStargateIocContainer.Container);
					socket.AddCommand<ElviDex.SDK.Stargate.Commands.Interfaces.IPrepareModelCommand>(
						SdRhStargateIocContainer.Container);

					// Stored last, so a failure in any earlier step leaves the previous client in
					// place; the new one is then disposed.
					SdRhinoStargateClient.Instance.SetStargateClient(socket, clientId);
				}
				catch (StargateException ex)
				{
					// Only the new, partly set-up socket is disposed; the plug-in keeps its
					// earlier client.
					socket?.Dispose();
					RhinoApp.WriteLine($"A ElviDex Stargate exception happened in command {EnglishName}: {ex.Message}");
				}
				catch (Exception ex)
				{
					socket?.Dispose();
					RhinoApp.WriteLine($"An exception happened in command {EnglishName}: {ex.Message}");
				}
			});


		}
	}
}
