using Rhino;

using System;
using System.Threading.Tasks;

namespace ElviDex.Public.Rhino.Ui
{
    /// <summary>
    /// Static helpers for marshalling work onto the Rhino UI thread.
    /// </summary>
    public class RhinoAppUtils
    {
        /// <summary>
        /// Invokes the given <paramref name="func"/> on the Rhino UI thread.
        /// If the current thread is the UI thread, the function is invoked immediately.
        /// If the current thread is not the UI thread, the function is invoked on the UI thread.
        /// </summary>
        /// <remarks>
        /// Any exceptions that occur during invocation on the UI thread will be rethrown on the current thread.
        /// </remarks>
        public static TResult InvokeOnRhinoUiThread<TResult>(Func<TResult> func)
        {
            // Calling on the UI thread runs func inline; going through InvokeOnUiThread and then
            // waiting here would deadlock that thread.
            if (!RhinoApp.InvokeRequired)
            {
                return func();
            }

            // The completion source carries either the result or the exception from the UI thread
            // back to the blocked caller.
            var taskCompletionSource = new TaskCompletionSource<TResult>();

            RhinoApp.InvokeOnUiThread(new Action(() =>
            {
                try
                {
                    taskCompletionSource.SetResult(func());
                }
                catch (Exception ex)
                {
                    // Capturing the exception is required, otherwise the waiting thread would
                    // never be released.
                    taskCompletionSource.SetException(ex);
                }
            }));

            // Wait for the task to complete
            taskCompletionSource.Task.Wait();
            // Task.Wait already throws an AggregateException on a faulted task, so the caller
            // receives that wrapper rather than the original exception.
            if (taskCompletionSource.Task.Exception != null)
                throw taskCompletionSource.Task.Exception;
            return taskCompletionSource.Task.Result;
        }
    }
}
