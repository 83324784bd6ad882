// Stand-in for the Rhino host (RhinoCommon): commands, registered by their English name when constructed and run by RhinoApp.RunScript.
using System;
using System.Collections.Concurrent;

namespace Rhino.Commands
{
    public enum Result { Success = 0, Failure = 3 }
    public enum RunMode { Interactive = 0, Scripted = 1 }

    [Flags]
    public enum Style { None = 0, Hidden = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public class CommandStyleAttribute : Attribute
    {
        public CommandStyleAttribute(Style styles)
        {
            Styles = styles;
        }

        public Style Styles { get; }
    }

    public class CommandEventArgs : EventArgs
    {
        internal CommandEventArgs(string commandEnglishName, RhinoDoc document)
        {
            CommandEnglishName = commandEnglishName;
            Document = document;
        }

        public string CommandEnglishName { get; }
        public RhinoDoc Document { get; }
    }

    public abstract class Command
    {
        private static readonly ConcurrentDictionary<string, Command> Commands = new ConcurrentDictionary<string, Command>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Registers the command by its English name; a later command of the same name replaces it.</summary>
        protected Command()
        {
            Commands[EnglishName] = this;
        }

        public abstract string EnglishName { get; }

        protected abstract Result RunCommand(RhinoDoc doc, RunMode mode);

        /// <summary>Raised after a command has run.</summary>
        public static event EventHandler<CommandEventArgs> EndCommand;

        /// <summary>Runs the command of that name on the document; false if there is none or it does not succeed.</summary>
        internal static bool Run(string name, RhinoDoc doc, RunMode mode)
        {
            if (!Commands.TryGetValue(name, out var command))
            {
                RhinoApp.WriteLine($"Unknown command: {name}");
                return false;
            }
            var result = command.RunCommand(doc, mode);
            EndCommand?.Invoke(command, new CommandEventArgs(command.EnglishName, doc));
            return result == Result.Success;
        }
    }
}
