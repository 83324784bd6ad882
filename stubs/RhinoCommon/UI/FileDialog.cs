// Stand-in for the Rhino host (RhinoCommon): the open and save file dialogs; they print what they show and answer from Dialogs.Answers.
namespace Rhino.UI
{
    public abstract class FileDialog
    {
        public string Title { get; set; }
        public string Filter { get; set; }
        public string FileName { get; set; }

        /// <summary>True when a file name was chosen.</summary>
        protected bool Show(string kind)
        {
            FileName = Dialogs.NextAnswer<string>($"[{kind}] {Title} ({Filter})");
            return FileName != null;
        }
    }

    public class OpenFileDialog : FileDialog
    {
        public bool ShowOpenDialog() => Show("Open");
    }

    public class SaveFileDialog : FileDialog
    {
        public bool ShowSaveDialog() => Show("Save");
    }
}
