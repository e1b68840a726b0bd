using System.Drawing;


namespace update.Crypto
{
    /// <summary>
    /// The page images of the window. Blank placeholders, made in code.
    /// </summary>
    internal static class Images
    {
        public static Image EncryptXmlImage
        {
            get { return new Bitmap(32, 32); }
        }

        public static Image DecryptXmlImage
        {
            get { return new Bitmap(32, 32); }
        }

        public static Image EncryptFilesImage
        {
            get { return new Bitmap(32, 32); }
        }

        public static Image DecryptFilesImage
        {
            get { return new Bitmap(32, 32); }
        }
    }
}
