// Stand-in for the ElviDex geometry backend: sessions with the seed's parameter and output definitions, and a computation that echoes its inputs as sdTF (chunks named by their id, with their display name as attribute).
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using static ElviDexServer.State;

namespace ElviDexServer
{
    public static class GeometryBackend
    {
        private const string Api = "/geometry/api/v2";
        private const string SdtfContentType = "model/vnd.sdtf+json";
        private static readonly string[] SdtfTypes = { "mesh", "curve", "point", "surface", "brep" };

        public static void Map(WebApplication app, State state)
        {
            app.MapPost(Api + "/model/{modelId}/session", (HttpContext c, string modelId) => Authorized(state, c, modelId, null, () =>
            {
                var sessionId = Guid.NewGuid().ToString();
                state.Sessions[sessionId] = modelId;
                var definition = Definition(state, modelId);
                return Results.Json(new JsonObject
                {
                    ["sessionId"] = sessionId,
                    ["model"] = new JsonObject { ["id"] = modelId },
                    ["parameters"] = definition["parameters"].DeepClone(),
                    ["outputs"] = definition["outputs"].DeepClone()
                });
            }));

            app.MapPatch(Api + "/model/{modelId}/parameter", async (HttpContext c, string modelId) =>
            {
                var values = (JsonObject)await Body(c);
                return Authorized(state, c, modelId, "group.owner", () =>
                {
                    var parameters = Definition(state, modelId)["parameters"];
                    return Validated(parameters, values, () =>
                    {
                        foreach (var (id, value) in values)
                            parameters[id]["defval"] = Text(value);
                        return Results.Json(new JsonObject());
                    });
                });
            });

            app.MapPost(Api + "/session/{sessionId}/validate", async (HttpContext c, string sessionId) =>
            {
                var values = (JsonObject)await Body(c);
                return InSession(state, c, sessionId, modelId =>
                    Validated(Definition(state, modelId)["parameters"], values, () => Results.Json(new JsonObject())));
            });

            app.MapPut(Api + "/session/{sessionId}/output", async (HttpContext c, string sessionId) =>
            {
                var values = (JsonObject)await Body(c);
                return InSession(state, c, sessionId, modelId =>
                {
                    var definition = Definition(state, modelId);
                    return Validated(definition["parameters"], values, () => Results.Json(new JsonObject
                    {
                        ["sessionId"] = sessionId,
                        ["outputs"] = Compute(state, c, sessionId, definition, values)
                    }));
                });
            });

            app.MapPost(Api + "/session/{sessionId}/sdtf", async (HttpContext c, string sessionId) =>
            {
                var content = new MemoryStream();
                await c.Request.Body.CopyToAsync(content);
                return InSession(state, c, sessionId, modelId => Results.Json(new JsonObject
                {
                    ["sessionId"] = sessionId,
                    ["asset"] = new JsonObject { ["sdtf"] = new JsonArray(Store(state, c, sessionId, content.ToArray())) }
                }));
            });

            app.MapGet(Api + "/session/{sessionId}/asset/{assetId}", (HttpContext c, string sessionId, string assetId) =>
                InSession(state, c, sessionId, modelId => state.Assets.TryGetValue(assetId, out var asset)
                    ? Results.Bytes(asset, SdtfContentType)
                    : Error(StatusCodes.Status404NotFound, $"Asset {assetId} not found.")));

            app.MapPost(Api + "/session/{sessionId}/close", (HttpContext c, string sessionId) => InSession(state, c, sessionId, modelId =>
            {
                state.Sessions.Remove(sessionId);
                return Results.Json(new JsonObject());
            }));
        }

        private static JsonObject Definition(State state, string modelId) => state.Seed["geometry_backend"][modelId].AsObject();

        /// <summary>
        /// Runs the handler if the bearer token is one the platform issued for the model (with the scope, if given).
        /// </summary>
        private static IResult Authorized(State state, HttpContext context, string modelId, string scope, Func<IResult> handler)
        {
            lock (state)
            {
                if (!state.ModelTokens.TryGetValue(SignIn.Bearer(context) ?? "", out var token) || token.BackendModelId != modelId)
                    return Error(StatusCodes.Status401Unauthorized, "Invalid token for this model.", "Unauthorized");
                if (scope != null && !token.Scopes.Contains(scope))
                    return Error(StatusCodes.Status403Forbidden, $"The token lacks the scope {scope}.", "Forbidden");
                return handler();
            }
        }

        private static IResult InSession(State state, HttpContext context, string sessionId, Func<string, IResult> handler)
        {
            string modelId;
            lock (state)
            {
                if (!state.Sessions.TryGetValue(sessionId, out modelId))
                    return Error(StatusCodes.Status404NotFound, $"Session {sessionId} not found.", "NotFound");
            }
            return Authorized(state, context, modelId, null, () => handler(modelId));
        }

        private static JsonObject Store(State state, HttpContext context, string sessionId, byte[] content)
        {
            var id = Guid.NewGuid().ToString();
            state.Assets[id] = content;
            return new JsonObject { ["id"] = id, ["href"] = $"{BaseUrl(context)}{Api}/session/{sessionId}/asset/{id}" };
        }

