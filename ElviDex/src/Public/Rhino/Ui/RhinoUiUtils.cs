/*
 * Static wrappers over Rhino's Dialogs.ShowMessage that fix the buttons and icon for each kind of
 * message and return the button the user pressed.
 */
using Rhino;
using Rhino.UI;

using System;

namespace ElviDex.Public.Rhino.Ui
{
    public class RhinoUiUtils
    {
        /// <summary>
        /// The exception's ToString text goes on a new line after the message; a null title becomes
        /// "ElviDex Error".
        /// </summary>
        public static ShowMessageResult DisplayError(Exception ex, string message, string title = null)
        {
            return Dialogs.ShowMessage(string.Format("{0}{1}{2}", message, Environment.NewLine, ex),
                title ?? "ElviDex Error",
                ShowMessageButton.OK,
                ShowMessageIcon.Error);
        }

        public static ShowMessageResult DisplayError(string message, string title = null)
        {
            return Dialogs.ShowMessage(message,
                title ?? "ElviDex Error",
                ShowMessageButton.OK,
                ShowMessageIcon.Error);
        }

        public static ShowMessageResult DisplayInfoMessage(string message, string title)
        {
            return Dialogs.ShowMessage(message,
                title,
                ShowMessageButton.OK,
                ShowMessageIcon.Information);
        }

        public static ShowMessageResult DisplayWarningMessage(string message, string title)
        {
            return Dialogs.ShowMessage(message,
                title,
                ShowMessageButton.OK,
                ShowMessageIcon.Warning);
        }

        /// <summary>
        /// Callers compare the result with ShowMessageResult.Yes, as the overwrite prompt in
        /// GetFilenameForWriting does.
        /// </summary>
        public static ShowMessageResult DisplayYesNoMessage(string message, string title)
        {
            return Dialogs.ShowMessage(message,
                title,
                ShowMessageButton.YesNo,
                ShowMessageIcon.Question);
        }
    }
}
