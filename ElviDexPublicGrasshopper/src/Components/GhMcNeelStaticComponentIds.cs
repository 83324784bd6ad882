/*
 * Fixed ids of script components and of one plug-in, kept as static readonly GUIDs. Each string is
 * parsed when the class is first used, and a malformed one would throw a
 * TypeInitializationException on that first access. The obsolete-named fields sit next to the
 * current ids, so all of them are available for comparison.
 */
using System;

namespace ElviDex.Public.Grasshopper.Components
{
    /// <summary>
    /// Ids of the host's script components and of the plug-in that runs the Python script component
    /// </summary>
    public static class GhMcNeelStaticComponentIds
    {
        public static readonly Guid GRASSHOPPER_LEGACY_CSHARP_SCRIPT_COMPONENT_ID = new Guid("854cde73-3443-4ae9-a200-7fcb56d9751a");
        public static readonly Guid GRASSHOPPER_LEGACY_CSHARP_SCRIPT_COMPONENT_ID_OBSOLETE = new Guid("7afdf502-c3d0-468d-859e-b7770147410d");
        public static readonly Guid GRASSHOPPER_LEGACY_CSHARP_SCRIPT_COMPONENT_ID_OBSOLETE2 = new Guid("b48f2b18-c05e-40b0-878b-af3e5d14dc13");
        public static readonly Guid GRASSHOPPER_LEGACY_VB_SCRIPT_COMPONENT_ID = new Guid("fc1693a7-80f8-46f5-a93e-c6e084ddfad6");
        public static readonly Guid GRASSHOPPER_LEGACY_VB_SCRIPT_COMPONENT_ID_OBSOLETE = new Guid("bb9b65ff-ff44-4a97-ada4-414a54edd5c6");
        public static readonly Guid GRASSHOPPER_LEGACY_VB_SCRIPT_COMPONENT_ID_OBSOLETE2 = new Guid("6f7d9aef-1e1b-44b0-8651-1e940f3089c3");
        public static readonly Guid GRASSHOPPER_LEGACY_PYTHON_SCRIPT_COMPONENT_ID = new Guid("60b1123c-0bda-4f83-a40f-9583fd7389e5");
        public static readonly Guid PYTHONINTERPRETER_LEGACY_PLUGIN_ID = new Guid("935b665c-fee7-44a4-bc76-a0807c3517e5");
    }
}
