/*
 * Lets a control accept a dragged file by its path. Dropping one or more files sets the control's
 * Text to the first path, and only file drags show the copy cursor.
 */
using System.Windows.Forms;

namespace update.Crypto.Ui
{
    static class DragAndDrop
    {
        public static void EnableFileDropping(Control control)
        {
            control.AllowDrop = true;

            control.DragEnter += OnDragEnter;
            control.DragDrop += OnDragDrop;
        }

        static void OnDragDrop(object sender, DragEventArgs e)
        {
            object data = e.Data.GetData(DataFormats.FileDrop, true);
            // GetData is called with autoconvert on, and anything other than a string array, such
            // as a drag without file paths, leaves Text as it was.
            if (!(data is string[]))
            {
                return;
            }

            var fileNames = (string[]) data;

            if (fileNames.Length > 0)
            {
                ((Control) sender).Text = fileNames[0];
            }
        }

        static void OnDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }
    }
}
