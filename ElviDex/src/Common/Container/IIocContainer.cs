using System.Collections.Generic;

namespace ElviDex.Common.Container
{
    /// <summary>
    /// The inversion of control container of a plug-in, see <see cref="Initializer"/>;
    /// as a <see cref="System.IServiceProvider"/> it resolves a service by its type
    /// </summary>
    public interface IIocContainer : System.IServiceProvider
    {
        T Resolve<T>();
        /// <summary>
        /// Resolves with the given constructor arguments, by parameter name
        /// </summary>
        T Resolve<T>(IEnumerable<KeyValuePair<string, object>> arguments);
        /// <summary>
        /// All components of the service
        /// </summary>
        T[] ResolveAll<T>();
        /// <summary>
        /// Releases a resolved instance; the container disposes it unless it is a singleton
        /// </summary>
        void DisposeAndRelease(object instance);
        /// <summary>
        /// <see cref="DisposeAndRelease"/> for each instance
        /// </summary>
        void DisposeAndReleaseAll<T>(IEnumerable<T> instances);
    }
}
