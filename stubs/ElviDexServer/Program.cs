// Stand-in for the ElviDex platform, sign-in service, geometry backend and Stargate service: one process serving what the SDK requests.
using System.Text.Json;
using System.Text.Json.Nodes;
using ElviDexServer;

var app = WebApplication.CreateBuilder(args).Build();
var seedPath = Path.Combine(AppContext.BaseDirectory, "seed.json");
var state = new State((JsonObject)JsonNode.Parse(File.ReadAllText(seedPath), null,
    new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }));

SignIn.Map(app, state);
Platform.Map(app, state);
GeometryBackend.Map(app, state);
Stargate.Map(app, state);
app.Run();

namespace ElviDexServer
{
    /// <summary>
    /// Stand-in for the ElviDex servers' data: the seed, and what clients create.
    /// </summary>
    public class State
    {
        public State(JsonObject seed)
        {
            Seed = seed;
        }

        public JsonObject Seed { get; }

        /// <summary>
        /// Sign-in access token to user id
        /// </summary>
        public Dictionary<string, string> AccessTokens { get; } = new();

        /// <summary>
        /// Geometry backend token to its model and scopes
        /// </summary>
        public Dictionary<string, (string BackendModelId, string[] Scopes)> ModelTokens { get; } = new();

        /// <summary>
        /// Session id to geometry backend model id
        /// </summary>
        public Dictionary<string, string> Sessions { get; } = new();

        /// <summary>
        /// Asset id to content (sdTF, the only kind stored)
        /// </summary>
        public Dictionary<string, byte[]> Assets { get; } = new();

        public JsonArray List(string name) => Seed[name].AsArray();

        public JsonObject Find(string list, string id) => List(list).OfType<JsonObject>().FirstOrDefault(o => Text(o["id"]) == id);

        /// <summary>
        /// A value as text: strings as they are, other values as JSON
        /// </summary>
        public static string Text(JsonNode node)
            => node is JsonValue v && v.TryGetValue<string>(out var s) ? s : node?.ToJsonString();

        public static string BaseUrl(HttpContext context) => $"{context.Request.Scheme}://{context.Request.Host}";

        public static IResult Error(int status, string message, string error = null)
            => Results.Json(new { error, message }, statusCode: status);

        public static async Task<JsonNode> Body(HttpContext context)
            => await JsonNode.ParseAsync(context.Request.Body);
    }
}
