using System;
using System.Threading.Tasks;

namespace ElviDex.Common.Threading
{
    /// <summary>
    /// Runs asynchronous code from synchronous code
    /// </summary>
    public interface IAsyncHelper
    {
        /// <summary>
        /// Runs the task and waits for it; its exception is rethrown as it is
        /// </summary>
        void RunSync(Func<Task> func);
    }
}
