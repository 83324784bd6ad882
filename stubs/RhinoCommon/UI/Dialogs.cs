// Stand-in for the Rhino host (RhinoCommon): message boxes; they print what they show and answer from a queue that the caller fills.
using System;
using System.Collections.Concurrent;

namespace Rhino.UI
{
    public enum ShowMessageButton { OK = 0, OKCancel = 1, AbortRetryIgnore = 2, YesNoCancel = 3, YesNo = 4, RetryCancel = 5 }
    public enum ShowMessageIcon { None = 0, Error = 16, Question = 32, Warning = 48, Information = 64 }
    public enum ShowMessageResult { None = 0, OK = 1, Cancel = 2, Abort = 3, Retry = 4, Ignore = 5, Yes = 6, No = 7 }

    public static class Dialogs
    {
        /// <summary>
        /// The answers of the next message boxes (a <see cref="ShowMessageResult"/>) and file dialogs
        /// (a file name, or null for cancel), in order. An empty queue closes the box or cancels the dialog.
        /// </summary>
        public static ConcurrentQueue<object> Answers { get; } = new ConcurrentQueue<object>();

        /// <summary>Prints what a box shows and takes its answer from <see cref="Answers"/>.</summary>
        internal static T NextAnswer<T>(string shown)
        {
            Console.WriteLine(shown);
            if (!Answers.TryDequeue(out var answer) || answer == null)
                return default(T);
            if (answer is T typed)
                return typed;
            throw new InvalidOperationException($"The queued answer {answer} does not answer: {shown}");
        }

        public static ShowMessageResult ShowMessage(string message, string title, ShowMessageButton buttons, ShowMessageIcon icon)
        {
            return NextAnswer<ShowMessageResult>($"[{icon}] {title}: {message} ({buttons})");
        }
    }
}
