using System.Collections.Generic;
using Castle.MicroKernel;
using Castle.Windsor;

namespace ElviDex.Common.Container
{
    /// <summary>
    /// <see cref="IIocContainer"/> over a Castle Windsor container; internal, so that the conventions do not register it
    /// </summary>
    internal class WindsorIocContainer : IIocContainer
    {
        private readonly IWindsorContainer container;

        public WindsorIocContainer(IWindsorContainer container)
        {
            this.container = container;
        }

        public T Resolve<T>()
        {
            return container.Resolve<T>();
        }

        public object GetService(System.Type serviceType)
        {
            return container.Resolve(serviceType);
        }

        public T Resolve<T>(IEnumerable<KeyValuePair<string, object>> arguments)
        {
            return container.Resolve<T>(new Arguments().AddNamed(arguments));
        }

        public T[] ResolveAll<T>()
        {
            return container.ResolveAll<T>();
        }

        public void DisposeAndRelease(object instance)
        {
            container.Release(instance);
        }

        public void DisposeAndReleaseAll<T>(IEnumerable<T> instances)
        {
            foreach (var instance in instances)
                DisposeAndRelease(instance);
        }
    }
}
