// Stand-in for the ElviDex sign-in service: always signs in the one user of the seed data.
using System.Text;
using System.Text.Json.Nodes;

namespace ElviDexServer
{
    public static class SignIn
    {
        public static void Map(WebApplication app, State state)
        {
            app.MapPost("/auth/token", () =>
            {
                var userId = State.Text(state.List("users")[0]["id"]);
                var token = $"{Part(new JsonObject { ["alg"] = "none" })}.{Part(new JsonObject { ["sub"] = userId, ["jti"] = Guid.NewGuid().ToString() })}.";
                lock (state)
                {
                    state.AccessTokens[token] = userId;
                }
                return Results.Json(new { access_token = token, token_type = "Bearer" });
            });
        }

        /// <summary>
        /// The signed-in user's id for the request's bearer token, or null
        /// </summary>
        public static string UserId(State state, HttpContext context)
        {
            lock (state)
            {
                return state.AccessTokens.GetValueOrDefault(Bearer(context) ?? "");
            }
        }

        public static string Bearer(HttpContext context)
        {
            var header = context.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ") ? header.Substring(7) : null;
        }

        private static string Part(JsonObject json)
            => Convert.ToBase64String(Encoding.UTF8.GetBytes(json.ToJsonString())).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
