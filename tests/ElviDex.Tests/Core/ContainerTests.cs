/*
 * Builds a container from an assembly name list that includes an unknown name, and checks what it
 * registers. The container resolves to itself, the attribute converter is shared between resolves,
 * and the material factory is new on each resolve with exactly one registration. Constructor
 * arguments can also be given by name.
 */
using System.Collections.Generic;
using ElviDex.Common.Attributes;
using ElviDex.Common.Container;
using ElviDex.Common.Rhino.Attributes;
using ElviDex.Public.Factory;
using ElviDex.Public.Rhino.Material;
using Xunit;

namespace ElviDex.Tests.Core
{
    public class ContainerTests
    {
        [Fact]
        public void ConventionsLifestylesArgumentsAndPropertyInjection()
        {
            var container = Initializer.InitializeContainer(typeof(IIocContainer).Assembly, new List<string> { "NoSuchAssembly", "ElviDex" }, null, null, true);

            Assert.Same(container, container.Resolve<IIocContainer>());
            Assert.Same(container.Resolve<IRhObjectAttributeConverter>(), container.Resolve<IRhObjectAttributeConverter>());
            Assert.NotSame(container.Resolve<IRhMaterialFactory>(), container.Resolve<IRhMaterialFactory>());
            Assert.IsType<RhMaterialFactory>(Assert.Single(container.ResolveAll<IRhMaterialFactory>()));
            Assert.NotNull(container.Resolve<IRhMaterialFactory>().CreateRhinoDisplayMaterial(new TestMaterial(), false));
            // The dictionary is passed under the name "attributes", and the resolved set must
            // expose its key k with the value 1.
            var attributes = container.Resolve<ISdObjectAttributes>(new[] { new KeyValuePair<string, object>("attributes", new Dictionary<string, object> { { "k", 1 } }) });
            Assert.True(attributes.TryGetValue("k", out int value) && value == 1);
        }
    }
}
