using System.Collections.Generic;

namespace ElviDex.SDK.PlatformBackend
{
    /// <summary>
    /// A filter of a query on <typeparamref name="T"/>: conditions joined by "and" / "or"
    /// </summary>
    public interface IFilterQueryCollection<T>
    {
        /// <summary>
        /// The conditions and, between them, the joins "and" / "or", as sent to the platform
        /// </summary>
        List<object> Terms { get; }

        /// <summary>
        /// Joins the next condition by "and".
        /// </summary>
        Queriable<T> And();

        /// <summary>
        /// Joins the next condition by "or".
        /// </summary>
        Queriable<T> Or();
    }
}
