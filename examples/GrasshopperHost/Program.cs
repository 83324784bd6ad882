/*
 * Drives seven ElviDex components in one Host document. The first output of List Models feeds the
 * Model input of four components, and the first output of List Saved States feeds the Saved State
 * input of two, so every later result depends on what those two lists return. Command-line options
 * become persistent data or menu selections before the first solve. A second solve always follows.
 * A third solve runs only when active is true, after Press is called on the computation and create
 * components. Printing, menu clicks, the group listing and baking all read whatever state those
 * solves left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using Rhino;
using SdGhClient.Component;
using SdGhClient.Component.TaskCapable;

namespace GrasshopperHost
{
    /// <summary>
    /// Places the Grasshopper plug-in's components on a new document, wires and solves them, prints their outputs,
    /// clicks the items of the Model and Saved State parameters' menus and bakes.
    /// Options: --category, --filter, --limit (of List Models), --name (of the saved state to create, which List Saved
    /// States looks for), --visibility, --active.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // Defaults for every option. An argument pair overrides a key or adds a new one, so an
            // unknown option is stored but never read.
            var options = new Dictionary<string, string>
            {
                ["category"] = "mymodels", ["filter"] = "", ["limit"] = "10", ["name"] = "Host example state", ["visibility"] = "private", ["active"] = "true"
            };
            // Arguments are read as name/value pairs, and a trailing name with no value is
            // dropped. For example, "--limit 5 --active" sets limit to "5" and ignores "--active".
            // TrimStart strips any number of leading dashes, so "-limit" and "--limit" both name
            // limit.
            for (int i = 0; i + 1 < args.Length; i += 2)
                options[args[i].TrimStart('-')] = args[i + 1];

            var host = new Host();
            var listModels = host.Place(new ElviDexListModelsComponent(), 0, 0);
            var modelProperties = host.Place(new ElviDexModelPropertiesComponent(), 300, 0);
            var listSavedStates = host.Place(new ElviDexListSavedStatesComponent(), 300, 200);
            var stateInputs = host.Place(new ElviDexSavedStateInputsComponent(), 600, 150);
            var stateOutputs = host.Place(new ElviDexSavedStateOutputsComponent(), 600, 250);
            var computation = host.Place(new ElviDexComputationComponent(), 600, 500);
            var createSavedState = host.Place(new ElviDexCreateSavedStateComponent(), 600, 800);
            // All four targets take the same source, and their inputs are looked up by the name
            // string "Model".
            foreach (var target in new GH_Component[] { modelProperties, listSavedStates, computation, createSavedState })
                Host.Input(target, "Model").AddSource(listModels.Params.Output[0]);
            Host.Input(stateInputs, "Saved State").AddSource(listSavedStates.Params.Output[0]);
            Host.Input(stateOutputs, "Saved State").AddSource(listSavedStates.Params.Output[0]);

            ((Param_String)Host.Input(listModels, "Filter")).SetPersistentData(options["filter"]);
            ((Param_Integer)Host.Input(listModels, "Limit")).SetPersistentData(int.Parse(options["limit"]));
            ((Param_String)Host.Input(createSavedState, "Name")).SetPersistentData(options["name"]);
            ((Param_String)Host.Input(listSavedStates, "Filter")).SetPersistentData(options["name"]);
            host.Select(listModels, "Category", options["category"]);
            host.Select(createSavedState, "Visibility", options["visibility"]);
            host.Solve();

            // a mesh on the Top input of the model's default state, where the model has one
            foreach (var component in new GH_Component[] { computation, createSavedState })
                if (component.Params.Input.FirstOrDefault(p => p.Name == "Top")?.Sources.FirstOrDefault() is Param_Mesh top)
                {
                    top.SetPersistentData(Host.Quad());
                    // Expiring the source marks it for recomputation, so the following Solve uses
                    // the quad.
                    top.ExpireSolution(true);
                }
            host.Solve();

            // bool.Parse accepts only true or false, ignoring case, and throws on any other text.
            if (bool.Parse(options["active"]))
            {
                host.Press(computation);
                host.Press(createSavedState);
                // Expiring the saved-state list makes the next Solve recompute it after the create
                // component was pressed. Without this, its output would still come from the
                // earlier solve.
                listSavedStates.ExpireSolution(true);
                host.Solve();
            }

            foreach (var component in new GH_Component[] { listModels, modelProperties, listSavedStates, stateInputs, stateOutputs, computation, createSavedState })
                Print(component);

            // The Model and Saved State menus belong to these two output parameters. A parameter
            // is not a GH_Component, so Print writes only its name and messages.
            foreach (var param in new[] { listModels.Params.Output[0], listSavedStates.Params.Output[0] })
            {
                foreach (var click in host.ClickMenuItems(param))
                    Console.WriteLine($"> clicked {param.Name}: {click}");
                Print((GH_ActiveObject)param);
            }
            // Lists whatever groups the document holds at this point, with the data of each member
            // parameter.
            foreach (var group in host.Document.Objects.OfType<GH_Group>())
            {
                Console.WriteLine($"== group \"{group.NickName}\"");
                foreach (var param in group.Objects().OfType<IGH_Param>())
                    Console.WriteLine($"  {param.Name}: {Host.Data(param)}");
            }

            // The three components bake into one fresh RhinoDoc. ids collects only what each bake
            // adds, while the final loop lists everything the document holds across all three
            // bakes.
            var rhinoDoc = new RhinoDoc();
            foreach (var component in new GH_Component[] { computation, stateInputs, stateOutputs })
            {
                var ids = new List<Guid>();
                component.BakeGeometry(rhinoDoc, ids);
                Console.WriteLine($"== baked {component.Name}: {ids.Count} object(s)");
            }
            foreach (var rhinoObject in rhinoDoc.Objects)
                Console.WriteLine($"  {rhinoObject.Id} {rhinoObject.Geometry.GetType().Name}");
        }

        /// <summary>
        /// Output data is written only for components. Any other active object gets just its name
        /// and its messages.
        /// </summary>
        private static void Print(GH_ActiveObject docObject)
        {
            Console.WriteLine($"== {docObject.Name}");
            if (docObject is GH_Component component)
                foreach (var output in component.Params.Output)
                    Console.WriteLine($"  {output.Name}: {Host.Data(output)}");
            foreach (var message in Host.Messages(docObject))
                Console.WriteLine($"  {message}");
        }
    }
}
