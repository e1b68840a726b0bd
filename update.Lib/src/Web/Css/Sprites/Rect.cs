using System.Drawing;

namespace update.Lib.Web.Css.Sprites
{
    public interface ISized
    {
        int Width { get; }

        int Height { get; }
    }

    public class Sized : ISized
    {
        public Sized(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public override string ToString()
        {
            return Width + "x" + Height;
        }
    }

    /// <summary>
    /// A rectangle placed by the <see cref="RectPacker"/>: an image (Id = its index) or a free area (Id = -1)
    /// with the indexes of the two areas it was split into.
    /// </summary>
    public class Rect
    {
        public Rect(int x, int y, Size size, int id)
        {
            X = x;
            Y = y;
            Width = size.Width;
            Height = size.Height;
            Id = id;
            Children = new[] { -1, -1 };
        }

        public Rect(Rect rect)
            : this(rect.X, rect.Y, new Size(rect.Width, rect.Height), rect.Id)
        {
            Rotated = rect.Rotated;
        }

        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public int Id { get; set; }

        public bool Packed { get; set; }

        public bool Rotated { get; set; }

        public int[] Children { get; private set; }

        public int Area
        {
            get { return Width * Height; }
        }
    }
}
