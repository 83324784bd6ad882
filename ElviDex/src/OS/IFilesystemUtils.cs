using System.Drawing;

namespace ElviDex.OS
{
    /// <summary>
    /// Access to the desktop file system through the host's file dialogs
    /// </summary>
    public interface IFilesystemUtils
    {
        /// <summary>
        /// Asks for a file to read; null when cancelled
        /// </summary>
        string GetFilenameForReading(string dialogTitle, string filter, int filterIndex);
        /// <summary>
        /// Asks for a file to write, confirming an overwrite if asked; null when cancelled or declined
        /// </summary>
        string GetFilenameForWriting(string dialogTitle, string filter, int filterIndex, bool confirmIfExists);
        /// <summary>
        /// Saves a text (a string) to a file that the user chooses
        /// </summary>
        void SaveTextToFile(object textobj);
        /// <summary>
        /// Saves a bitmap to a file that the user chooses
        /// </summary>
        void SaveBitmapToFile(Bitmap bitmap);
        /// <summary>
        /// Reads a bitmap from a file that the user chooses; null when cancelled or unreadable
        /// </summary>
        Bitmap GetBitmapFromFile();
    }
}
