using System;
using System.Collections.Generic;
using ElviDex.Common.Container;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ElviDex.SDK;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ElviDex.Tests.Sdk
{
    /// <summary>
    /// Starts stubs/ElviDexServer on a free loopback port, points ELVIDEX_PLATFORM_URL at it and stops it at the end.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly Process process;

        public StandInServer()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "ElviDex.sln")))
                root = root.Parent;
            var dll = Directory.GetFiles(Path.Combine(root.FullName, "stubs", "ElviDexServer", "bin"), "ElviDexServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Url = $"http://127.0.0.1:{port}";
            Environment.SetEnvironmentVariable("ELVIDEX_PLATFORM_URL", Url);
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {Url} --Logging:LogLevel:Default=Warning") { UseShellExecute = false });

            for (var i = 0; ; i++)
            {
                try
                {
                    new WebClient().DownloadString(Url + "/api/config");
                    return;
                }
                catch (WebException) when (i < 100)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public string Url { get; }

        /// <summary>
        /// A new SDK, not signed in, resolved as the plug-ins resolve it
        /// </summary>
        public IElviDexSDK CreateSdk() => Container.Resolve<IElviDexSDK>(new[] { new KeyValuePair<string, object>("clientId", "tests") });

        /// <summary>
        /// The container over the core library and the SDK, as the plug-ins build it
        /// </summary>
        public IIocContainer Container { get; } = Initializer.InitializeContainer(typeof(StandInServer).Assembly, new List<string> { "ElviDex", "ElviDexSDK" }, null, null, true);

        /// <summary>
        /// Sends a Stargate command to the client through the stand-in's HTTP endpoint; gives the answer
        /// </summary>
        public async Task<(HttpStatusCode, JToken)> SendCommand(string clientId, string type, string body)
        {
            using (var http = new HttpClient())
            {
                var response = await http.PostAsync($"{Url}/stargate/clients/{clientId}/commands/{type}",
                    new StringContent(body, Encoding.UTF8, "application/json"));
                return (response.StatusCode, JToken.Parse(await response.Content.ReadAsStringAsync()));
            }
        }

        public void Dispose()
        {
            process.Kill();
            process.Dispose();
        }
    }

    [CollectionDefinition(Name)]
    public class StandInServerCollection : ICollectionFixture<StandInServer>
    {
        public const string Name = "stand-in server";
    }
}
