using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Rhino;
using Rhino.Geometry;

namespace GrasshopperHost
{
    /// <summary>
    /// What a user does on the canvas of a new document: placing components, picking values, pressing buttons,
    /// clicking the items of a parameter's menu; and the solutions that follow.
    /// </summary>
    public class Host
    {
        public Host()
        {
            Instances.ActiveCanvas = new GH_Canvas { Document = Document };
        }

        public GH_Document Document { get; } = new GH_Document();

        public T Place<T>(T component, float x, float y) where T : GH_Component
        {
            component.CreateAttributes();
            component.Attributes.Pivot = new PointF(x, y);
            Document.AddObject(component, false);
            return component;
        }

        public static IGH_Param Input(GH_Component component, string name) => component.Params.Input.First(p => p.Name == name);

        public static IGH_Param Output(GH_Component component, string name) => component.Params.Output.First(p => p.Name == name);

        /// <summary>
        /// Picks the item of the value list on the input whose value is the text.
        /// </summary>
        public void Select(GH_Component component, string input, string text)
        {
            var valueList = (GH_ValueList)Input(component, input).Sources[0];
            valueList.SelectItem(valueList.ListItems.FindIndex(i => i.Value?.ToString() == text));
            RhinoApp.Wait();
        }

        /// <summary>
        /// Runs the solutions, also those that the plug-in's tasks ask for, until none is pending.
        /// </summary>
        public void Solve()
        {
            Document.NewSolution(false);
            RhinoApp.Wait();
        }

        /// <summary>
        /// Presses and releases the button on the component's Active input.
        /// </summary>
        public void Press(GH_Component component)
        {
            var button = (GH_ButtonObject)Input(component, "Active").Sources[0];
            button.ButtonDown = true;
            RhinoApp.Wait();
            button.ButtonDown = false;
            RhinoApp.Wait();
        }

        /// <summary>
        /// Opens the parameter's context menu and clicks each item of its submenus; gives "menu > item" per click, with the error of a click that fails.
        /// </summary>
        public List<string> ClickMenuItems(IGH_Param param)
        {
            var clicked = new List<string>();
            var menu = new ContextMenuStrip();
            param.AppendAdditionalMenuItems(menu);
            foreach (var item in menu.Items.OfType<ToolStripMenuItem>())
                foreach (ToolStripItem subItem in item.DropDownItems)
                {
                    try
                    {
                        subItem.PerformClick();
                        clicked.Add($"{item.Text} > {subItem.Text}");
                    }
                    catch (Exception ex)
                    {
                        clicked.Add($"{item.Text} > {subItem.Text}: {ex.Message}");
                    }
                }
            Solve();
            return clicked;
        }

        /// <summary>
        /// A square mesh of 1 by 1, as a user draws one
        /// </summary>
        public static Mesh Quad()
        {
            var mesh = new Mesh();
            mesh.Vertices.Add(0, 0, 0);
            mesh.Vertices.Add(1, 0, 0);
            mesh.Vertices.Add(1, 1, 0);
            mesh.Vertices.Add(0, 1, 0);
            mesh.Faces.AddFace(0, 1, 2, 3);
            return mesh;
        }

        /// <summary>
        /// The data of the parameter, as "{path} item, item" per branch.
        /// </summary>
        public static string Data(IGH_Param param)
        {
            var data = param.VolatileData;
            return string.Join(" ", Enumerable.Range(0, data.PathCount).Select(data.get_Path)
                .Select(path => path + " " + string.Join(", ", data.get_Branch(path).Cast<object>().Select(item => item?.ToString() ?? "null"))));
        }

        /// <summary>
        /// The runtime messages of the object, as "[level] text".
        /// </summary>
        public static IEnumerable<string> Messages(GH_ActiveObject docObject)
            => Enum.GetValues(typeof(GH_RuntimeMessageLevel)).Cast<GH_RuntimeMessageLevel>()
                .SelectMany(level => docObject.RuntimeMessages(level).Select(message => $"[{level}] {message}"));
    }
}
