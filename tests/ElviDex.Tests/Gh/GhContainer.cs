using System.Collections.Generic;
using System.Reflection;
using ElviDex.Common.Container;

namespace ElviDex.Tests.Gh
{
    /// <summary>The container as the Grasshopper plug-in builds it, over the ElviDex and public Grasshopper assemblies.</summary>
    internal static class GhContainer
    {
        public static IIocContainer Create() =>
            Initializer.InitializeContainer(Assembly.GetExecutingAssembly(), new List<string> { "ElviDex", "ElviDexPublicGrasshopper" }, null, null, true);
    }
}