        /// <summary>
        /// Each output's chunks as one sdTF asset: a chunk gets the value of the parameter its definition names as
        /// source, or (for an sdTF parameter) the uploaded asset's first chunk, renamed.
        /// </summary>
        private static JsonObject Compute(State state, HttpContext context, string sessionId, JsonObject definition, JsonObject values)
        {
            var outputs = new JsonObject();
            foreach (var (outputId, outputDefinition) in definition["outputs"].AsObject())
            {
                var sdtf = new JsonObject
                {
                    ["asset"] = new JsonObject { ["version"] = "1.0", ["generator"] = "ElviDexServer stand-in" },
                    ["chunks"] = new JsonArray(), ["nodes"] = new JsonArray(), ["items"] = new JsonArray(), ["typeHints"] = new JsonArray()
                };
                foreach (var chunk in outputDefinition["chunks"].AsArray())
                {
                    var parameter = definition["parameters"][Text(chunk["source"])];
                    var value = Text(values[Text(parameter["id"])] ?? parameter["defval"]);
                    if (SdtfTypes.Contains(Text(parameter["type"])))
                    {
                        if (state.Assets.TryGetValue(value ?? "", out var asset))
                        {
                            sdtf = JsonNode.Parse(asset).AsObject();
                            sdtf["chunks"][0]["name"] = Text(chunk["id"]);
                        }
                    }
                    else
                    {
                        AddValueChunk(sdtf, Text(chunk["id"]), parameter, value);
                    }
                    NameChunk(sdtf, Text(chunk["id"]), Text(chunk["name"]));
                }

                var output = outputDefinition.DeepClone().AsObject();
                var content = Encoding.UTF8.GetBytes(sdtf.ToJsonString());
                var stored = Store(state, context, sessionId, content);
                output["version"] = stored["id"].DeepClone();
                output["content"] = new JsonArray(new JsonObject
                {
                    ["href"] = stored["href"].DeepClone(), ["size"] = content.Length, ["format"] = "sdtf", ["contentType"] = SdtfContentType
                });
                outputs[outputId] = output;
            }
            return outputs;
        }

        private static void AddValueChunk(JsonObject sdtf, string name, JsonNode parameter, string value)
        {
            var (typeHint, item) = Text(parameter["type"]) switch
            {
                "float" or "int" or "even" or "odd" => ("double", JsonValue.Create(double.Parse(value, CultureInfo.InvariantCulture))),
                "bool" => ("boolean", JsonValue.Create(bool.Parse(value))),
                "color" => ("color", JsonValue.Create(value)),
                "stringlist" => ("string", JsonValue.Create(Text(parameter["choices"][int.Parse(value)]))),
                _ => ("string", JsonValue.Create(value))
            };
            var hint = TypeHint(sdtf, typeHint);
            var items = sdtf["items"].AsArray();
            items.Add(new JsonObject { ["typeHint"] = hint, ["value"] = item });
            var nodes = sdtf["nodes"].AsArray();
            nodes.Add(new JsonObject { ["name"] = "[0]", ["typeHint"] = hint, ["items"] = new JsonArray(items.Count - 1) });
            sdtf["chunks"].AsArray().Add(new JsonObject { ["name"] = name, ["typeHint"] = hint, ["nodes"] = new JsonArray(nodes.Count - 1), ["items"] = new JsonArray() });
        }

        private static int TypeHint(JsonObject sdtf, string typeHint)
        {
            var typeHints = sdtf["typeHints"].AsArray();
            var hint = typeHints.Select(t => Text(t["name"])).ToList().IndexOf(typeHint);
            if (hint < 0)
            {
                typeHints.Add(new JsonObject { ["name"] = typeHint });
                hint = typeHints.Count - 1;
            }
            return hint;
        }

        /// <summary>
        /// Gives the chunk of that id its display name as the attribute "name".
        /// </summary>
        private static void NameChunk(JsonObject sdtf, string id, string name)
        {
            var chunk = sdtf["chunks"].AsArray().FirstOrDefault(c => Text(c["name"]) == id);
            if (chunk == null)
                return;
            var attributes = (sdtf["attributes"] ??= new JsonArray()).AsArray();
            attributes.Add(new JsonObject { ["name"] = new JsonObject { ["typeHint"] = TypeHint(sdtf, "string"), ["value"] = name } });
            chunk["attributes"] = attributes.Count - 1;
        }

        /// <summary>
        /// Runs the handler if every value fits its parameter's definition, else answers the error naming the parameter.
        /// </summary>
        private static IResult Validated(JsonNode parameters, JsonObject values, Func<IResult> handler)
        {
            foreach (var (id, value) in values)
            {
                var parameter = parameters[id];
                var problem = parameter == null ? "is not a parameter of the model" : Problem(parameter, Text(value));
                if (problem != null)
                    return Results.Json(new { error = "SdParameterValidationError", desc = "Invalid parameter value", message = $"Parameter {id} {problem}." }, statusCode: StatusCodes.Status400BadRequest);
            }
            return handler();
        }

        private static string Problem(JsonNode parameter, string value)
        {
            var type = Text(parameter["type"]);
            var max = (decimal?)parameter["max"];
            switch (type)
            {
                case "float" or "int" or "even" or "odd":
                    if (!decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                        return "needs a number";
                    if (number < ((decimal?)parameter["min"] ?? number) || number > (max ?? number))
                        return $"needs a value between {parameter["min"]} and {max}";
                    if (number != Math.Round(number, type == "float" ? (int?)parameter["decimalplaces"] ?? 28 : 0))
                        return "has too many decimal places";
                    return (type == "even" && number % 2 != 0) || (type == "odd" && Math.Abs(number % 2) != 1) ? $"needs an {type} value" : null;
                case "string":
                    return value.Length > (max ?? int.MaxValue) ? $"allows at most {max} characters" : null;
                case "stringlist":
                    return int.TryParse(value, out var index) && index >= 0 && index < parameter["choices"].AsArray().Count ? null : "needs the index of a choice";
                case "bool":
                    return bool.TryParse(value, out _) ? null : "needs true or false";
                case "color":
                    return Regex.IsMatch(value, "^0x[0-9a-fA-F]{8}$") ? null : "needs a colour 0xRRGGBBAA";
                default:
                    return null;
            }
        }
    }
}
