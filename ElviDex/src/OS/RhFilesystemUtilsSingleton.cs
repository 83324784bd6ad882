/*
 * Lets the user pick file paths through Rhino's open and save dialogs, then reads or writes text
 * and images at those paths. Both save helpers and the image reader go through the two filename
 * methods. In those methods null means the user cancelled or declined to overwrite, and the
 * callers then return without touching any file. Read and write failures are caught and shown in
 * an error message box rather than thrown, so callers see only a null bitmap or nothing at all.
 */
using Rhino.UI;
using ElviDex.Public.Rhino.Ui;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ElviDex.OS
{
    /// <summary>
    /// Access the desktop file system if the application can obtain the appropriate permissions.
    /// This implements <see cref="IFilesystemUtils"/>.
    /// </summary>
    public class RhFilesystemUtilsSingleton : IFilesystemUtils
    {
        /// <summary>
        /// See <see cref="IFilesystemUtils.GetFilenameForReading"/>.
        /// </summary>
        public string GetFilenameForReading(string dialogTitle, string filter, int filterIndex)
        {
            // A fresh dialog is built on each call; the filter uses description|pattern pairs, as
            // in the image filters below.
            var dialog = new OpenFileDialog();
            dialog.Title = dialogTitle;
            dialog.Filter = filter;

            // Returns null when the dialog is cancelled, otherwise the chosen path.
            if (dialog.ShowOpenDialog())
                return dialog.FileName;

            return null;
        }

        /// <summary>
        /// See <see cref="IFilesystemUtils.GetFilenameForWriting"/>.
        /// </summary>
        public string GetFilenameForWriting(string dialogTitle, string filter, int filterIndex, bool confirmIfExists)
        {
            var dialog = new SaveFileDialog();
            dialog.Title = dialogTitle;
            dialog.Filter = filter;

            if (dialog.ShowSaveDialog())
            {
                // The overwrite prompt appears only when it was asked for and the chosen file
                // already exists.
                if (confirmIfExists && File.Exists(dialog.FileName))
                {
                    var res = RhinoUiUtils.DisplayYesNoMessage($"Do you want to overwrite {dialog.FileName}?", "Please confirm");
                    // Any answer but Yes is treated like a cancel, so the caller writes nothing.
                    if (res != ShowMessageResult.Yes)
                        return null;
                }

                return dialog.FileName;
            }

            return null;
        }

        /// <summary>
        /// See <see cref="IFilesystemUtils.SaveTextToFile"/>.
        /// </summary>
        public void SaveTextToFile(object textobj)
        {
            // Anything that is not a string, including null, is ignored without a message or a
            // dialog.
            string textfilecontent = textobj as string;
            if (textfilecontent == null) return;

            string filename = GetFilenameForWriting("Save text file", "Text files (*.txt)|*.txt", 0, true);
            if (filename == null) return;
            try
            {
                // StreamWriter creates or truncates the file and writes UTF-8 by default.
                using (StreamWriter outputFile = new StreamWriter(filename))
                {
                    outputFile.Write(textfilecontent);
                }
            }
            catch (Exception ex)
            {
                RhinoUiUtils.DisplayError($"An error occured when trying to save to {filename}: {ex.Message}", "Error");
            }
        }

        /// <summary>
        /// See <see cref="IFilesystemUtils.SaveBitmapToFile"/>.
        /// </summary>
        public void SaveBitmapToFile(Bitmap bitmap)
        {
            // Five description|pattern pairs; the same list is offered when reading an image
            // below.
            const string picturefilter = "PNG files (*.png)|*.png" +
                                   "|JPEG files (*.jpg)|*.jpg" +
                                   "|GIF files (*.gif)|*.gif" +
                                   "|BMP files (*.bmp)|*.bmp" +
                                   "|TIFF files(*.tiff)|*.tiff";

            string filename = GetFilenameForWriting("Save image", picturefilter, 0, true);
            if (filename == null) return;

            try
            {
                // The image is written in the format of the chosen extension; any other extension
                // keeps the bitmap's own format.
                var format = Path.GetExtension(filename).ToLowerInvariant() switch
                {
                    ".png" => ImageFormat.Png,
                    ".jpg" or ".jpeg" => ImageFormat.Jpeg,
                    ".gif" => ImageFormat.Gif,
                    ".bmp" => ImageFormat.Bmp,
                    ".tif" or ".tiff" => ImageFormat.Tiff,
                    _ => bitmap.RawFormat
                };
                bitmap.Save(filename, format);
            }
            catch (Exception ex)
            {
                RhinoUiUtils.DisplayError($"An error occured when trying to save to {filename}: {ex.Message}", "Error");
            }
        }

        /// <summary>
        /// See <see cref="IFilesystemUtils.GetBitmapFromFile"/>.
        /// </summary>
        public Bitmap GetBitmapFromFile()
        {
            const string picturefilter = "PNG files (*.png)|*.png" +
                                   "|JPEG files (*.jpg)|*.jpg" +
                                   "|GIF files (*.gif)|*.gif" +
                                   "|BMP files (*.bmp)|*.bmp" +
                                   "|TIFF files(*.tiff)|*.tiff";

            string filename = GetFilenameForReading("Read image", picturefilter, 0);
            if (filename == null) return null;

            try
            {
                // The returned Bitmap keeps the file open until it is disposed, and disposing it
                // is left to the caller.
                return new Bitmap(filename);
            }
            catch (Exception ex)
            {
                RhinoUiUtils.DisplayError($"An error occured when trying to read to {filename}: {ex.Message}", "Error");
            }

            // Null both for a cancelled dialog and for a file that could not be read.
            return null;
        }
    }
}
