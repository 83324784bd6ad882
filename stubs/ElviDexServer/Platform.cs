// Stand-in for the ElviDex platform backend: models, saved states, users, tokens and the Stargate configuration from the seed data.
using System.Text.Json.Nodes;
using static ElviDexServer.State;

namespace ElviDexServer
{
    public static class Platform
    {
        public static void Map(WebApplication app, State state)
        {
            app.MapGet("/api/config", (HttpContext c) => Results.Json(new { frontend_url = BaseUrl(c), auth_url = BaseUrl(c) + "/auth" }));

            app.MapGet("/api/stargate/config", (HttpContext c) => Signed(state, c, user =>
                Results.Json(new { endpoint = new { @default = BaseUrl(c).Replace("http", "ws") + "/stargate" } })));

            app.MapGet("/api/users/{id}", (HttpContext c, string id) => Signed(state, c, user =>
            {
                var found = state.Find("users", id);
                if (found == null)
                    return Error(StatusCodes.Status404NotFound, $"User {id} not found.");
                var result = (JsonObject)found.DeepClone();
                result["organization"] = state.Find("organizations", Text(found["organization_id"]))?.DeepClone();
                return Data(result);
            }));

            app.MapGet("/api/models/{id}", (HttpContext c, string id) => Signed(state, c, user =>
            {
                var model = state.Find("models", id);
                return model == null || !Visible(state, model, user) ? Error(StatusCodes.Status404NotFound, $"Model {id} not found.") : Data(Model(model, c));
            }));

            app.MapPost("/api/models/query", async (HttpContext c) =>
            {
                var query = await Body(c);
                return Signed(state, c, user =>
                    Data(new JsonObject { ["result"] = new JsonArray(Query(state, "models", query, user).Select(m => Model(m, c)).ToArray()) }));
            });

            app.MapPost("/api/saved-states/query", async (HttpContext c) =>
            {
                var query = await Body(c);
                var embedOwner = query["embed"]?.AsArray().Any(e => Text(e) == "owner") == true;
                return Signed(state, c, user =>
                    Data(new JsonObject { ["result"] = new JsonArray(Query(state, "saved_states", query, user).Select(s => SavedState(state, s, c, embedOwner)).ToArray()) }));
            });

            app.MapPost("/api/saved-states", async (HttpContext c) =>
            {
                var body = (JsonObject)await Body(c);
                return Signed(state, c, user =>
                {
                    var model = state.Find("models", Text(body["model_id"]));
                    if (model == null || !Visible(state, model, user))
                        return Error(StatusCodes.Status404NotFound, $"Model {Text(body["model_id"])} not found.");
                    var now = DateTime.UtcNow.ToString("o");
                    body["id"] = Guid.NewGuid().ToString();
                    body["owner_id"] = user;
                    body["created_at"] = now;
                    body["updated_at"] = now;
                    lock (state)
                    {
                        state.List("saved_states").Add(body);
                    }
                    return Data(SavedState(state, body, c, false));
                });
            });

            app.MapPost("/api/tokens", async (HttpContext c) =>
            {
                var body = await Body(c);
                return Signed(state, c, user =>
                {
                    var model = state.Find("models", Text(body["model_id"]));
                    if (model == null || !Visible(state, model, user))
                        return Error(StatusCodes.Status404NotFound, $"Model {Text(body["model_id"])} not found.");
                    var scopes = body["scopes"].AsArray().Select(Text).ToArray();
                    if (scopes.Contains("group.owner") && Text(model["user_id"]) != user)
                        return Error(StatusCodes.Status403Forbidden, "Only the model's owner gets the owner scope.");
                    var token = Guid.NewGuid().ToString("N");
                    lock (state)
                    {
                        state.ModelTokens[token] = (Text(model["geometry_backend_id"]), scopes);
                    }
                    return Data(new JsonObject { ["access_token"] = token });
                });
            });
        }

