using System;
using System.Threading.Tasks;

namespace ElviDex.Common.Threading
{
    /// <inheritdoc/>
    public class AsyncHelperSingleton : IAsyncHelper
    {
        /// <summary>
        /// The task runs on the thread pool, so continuations never wait for the blocked calling thread
        /// </summary>
        public void RunSync(Func<Task> func)
        {
            Task.Run(func).GetAwaiter().GetResult();
        }
    }
}
