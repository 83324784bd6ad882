using System;
using System.Linq;
using System.Reflection;
using Rhino;
using Rhino.Commands;
using Rhino.FileIO;
using Rhino.PlugIns;

namespace RhinoHost
{
    /// <summary>
    /// The Rhino host's part for the ElviDex Rhino plug-in: loads it and its commands, runs "ElviDex" on a new document
    /// holding the objects of the optional 3dm file (selected), then serves Stargate commands until Ctrl+C or end of input.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var doc = RhinoDoc.ActiveDoc = new RhinoDoc();
            foreach (var obj in args.Length > 0 ? File3dm.Read(args[0]).Objects : Enumerable.Empty<File3dmObject>())
                doc.Objects.Select(doc.Objects.Add(obj.Geometry, obj.Attributes));

            // As Rhino loads a plug-in: the plug-in first, then its commands.
            var types = Assembly.Load("SdRhinoStargateClient").GetExportedTypes().Where(t => !t.IsAbstract).ToList();
            foreach (var type in types.Where(typeof(PlugIn).IsAssignableFrom).Concat(types.Where(typeof(Command).IsAssignableFrom)))
                Activator.CreateInstance(type);

            Command.EndCommand += (sender, e) =>
            {
                if (e.CommandEnglishName != "ElviDexBake")
                    return;
                RhinoApp.WriteLine($"The document holds {e.Document.Objects.Count} objects:");
                foreach (var obj in e.Document.Objects)
                    RhinoApp.WriteLine($"  {obj.Geometry.GetType().Name} \"{obj.Attributes.Name}\" on layer {e.Document.Layers[obj.Attributes.LayerIndex].FullPath}, "
                        + $"colour {obj.Attributes.ObjectColor.Name}, user text {string.Join(", ", obj.Attributes.GetUserStrings().AllKeys.Select(k => k + "=" + obj.Attributes.GetUserString(k)))}");
            };

            RhinoApp.RunScript("ElviDex", true);

            // Ctrl+C ends the process.
            while (Console.ReadLine() != null)
            {
            }
        }
    }
}
