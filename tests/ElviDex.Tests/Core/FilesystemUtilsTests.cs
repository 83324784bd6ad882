/*
 * Tests saving and loading text and bitmaps through file dialogs. Their answers are queued on
 * Dialogs.Answers in the order the dialogs and message boxes ask for them. Each test works in its
 * own random temporary folder, which Dispose deletes with its contents.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ElviDex.OS;
using Rhino.UI;
using Xunit;

namespace ElviDex.Tests.Core
{
    public class FilesystemUtilsTests : IDisposable
    {
        private readonly IFilesystemUtils utils = CoreContainer.Create().Resolve<IFilesystemUtils>();
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Theory]
        [InlineData(ShowMessageResult.Yes, "new")]
        [InlineData(ShowMessageResult.No, "old")]
        public void SaveTextAsksBeforeOverwriting(ShowMessageResult answer, string expected)
        {
            var file = Path.Combine(folder, "a.txt");
            // On the first save the file does not exist yet, so only the file name is queued and
            // no overwrite question is expected.
            Dialogs.Answers.Enqueue(file);
            utils.SaveTextToFile("old");
            Dialogs.Answers.Enqueue(file);
            Dialogs.Answers.Enqueue(answer);

            utils.SaveTextToFile("new");

            Assert.Equal(expected, File.ReadAllText(file));
            // An empty queue shows that the second save used exactly a file name and the overwrite
            // answer.
            Assert.True(Dialogs.Answers.IsEmpty);
        }

        [Fact]
        public void SaveAndReadBitmap()
        {
            var file = Path.Combine(folder, "b.png");
            var bitmap = new Bitmap(3, 2);
            bitmap.SetPixel(2, 1, Color.Red);
            Dialogs.Answers.Enqueue(file);
            utils.SaveBitmapToFile(bitmap);
            Dialogs.Answers.Enqueue(file);

            using (var read = utils.GetBitmapFromFile())
                Assert.Equal(Color.Red.ToArgb(), read.GetPixel(2, 1).ToArgb());
            // The queue is now empty, so the open dialog is cancelled and no bitmap is returned.
            Assert.Null(utils.GetBitmapFromFile());

            var jpeg = Path.Combine(folder, "c.jpg");
            Dialogs.Answers.Enqueue(jpeg);
            // Only the .jpg extension is expected to select JPEG encoding.
            utils.SaveBitmapToFile(bitmap);
            using (var read = new Bitmap(jpeg))
                Assert.Equal(ImageFormat.Jpeg, read.RawFormat);
        }
    }
}
