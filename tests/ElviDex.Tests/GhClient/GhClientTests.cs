/*
 * Runs the Grasshopper plug-in's components on a document held by a Host, solving them against the
 * shared server fixture and its seeded models and saved states. The first region checks what each
 * component gives, and the second checks the limits, warnings and special names the components
 * enforce. Private helpers at the end place components, wire one component's output into the next,
 * set the values that feed inputs, press buttons and read outputs back as text. This lets each
 * test read as a user's steps. Every test in the collection shares the server fixture, so tests
 * that create saved states give them random names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ElviDex.SDK.GeometryBackend;
using ElviDex.Tests.Sdk;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using GrasshopperHost;
using Rhino;
using Rhino.Geometry;
using SdGhClient.Component;
using SdGhClient.Component.TaskCapable;
using SdGhClient.Goo;
using SdGhClient.Models;
using Xunit;

namespace ElviDex.Tests.GhClient
{
    /// <summary>
    /// What the Grasshopper plug-in's components do and the rules they keep, through the components placed on a stand-in
    /// document as a user places them, against the stand-in server.
    /// </summary>
    [Collection(StandInServerCollection.Name)]
    public class GhClientTests
    {
        /// <summary>
        /// Every test in the collection shares this fixture, so saved states created by one test
        /// remain on the server for the tests after it.
        /// </summary>
        private readonly StandInServer server;
        /// <summary>
        /// A new Host for each test instance, so components placed in one test never appear in
        /// another test's document.
        /// </summary>
        private readonly Host host = new Host();

        public GhClientTests(StandInServer server)
        {
            this.server = server;
        }

        #region What the components do

        /// <summary>List Models: each category's filter.</summary>
        [Theory]
        [InlineData("mymodels", "", "table")]
        [InlineData("mymodels", "TAB", "table")]
        [InlineData("public", "", "lamp")]
        [InlineData("bookmarked", "", "chair")]
        [InlineData("sharedwithme", "", "shelf")]
        [InlineData("organization", "", "chair")]
        public void ListModelsGivesTheModelsOfTheCategory(string category, string filter, string slugs)
        {
            // An empty expected string means no model is listed for that category and filter.
            Assert.Equal(slugs, Slugs(Models(category, filter)));
        }

        /// <summary>ElviDex Model Properties: the model's properties, or an error without a model.</summary>
        [Fact]
        public void ModelPropertiesGivesTheModelsPropertiesOrAnError()
        {
            var properties = Wire(new ElviDexModelPropertiesComponent(), Models().Params.Output[0]);
            // Without a source on Model, this component's solution reports the invalid-model error
            // checked below.
            var unwired = Wire(new ElviDexModelPropertiesComponent(), null);

            // The text of each output in output order, joined with "|".
            Assert.Equal("Table|table|A table with every kind of parameter|m1|gb-table", string.Join("|", properties.Params.Output.Select(p => Text(properties, p.Name))));
            Assert.Contains("[Error] Invalid model value.", Host.Messages(unwired));
        }

        /// <summary>List Saved States: the model's saved states of each category.</summary>
        [Theory]
        [InlineData("mystates", "table", "Wide table")]
        [InlineData("all", "table", "Wide table,Public table,Shared table")]
        [InlineData("sharedwithme", "", "Shared table")]
        public void ListSavedStatesGivesTheModelsStatesOfTheCategory(string category, string filter, string names)
        {
            // States are read from the Saved State output and compared by name in output order.
            Assert.Equal(names, string.Join(",", Values<ElviDexSavedStateGoo>(SavedStates(Models(), category, filter), "Saved State").Select(s => s.Value.Name)));
        }

        /// <summary>Saved State Inputs: an output per parameter, holding the saved state's value.</summary>
        [Fact]
        public void SavedStateInputsAddsAnOutputPerParameterAndFillsItWithTheStatesValue()
        {
            // The saved state comes from CreateState's first output and feeds the input named
            // "Saved State" rather than the default "Model".
            var inputs = Wire(new ElviDexSavedStateInputsComponent(), CreateState().Params.Output[0], "Saved State");

            // There is one output per model parameter, in the same order as the Computation
            // component's parameter inputs.
            Assert.Equal("Width,Legs,Shelves,Label,Finish,Colour,Lamp,Top", string.Join(",", inputs.Params.Output.Select(p => p.Name)));
            Assert.Equal("2", Text(inputs, "Width"));
            Assert.Equal("Desk", Text(inputs, "Label"));
            // Top holds the mesh that CreateState set.
            Assert.IsType<GH_Mesh>(Assert.Single(Values<IGH_Goo>(inputs, "Top")));
        }

        /// <summary>Saved State Outputs: an output per chunk, holding the computed data.</summary>
        [Fact]
        public void SavedStateOutputsAddsAnOutputPerChunkAndFillsItWithTheComputedData()
        {
            var outputs = Wire(new ElviDexSavedStateOutputsComponent(), CreateState().Params.Output[0], "Saved State");

            // The chunk output "Top mesh" comes before the parameter outputs, unlike the order
            // used by Saved State Inputs.
            Assert.Equal("Top mesh,Width,Legs,Shelves,Label,Finish,Colour,Lamp", string.Join(",", outputs.Params.Output.Select(p => p.Name)));
            Assert.Equal("2", Text(outputs, "Width"));
            Assert.Equal("oak", Text(outputs, "Finish"));
            Assert.IsType<GH_Mesh>(Assert.Single(Values<IGH_Goo>(outputs, "Top mesh")));
        }

        /// <summary>Computation: the model's inputs and outputs, computed when the button is pressed.</summary>
        [Fact]
        public void ComputationAddsTheModelsInputsAndOutputsAndComputesWhenPressed()
        {
            var computation = Wire(new ElviDexComputationComponent(), Models().Params.Output[0]);

            Assert.Equal("Model,Active,Width,Legs,Shelves,Label,Finish,Colour,Lamp,Top", string.Join(",", computation.Params.Input.Select(p => p.Name)));
            Assert.Equal("Top mesh,Width,Legs,Shelves,Label,Finish,Colour,Lamp", string.Join(",", computation.Params.Output.Select(p => p.Name)));
            // The component connects a source named "Compute" to its Active input, and host.Press
            // presses it below.
            Assert.Equal("Compute", Host.Input(computation, "Active").Sources[0].Name);
            // 8 objects are grouped as the default state, the same as the number of parameter
            // inputs from Width to Top.
            Assert.Equal(8, host.Document.Objects.OfType<GH_Group>().Single(g => g.NickName == "default state").ObjectIDs.Count);
            // The output is empty before the button is pressed, so wiring alone does not compute.
            Assert.Equal("", Text(computation, "Width"));

            Set(computation, "Width", 2.5);
            host.Press(computation);
            Assert.Equal("2.5", Text(computation, "Width"));
            Assert.Equal("Desk", Text(computation, "Label"));

            Set(computation, "Width", 9.0);
            host.Press(computation);
            // 9 lies outside Width's range of 0.5 to 5, so the press gives a warning that names
            // the parameter's id and type instead of a value.
            Assert.Contains(Host.Messages(computation), m => m.StartsWith("[Warning]") && m.Contains("Width (Id: width, Type: Float): Value must be between 0.5 and 5."));
        }

        /// <summary>Create Saved State: a saved state with the input values.</summary>
        [Fact]
        public void CreateSavedStateCreatesTheStateWithTheInputValues()
        {
            // The bookmarked model is used here, with its Height input.
            var create = Create(NewName(), Models("bookmarked"));
            Set(create, "Height", 3);
            host.Press(create);

            var created = Assert.Single(Values<ElviDexSavedStateGoo>(create, "Saved State")).Value;
            // Parameter values are held as text, so the number 3 is stored as "3".
            Assert.Equal("3", created.Parameters["height"]);
            Assert.Equal("private", created.Visibility);
            // Listing the caller's own states, filtered by the new name, finds the state that was
            // just created.
            Assert.Equal(created.Id, Assert.Single(Values<ElviDexSavedStateGoo>(SavedStates(Models("bookmarked"), "mystates", created.Name), "Saved State")).Value.Id);
        }

        /// <summary>List Models' model menu: opens the model in the platform.</summary>
        [Fact]
        public void ModelMenuOpensTheModelInThePlatform()
        {
            var models = Models();
            List<string> clicked = null;

            // Opens waits for the script that stands in for the browser at this URL, while the
            // menu is clicked.
            Assert.True(Opens(server.Url + "/app/m/table", () => clicked = host.ClickMenuItems(models.Params.Output[0])));
            // Each clicked item comes back as its menu path, "menu > item".
            Assert.Equal(new[] { "Open in ElviDex platform > Table" }, clicked);
        }

        /// <summary>List Saved States' menu: loads the saved state's inputs and outputs, and opens it in the platform.</summary>
        [Fact]
        public void SavedStateMenuLoadsTheStatesInputsAndOutputsAndOpensIt()
        {
            var states = SavedStates(Models(), "mystates", "Wide");
            List<string> clicked = null;

            // The model URL gains the saved state's id as a query parameter.
            Assert.True(Opens(server.Url + "/app/m/table?saved-state=s1", () => clicked = host.ClickMenuItems(states.Params.Output[0])));
            Assert.Equal(new[] { "Load Saved State inputs > Wide table", "Load Saved State outputs > Wide table", "Open in ElviDex platform > Wide table" }, clicked);
            // Loading inputs and loading outputs each add a group named after the state, and in
            // both groups Width holds the state's value 3.
            foreach (var group in new[] { "Wide table inputs", "Wide table outputs" })
                Assert.Equal("3", string.Join(",", host.Document.Objects.OfType<GH_Group>().Single(g => g.NickName == group)
                    .Objects().OfType<IGH_Param>().Single(p => p.Name == "Width").VolatileData.AllData(true)));
        }

        /// <summary>Bake: Computation, Saved State Inputs and Saved State Outputs bake their outputs' geometry.</summary>
        [Fact]
        public void BakeAddsTheOutputsGeometryToTheDocument()
        {
            var state = CreateState().Params.Output[0];
            var computation = Wire(new ElviDexComputationComponent(), Models().Params.Output[0]);
            // The mesh on Top gives Computation one mesh to bake, as the saved state does for the
            // other two components.
            Set(computation, "Top", Host.Quad());
            host.Press(computation);

            foreach (var component in new GH_Component[] { computation, Wire(new ElviDexSavedStateInputsComponent(), state, "Saved State"), Wire(new ElviDexSavedStateOutputsComponent(), state, "Saved State") })
            {
                // A new document for each component, so the checks below see only that component's
                // bake.
                var doc = new RhinoDoc();
                var ids = new List<Guid>();
                component.BakeGeometry(doc, ids);
                // Only the Top and Top mesh outputs hold geometry; the others hold numbers and
                // text, so a single mesh object is baked.
                Assert.IsType<Mesh>(Assert.Single(doc.Objects).Geometry);
                // BakeGeometry adds the id of each baked object to ids.
                Assert.Equal(doc.Objects.Single().Id, Assert.Single(ids));
            }
        }

        #endregion

        #region Rules

        /// <summary>
        /// A limit of 0 gives an error and no models, while 250 is clamped to 100 with a warning
        /// and still lists the table.
        /// </summary>
        [Theory]
        [InlineData(0, "[Error] Please input valid limit which must be greater then 0.", "")]
        [InlineData(250, "[Warning] Maximum limit value is set to 100. Trying to fetch 100 results.", "table")]
        public void ListModelsRejectsALimitUnder1AndClampsOneOver100(int limit, string message, string slugs)
        {
            var models = Models("mymodels", "", limit);

            Assert.Contains(message, Host.Messages(models));
            Assert.Equal(slugs, Slugs(models));
        }

        /// <summary>
        /// A saved state of a model that has no parameters and no outputs yet: the component adds no output, and its
        /// solution ends.
        /// </summary>
        [Theory]
        [InlineData(typeof(ElviDexSavedStateInputsComponent))]
        [InlineData(typeof(ElviDexSavedStateOutputsComponent))]
        public async Task SavedStateComponentsOfAModelWithoutParametersOrOutputsSolveOnce(Type type)
        {
            // Only the model id is set on the saved state, and it points at m6, the model with no
            // parameters and no outputs.
            var state = new Param_GenericObject();
            state.SetPersistentData(new ElviDexSavedState { PlatformBackendModelId = "m6" }.CreateGoo());
            host.Document.AddObject(state, false);
            var component = (GH_Component)Activator.CreateInstance(type);

            // Wire runs on another task so that a solution that never ends is caught by the
            // 30-second wait instead of blocking the test.
            var solved = Task.Run(() => Wire(component, state, "Saved State"));
            // WhenAny gives back whichever task ended first; if it is the delay, the assert fails.
            Assert.Same(solved, await Task.WhenAny(solved, Task.Delay(TimeSpan.FromSeconds(30))));
            Assert.Empty(component.Params.Output);
        }

        [Fact]
        public void CreateSavedStateWantsANameOfAtLeast5Characters()
        {
            // "Desk" has 4 characters, one fewer than the minimum.
            var create = Create("Desk", Models());

            Assert.Contains("[Error] Please provide a name with at least 5 characters.", Host.Messages(create));
        }

        [Theory]
        [InlineData("mymodels", "organization", true)]
        [InlineData("mymodels", "private", false)]
        [InlineData("organization", "public", true)]
        [InlineData("organization", "organization", false)]
        public void CreateSavedStateWarnsOfAVisibilityWiderThanTheModels(string category, string visibility, bool warns)
        {
            // The warning comes only when the state's visibility is wider than the model's:
            // private over organization, or organization over public.
            var create = Create(NewName(), Models(category), visibility);

            Assert.Equal(warns, Host.Messages(create).Contains("[Warning] The visibility of the saved state will be limited by the visibility of the ElviDex model."));
        }

        [Fact]
        public async Task DefaultAndResetNamesSaveTheModelsDefaultValues()
        {
            // "__default__" here and "__RESET__" below are names that make the component save the
            // model's default values instead of a named state.
            var create = Create("__default__", Models());
            Set(create, "Width", 2.0);
            Set(create, "Top", Host.Quad());
            host.Press(create);

            Assert.Equal("New default parameter values of the model", Assert.Single(Values<ElviDexSavedStateGoo>(create, "Saved State")).Value.Description);
            // Default reads the value in a new session, so it shows what the server stores rather
            // than a value the components hold.
            Assert.Equal("2", await Default("width"));
            Assert.NotEqual("", await Default("top"));

            ((Param_String)Host.Input(create, "Name")).SetPersistentData("__RESET__");
            Set(create, "Width", 1.5);
            // Set with no values clears Top's source, so the reset saves an empty default for top.
            Set(create, "Top");
            host.Press(create);

            Assert.Equal("1.5", await Default("width"));
            Assert.Equal("", await Default("top"));
        }

        [Fact]
        public void ComponentsWarnWhenTheirModelChanges()
        {
            var models = Models();
            var computation = Wire(new ElviDexComputationComponent(), models.Params.Output[0]);
            var create = Create(NewName(), models);

            // Switching Category to public changes the model that the List Models component
            // outputs, while the components fed by it have m1 set already and warn.
            host.Select(models, "Category", "public");

            Assert.Contains(Host.Messages(computation), m => m.StartsWith("[Warning] Model id m1 has already been set"));
            Assert.Contains(Host.Messages(create), m => m.StartsWith("[Warning] Model with id m1 has already been set"));
        }

        [Fact]
        public void InputAndOutputMappingsAreKeptThroughWriteAndRead()
        {
            var models = Models();
            var state = SavedStates(models, "mystates", "Wide").Params.Output[0];
            // Copy writes each wired component and reads it into a new instance outside the
            // document, and Wire places it again below.
            var computation = Copy(Wire(new ElviDexComputationComponent(), models.Params.Output[0]));
            var inputs = Copy(Wire(new ElviDexSavedStateInputsComponent(), state, "Saved State"));

            Wire(computation, models.Params.Output[0]);
            Wire(inputs, state, "Saved State");

            // The copy gets back the model's parameter inputs without a new model being read, and
            // Label keeps "Desk".
            Assert.Equal("Model,Active,Width,Legs,Shelves,Label,Finish,Colour,Lamp,Top", string.Join(",", computation.Params.Input.Select(p => p.Name)));
            Assert.Equal("Desk", Text(computation, "Label"));
            Assert.Equal("3", Text(inputs, "Width"));
        }

        #endregion

        /// <summary>
        /// A limit of 10 is the default, below the 100 at which the component clamps.
        /// </summary>
        private ElviDexListModelsComponent Models(string category = "mymodels", string filter = "", int limit = 10)
        {
            var models = host.Place(new ElviDexListModelsComponent(), 0, 0);
            ((Param_String)Host.Input(models, "Filter")).SetPersistentData(filter);
            ((Param_Integer)Host.Input(models, "Limit")).SetPersistentData(limit);
            // Category is selected after Filter and Limit are set.
            host.Select(models, "Category", category);
            return models;
        }

        private ElviDexListSavedStatesComponent SavedStates(GH_Component models, string category, string filter)
        {
            // Components are placed apart on the canvas at fixed positions.
            var states = host.Place(new ElviDexListSavedStatesComponent(), 300, 200);
            Host.Input(states, "Model").AddSource(models.Params.Output[0]);
            ((Param_String)Host.Input(states, "Filter")).SetPersistentData(filter);
            host.Select(states, "Category", category);
            return states;
        }

        private ElviDexCreateSavedStateComponent Create(string name, GH_Component models, string visibility = "private")
        {
            var create = host.Place(new ElviDexCreateSavedStateComponent(), 300, 400);
            ((Param_String)Host.Input(create, "Name")).SetPersistentData(name);
            Host.Input(create, "Model").AddSource(models.Params.Output[0]);
            host.Select(create, "Visibility", visibility);
            return create;
        }

        /// <summary>
        /// A new saved state of the table with Width 2 and a mesh on Top; of the organization, so that the table's lists
        /// of private and public states stay as seeded.
        /// </summary>
        private ElviDexCreateSavedStateComponent CreateState()
        {
            var create = Create(NewName(), Models(), "organization");
            Set(create, "Width", 2.0);
            Set(create, "Top", Host.Quad());
            host.Press(create);
            return create;
        }

        /// <summary>
        /// The component is wired to source's output, and input defaults to "Model".
        /// </summary>
        private T Wire<T>(T component, IGH_Param source, string input = "Model") where T : GH_Component
        {
            // OnPingDocument gives null for a component that is not in a document, such as a new
            // one or one made by Copy, so only those are placed.
            if (component.OnPingDocument() == null)
                host.Place(component, 300, 0);
            if (source != null)
                Host.Input(component, input).AddSource(source);
            // The whole document is solved, so the components upstream of this one run as well.
            host.Solve();
            return component;
        }

        /// <summary>
        /// Sets the value of the parameter that feeds the input, as a user does.
        /// </summary>
        private static void Set(GH_Component component, string input, params object[] values)
        {
            // The source's parameter type differs from input to input (number, text, mesh), so it
            // is used as dynamic.
            dynamic source = Host.Input(component, input).Sources[0];
            // The whole array becomes the persistent data, so a call with no values empties the
            // parameter.
            source.SetPersistentData(values);
            // Expiring with true recomputes from this source.
            source.ExpireSolution(true);
        }

        private static T Copy<T>(T component) where T : GH_Component, new()
        {
            // The chunk is held in memory only; Write and Read pass the component's state through
            // it.
            var chunk = new GH_Chunk("component");
            component.Write(chunk);
            var copy = new T();
            copy.Read(chunk);
            return copy;
        }

        /// <summary>
        /// AllData(true) leaves out null items, so an empty output gives no values.
        /// </summary>
        private static IEnumerable<T> Values<T>(GH_Component component, string output) => Host.Output(component, output).VolatileData.AllData(true).Cast<T>();

        /// <summary>
        /// An output without values gives "".
        /// </summary>
        private static string Text(GH_Component component, string output) => string.Join(",", Values<IGH_Goo>(component, output));

        private static string Slugs(GH_Component models) => string.Join(",", Values<ElviDexModelGoo>(models, "Model").Select(m => m.Value.Slug));

        /// <summary>
        /// "State " followed by 8 hex characters makes 14 characters, above the minimum of 5.
        /// </summary>
        private static string NewName() => "State " + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The parameter's default value in a new session of the table
        /// </summary>
        private async Task<string> Default(string id)
        {
            // A new SDK that logs in again, so the default is read apart from the sessions the
            // components use.
            var sdk = server.CreateSdk();
            await sdk.Login(false);
            // The SDK is passed to the cache by the argument name "sdk".
            var cache = server.Container.Resolve<IGeometryBackendContextCache>(new[] { new KeyValuePair<string, object>("sdk", sdk) });
            return (await cache.GetContextAsync("m1", false)).ModelData.Parameters[id].Defval;
        }

        /// <summary>
        /// Whether the action opens the URL. Under Mono, Process.Start(url) runs the program that PATH holds under the URL's
        /// name (its fallback to xdg-open never runs), so a script there stands in for the browser.
        /// </summary>
        private static bool Opens(string url, Action action)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // The URL's slashes become nested folders under folder, so the script's directory has
            // to be created before the script is written.
            var browser = folder + "/" + url;
            var opened = Path.Combine(folder, "opened");
            Directory.CreateDirectory(Path.GetDirectoryName(browser));
            File.WriteAllText(browser, $"#!/bin/sh\ntouch '{opened}'\n");
            // chmod is awaited so that the script is executable before the action runs.
            Process.Start("chmod", $"+x \"{browser}\"").WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            // folder is placed first on PATH so that the script is found before any other program.
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
            try
            {
                action();
                // Polls up to 50 times at 100 ms, about 5 seconds, because the launched program
                // runs apart from this process.
                for (var i = 0; i < 50 && !File.Exists(opened); i++)
                    Thread.Sleep(100);
                return File.Exists(opened);
            }
            finally
            {
                // PATH is restored and the folder deleted even when the action throws.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }
    }
}
