using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.Windsor;

namespace ElviDex.Common.Container
{
    /// <summary>
    /// Builds the <see cref="IIocContainer"/> of a plug-in by convention
    /// </summary>
    public static class Initializer
    {
        /// <summary>
        /// Builds one container from the calling assembly and the named assemblies, in that order.
        /// Every public concrete class is registered for its interfaces (those outside System), a class whose name
        /// ends in "Singleton" as a singleton and any other as transient; public settable properties are injected,
        /// collections resolve, and interfaces whose name ends in "TypedFactory" become typed factories.
        /// The container itself resolves as <see cref="IIocContainer"/>.
        /// </summary>
        /// <param name="callingAssembly">The plug-in's assembly</param>
        /// <param name="assemblyNames">Names of the assemblies to register, dependencies first</param>
        /// <param name="install">Optional registrations made before the conventions (they win over them)</param>
        /// <param name="nativeLibName">A native library that the assemblies load; when it lies beside the calling assembly, that folder is added to the PATH so that it is found</param>
        /// <param name="skipMissingAssemblies">Skip the names that cannot be loaded instead of throwing</param>
        public static IIocContainer InitializeContainer(Assembly callingAssembly, List<string> assemblyNames, Action<IWindsorContainer> install, string nativeLibName, bool skipMissingAssemblies)
        {
            var folder = Path.GetDirectoryName(callingAssembly.Location);
            if (!string.IsNullOrEmpty(nativeLibName) && Directory.Exists(folder) && Directory.GetFiles(folder, nativeLibName + ".*").Any())
                Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));

            var assemblies = new List<Assembly> { callingAssembly };
            foreach (var name in assemblyNames ?? new List<string>())
            {
                try
                {
                    assemblies.Add(Assembly.Load(name));
                }
                catch (IOException) when (skipMissingAssemblies)
                {
                }
            }

            var windsor = new WindsorContainer();
            windsor.Kernel.Resolver.AddSubResolver(new CollectionResolver(windsor.Kernel, true));
            windsor.AddFacility<TypedFactoryFacility>();
            var container = new WindsorIocContainer(windsor);
            windsor.Register(Component.For<IIocContainer>().Instance(container));
            install?.Invoke(windsor);

            foreach (var assembly in assemblies.Distinct())
            {
                windsor.Register(
                    Classes.FromAssembly(assembly).Where(t => t.Name.EndsWith("Singleton")).WithServiceSelect(OwnInterfaces).LifestyleSingleton(),
                    Classes.FromAssembly(assembly).Where(t => !t.Name.EndsWith("Singleton")).WithServiceSelect(OwnInterfaces).LifestyleTransient());
                foreach (var factory in assembly.GetExportedTypes().Where(t => t.IsInterface && t.Name.EndsWith("TypedFactory")))
                    windsor.Register(Component.For(factory).AsFactory());
            }
            return container;
        }

        private static IEnumerable<Type> OwnInterfaces(Type type, Type[] baseTypes)
        {
            return type.GetInterfaces().Where(i => i.Namespace == null || !i.Namespace.StartsWith("System"));
        }
    }
}
