/*
 * Pairs a source path, plus a frame index for animation frames, with its loaded image and the CSS
 * class name assigned once the CSS file is written; Width and Height read 0 while no image is
 * loaded.
 */
using System.Drawing;
using System.IO;

namespace update.Lib.Web.Css.Sprites
{
    public class ImageFile : ISized
    {
        public string FileName { get; set; }

        public string BaseName
        {
            get { return Path.GetFileName(FileName); }
        }

        public Image Image { get; set; }
        public int Frame { get; set; }
        public string CssStyleName { get; set; }

        public int Width
        {
            get { return Image != null ? Image.Width : 0; }
        }

        public int Height
        {
            get { return Image != null ? Image.Height : 0; }
        }

        public override string ToString()
        {
            return BaseName;
        }
    }
}
