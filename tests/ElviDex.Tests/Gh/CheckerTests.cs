/*
 * Checks the list of disallowed native Grasshopper components. It checks the first entry and the
 * legacy Python script entry. It also checks the seven entries omitted from the id list, all of
 * them named with Script, and that each id appears once.
 */
using System;
using System.Linq;
using ElviDex.Public.Grasshopper.Checker;
using ElviDex.Public.Grasshopper.Components;
using Xunit;

namespace ElviDex.Tests.Gh
{
    public class CheckerTests
    {
        [Fact]
        public void DisallowedNativeComponentsListIdsNamesPluginsAndOmitFlags()
        {
            var checker = GhContainer.Create().Resolve<IGhxDisallowedNativeComponents>();
            var list = checker.DisallowedNativeComponents.ToList();

            var timer = list.First();
            Assert.Equal((new Guid("5a2b0735-ba98-4b7d-a7d3-c1dfc04475ad"), "Timer", Guid.Empty, false), (timer.ComponentId, timer.Name, timer.PluginId, timer.OmitFromIdList));
            var python = Assert.Single(list, c => c.Name == "Python Script");
            Assert.Equal((GhMcNeelStaticComponentIds.GRASSHOPPER_LEGACY_PYTHON_SCRIPT_COMPONENT_ID, GhMcNeelStaticComponentIds.PYTHONINTERPRETER_LEGACY_PLUGIN_ID, true),
                (python.ComponentId, python.PluginId, python.OmitFromIdList));
            Assert.Equal(7, list.Count(c => c.OmitFromIdList));
            Assert.All(list.Where(c => c.OmitFromIdList), c => Assert.Contains("Script", c.Name));
            Assert.Equal(list.Count, list.Select(c => c.ComponentId).Distinct().Count());
            // Each enumeration creates new entry objects, so the entries of one list are not the
            // objects of the next.
            Assert.NotSame(timer, checker.DisallowedNativeComponents.First());
        }
    }
}
