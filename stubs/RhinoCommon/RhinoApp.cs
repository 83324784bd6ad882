// Stand-in for the Rhino host (RhinoCommon): the application, its command line (standard output, scripts running commands) and its one UI thread.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Rhino
{
    public static class RhinoApp
    {
        private static readonly BlockingCollection<Action> UiQueue = new BlockingCollection<Action>();
        private static readonly Thread UiThread = StartUiThread();

        private static Thread StartUiThread()
        {
            var thread = new Thread(() =>
            {
                foreach (var action in UiQueue.GetConsumingEnumerable())
                {
                    try { action(); }
                    catch (Exception ex) { WriteLine("Exception on the UI thread: " + ex); }
                }
            }) { IsBackground = true, Name = "Rhino UI" };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        /// <summary>True when the caller is not on the UI thread.</summary>
        public static bool InvokeRequired => Thread.CurrentThread != UiThread;

        public static void WriteLine(string message)
        {
            Console.WriteLine(message);
        }

        /// <summary>Waits until the UI thread has run the queued methods, also those they queue.</summary>
        public static void Wait()
        {
            if (!InvokeRequired)
                return;
            var empty = false;
            while (!empty)
            {
                using (var done = new ManualResetEventSlim())
                {
                    UiQueue.Add(() => { empty = UiQueue.Count == 0; done.Set(); });
                    done.Wait();
                }
            }
        }

        /// <summary>Queues the method to run on the UI thread and returns at once.</summary>
        public static void InvokeOnUiThread(Delegate method, params object[] args)
        {
            UiQueue.Add(() => method.DynamicInvoke(args));
        }

        /// <summary>Runs the command that the script names on the active document, in the caller's thread; echo prints the script.</summary>
        public static bool RunScript(string script, bool echo)
        {
            if (echo)
                WriteLine(script);
            return Commands.Command.Run(script.Trim(), RhinoDoc.ActiveDoc, Commands.RunMode.Scripted);
        }
    }
}