        private static IResult Signed(State state, HttpContext context, Func<string, IResult> handler)
        {
            var user = SignIn.UserId(state, context);
            if (user == null)
                return Error(StatusCodes.Status401Unauthorized, "Not signed in.");
            lock (state)
            {
                return handler(user);
            }
        }

        private static IResult Data(JsonNode data) => Results.Json(new JsonObject { ["data"] = data });

        private static JsonObject Model(JsonObject model, HttpContext context)
        {
            var result = (JsonObject)model.DeepClone();
            result["geometry_backend_url"] = BaseUrl(context) + "/geometry";
            return result;
        }

        private static JsonObject SavedState(State state, JsonObject savedState, HttpContext context, bool embedOwner)
        {
            var result = (JsonObject)savedState.DeepClone();
            result["model"] = Model(state.Find("models", Text(savedState["model_id"])), context);
            if (embedOwner)
                result["owner"] = state.Find("users", Text(savedState["owner_id"]))?.DeepClone();
            return result;
        }

        /// <summary>
        /// The items of the list that the user may see and that match the query's filters, sorted and limited
        /// </summary>
        private static IEnumerable<JsonObject> Query(State state, string list, JsonNode query, string user)
        {
            var matchAll = Text(query["match"]) != "any";
            var filters = query["filters"]?.AsArray().Select(f => f.AsArray()).ToList() ?? new List<JsonArray>();
            var items = state.List(list).OfType<JsonObject>()
                .Where(i => Visible(state, i, user))
                .Where(i => filters.Count == 0 || (matchAll
                    ? filters.All(f => Matches(state, i, f, user))
                    : filters.Any(f => Matches(state, i, f, user))));

            foreach (var sorter in query["sorters"]?.AsArray() ?? new JsonArray())
            {
                var field = Text(sorter["field"]);
                items = Text(sorter["order"]) == "desc"
                    ? items.OrderByDescending(i => Text(i[field]), StringComparer.Ordinal)
                    : items.OrderBy(i => Text(i[field]), StringComparer.Ordinal);
            }

            return items.Skip((int?)query["offset"] ?? 0).Take((int?)query["limit"] ?? 100).ToList();
        }

        /// <summary>
        /// A filter: conditions joined by "and" / "or", "and" binding first
        /// </summary>
        private static bool Matches(State state, JsonObject item, JsonArray filter, string user)
        {
            var anyGroup = false;
            var group = true;
            foreach (var term in filter)
            {
                if (Text(term) == "or")
                {
                    anyGroup |= group;
                    group = true;
                }
                else if (term is JsonObject condition)
                {
                    group &= Matches(state, item, condition, user);
                }
            }
            return anyGroup || group;
        }

        private static bool Matches(State state, JsonObject item, JsonObject condition, string user)
        {
            var field = Text(condition["field"]);
            var value = condition["value"];
            var actual = field == "bookmarked"
                ? JsonValue.Create(state.Find("users", user)["bookmarks"].AsArray().Any(b => Text(b) == Text(item["id"])))
                : item[field];

            bool Equal(JsonNode expected) => field == "visibility" && Text(expected) is "shared_with_me" or "collaborator"
                ? Shared(item, user)
                : Text(actual) == Text(expected);

            return Text(condition["op"]) switch
            {
                "eq" => Equal(value),
                "like" => Text(actual)?.Contains(Text(value), StringComparison.OrdinalIgnoreCase) == true,
                "null" => actual == null,
                "in" => value.AsArray().Any(Equal),
                _ => false
            };
        }

        private static bool Shared(JsonObject item, string user) => item["shared_with"]?.AsArray().Any(u => Text(u) == user) == true;

        /// <summary>
        /// Owners see their items; others see public ones, their organisation's and those shared with them.
        /// </summary>
        private static bool Visible(State state, JsonObject item, string user)
        {
            var owner = Text(item["user_id"] ?? item["owner_id"]);
            var visibility = Text(item["visibility"]);
            return owner == user || visibility == "public" || Shared(item, user)
                || (visibility == "organization"
                    && Text(state.Find("users", owner)?["organization_id"]) == Text(state.Find("users", user)["organization_id"]));
        }
    }
}
