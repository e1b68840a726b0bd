/*
 * Combines a list of image files into one PNG sprite and writes CSS that shows each image by
 * offsetting the shared background. Generate loads the images, expanding animated frames into
 * extra list entries when asked, packs their padded sizes with RectPacker, draws each image at its
 * packed position on a transparent canvas, and saves it. It then writes the CSS file, optional
 * mixin files in two syntaxes, and an optional HTML page that previews every class. The CSS step
 * stores each class name on its ImageFile, and the HTML page reads those names, so the order of
 * these steps matters. Loaded images and the canvas are disposed in a finally block even when a
 * step throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using update.Lib.Logging;
using update.Lib.Extensions;


namespace update.Lib.Web.Css.Sprites
{
    public class CssSpriteGenerator
    {
        private const int Padding = 1;

        /// <summary>
        /// When a file name already begins with this prefix, ToCssStyleName does not add it a
        /// second time.
        /// </summary>
        public const string DefaultCssStylePrefix = "u8-img-";

        #region Properties

        /// <summary>The list of image files to join to one CSS Sprite file.</summary>
        public IList<ImageFile> ImageFiles { get; set; }

        /// <summary>
        /// When false, multi-frame images are left without an Image and so are missing from the
        /// sprite and the CSS.
        /// </summary>
        public bool IncludeAnimatedFrames { get; set; }

        public bool GenerateHtmlTestPage { get; set; }

        public string OutputImageFileName { get; set; }

        public string OutputMixInsCssFileName { get; set; }

        public string OutputMixInsLessFileName { get; set; }

        public string OutputCssFileName { get; set; }

        public string OutputHtmlFileName { get; set; }

        /// <summary>A generic CSS style prefix for naming single CSS rule names from image file name.</summary>
        public string CssStylePrefix { get; set; }

        /// <summary>The css style that declares the animated PNG-Sprite with background image styles.
        /// The default value is "img".
        /// </summary>
        public string BackgroundCssStyle { get; set; }

        /// <summary>Optional prefix that will be concatenated with the generate image file name in the CSS background-image url.
        /// The default value is <c>string.Empty</c>.
        /// </summary>
        public string ImageUrlPrefix { get; set; }

        #endregion


        /// <summary>
        /// The output file names stay null; Generate falls back to defaults for the image and HTML
        /// page and skips any CSS or mixin file whose name is null.
        /// </summary>
        public CssSpriteGenerator()
        {
            this.CssStylePrefix = DefaultCssStylePrefix;
            this.BackgroundCssStyle = "img";
        }


        #region Events

        /// <summary>
        /// Raised synchronously on the calling thread; the shown calls always pass 0 as the
        /// percentage.
        /// </summary>
        public event EventHandler<ProgressEventArgs> Progress;

        #endregion

        #region Methods

        /// <summary>Generates the CSS Sprite CSS file and PNG (Portable Network Graphics) image.</summary>
        /// <exception cref="InvalidOperationException">Property <see cref="ImageFiles"/> is null.</exception>
        public void Generate()
        {
            // ImageFiles must be a mutable list, because LoadImages appends one entry for each
            // extra animation frame.
            var imageFiles = this.ImageFiles;
            if (imageFiles == null)
                throw new InvalidOperationException("Property 'ImageFiles' must be set.");

            InvokeUpdateProgress(string.Format("Loading {0} images ...", imageFiles.Count), 0);

            // Loading happens before the empty check, so a list whose files all fail to load still
            // continues; those entries have Width and Height 0.
            LoadImages();

            if (imageFiles.Count <= 0)
                return;

            Bitmap output = null;
            try
            {
                InvokeUpdateProgress("Packing images ...", 0);

                var result = new List<Rect>();

                // The packing area is 1024 wide; an image wider than 1023 or taller than 4095
                // pixels makes Pack throw because of the padding added below. Rows that overflow
                // 4096 start a new area stacked below.
                var packer = new RectPacker { FitToSize = new Size(1024, 4096) };

                // One extra pixel on the right and bottom keeps neighbouring images apart. Result
                // Ids are positions in this sequence, so they index straight into imageFiles.
                var rects = imageFiles.Select(f => new Sized(f.Width + 1, f.Height + 1));

                packer.Pack(rects, result);

                InvokeUpdateProgress("Generating CSS sprites...", 0);

                // The canvas size is the union of the padded rectangles, so it includes the last
                // gap pixel on each edge.
                Rectangle outputSize = Rectangle.Empty;
                foreach (var r in result)
                {
                    outputSize = Rectangle.Union(outputSize, new Rectangle(r.X, r.Y, r.Width, r.Height));
                }

                // The padding is removed again so the CSS width and height match the real image: a
                // 16x16 icon is packed as 17x17 and reported as 16x16.
                foreach (var r in result)
                {
                    r.Width = r.Width - 1;
                    r.Height = r.Height - 1;
                }

                // Format32bppArgb plus the transparent clear means every gap, and every slot of an
                // image that failed to load, stays fully transparent.
                output = new Bitmap(outputSize.Width, outputSize.Height, PixelFormat.Format32bppArgb);
                using (var graphics = Graphics.FromImage(output))
                {
                    graphics.Clear(Color.Transparent);
                    foreach (Rect r in result)
                    {
                        var imageFileIndex = r.Id;
                        ImageFile imageFile = imageFiles[imageFileIndex];
                        if (imageFile.Image == null)
                            continue;
                        graphics.DrawImageUnscaledAndClipped(imageFile.Image, new Rectangle(r.X, r.Y, imageFile.Width, imageFile.Height));
                    }
                }

                // The resolved path is written back so the CSS files, which use only its file
                // name, and later callers see where the sprite went.
                var outputImageFileName = this.OutputImageFileName ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "css_sprites.png");
                output.Save(outputImageFileName, ImageFormat.Png);
                this.OutputImageFileName = outputImageFileName;

                // Must run after the image name is resolved and before the HTML page, which reads
                // the CssStyleName values this step sets.
                GenerateCssFile(result);

                if (this.GenerateHtmlTestPage)
                {
                    DoGenerateHtmlTestPage(result);
                }
            }
            finally
            {
                // The finally block releases the canvas and every loaded image, and clears the
                // Image references, so a second Generate call starts by loading files again.
                if (output != null)
                    output.Dispose();

                foreach (var imageFile in imageFiles)
                {
                    if (imageFile.Image != null)
                    {
                        imageFile.Image.Dispose();
                        imageFile.Image = null;
                    }
                }
            }

        }

        /// <exception cref="UnauthorizedAccessException">The output path specified a file that is read-only.</exception>
        /// <exception cref="IOException">Creation of file failed.</exception>
        /// <exception cref="DirectoryNotFoundException">The output path is invalid, such as being on an unmapped drive.</exception>
        /// <exception cref="System.Security.SecurityException">The user does not have the required permissions to create the new file.</exception>
        private void GenerateCssFile(IList<Rect> rects)
        {
            // With no CSS file name, no CssStyleName is set, yet the mixin files are still
            // written.
            var outputCssFileName = this.OutputCssFileName;
            if (outputCssFileName != null)
            {
                using (var stream = new StreamWriter(outputCssFileName, false, Encoding.UTF8))
                {
                    stream.WriteLine("/* This file has been generated by Belnevo CRM CSS Sprite Generator */");
                    stream.Write(".{0} {{", this.BackgroundCssStyle ?? "img");
                    // The first rule puts the whole sprite on the background class; each image
                    // class then adds only its own offset and size.
                    stream.Write(" background-image: url({0}{1}); background-repeat: no-repeat; background-position: top left;", this.ImageUrlPrefix ?? string.Empty, Path.GetFileName(OutputImageFileName));
                    stream.WriteLine(" }");

                    var imageFiles = this.ImageFiles;
                    foreach (var r in rects)
                    {
                        var imageFileIndex = r.Id;
                        ImageFile imageFile = imageFiles[imageFileIndex];
                        if (imageFile.Image == null)
                            continue;
                        // BaseName includes the extension, which ToCssStyleName strips.
                        var styleName = ToCssStyleName(this.CssStylePrefix, imageFile.BaseName);
                        stream.Write(".{0} {{", styleName);
                        // Offsets are negated because the background moves left and up to bring
                        // the image into view: a packed rect at (34, 0) gives "-34px 0px".
                        stream.Write("\tbackground-position: {0}px {1}px; width: {2}px; height: {3}px;", -r.X, -r.Y, r.Width, r.Height);
                        stream.WriteLine(" }");
                        imageFile.CssStyleName = styleName;
                    }
                    stream.Close();
                }
            }

            var mixinsCssFileName = this.OutputMixInsCssFileName;
            if (mixinsCssFileName != null)
                GenerateUpdateMixInsFiles(rects, mixinsCssFileName);

            var mixinsLessFileName = this.OutputMixInsLessFileName;
            if (mixinsLessFileName != null)
                GenerateLessMixInsFile(rects, mixinsLessFileName);
        }

        /// <exception cref="UnauthorizedAccessException"><paramref name="mixinsLessFileName"/> specified a file that is read-only.</exception>
        /// <exception cref="IOException">Creation of file failed.</exception>
        /// <exception cref="ArgumentException"><paramref name="mixinsLessFileName"/> is null (Nothing in Visual Basic)</exception>
        /// <exception cref="DirectoryNotFoundException"><paramref name="mixinsLessFileName"/> is invalid, such as being on an unmapped drive.</exception>
        /// <exception cref="System.Security.SecurityException">The user does not have the required permissions to create the new file.</exception>
        private void GenerateLessMixInsFile(IEnumerable<Rect> rects, string mixinsLessFileName)
        {
            // Writes the same rules as the CSS file, but each selector gets "()" after its name.
            var imageFiles = this.ImageFiles;

            using (var stream = new StreamWriter(mixinsLessFileName, false, Encoding.UTF8))
            {
                stream.WriteLine("/* This file has been generated by Belnevo CRM CSS Sprite Generator */");
                stream.Write(".{0}() {{", this.BackgroundCssStyle ?? "img");
                stream.Write(" background-image: url({0}{1}); background-repeat: no-repeat; background-position: top left;", this.ImageUrlPrefix ?? string.Empty, Path.GetFileName(OutputImageFileName));
                stream.WriteLine(" }");

                foreach (var r in rects)
                {
                    var imageFileIndex = r.Id;
                    ImageFile imageFile = imageFiles[imageFileIndex];
                    if (imageFile.Image == null)
                        continue;
                    var styleName = ToCssStyleName(this.CssStylePrefix, imageFile.BaseName);
                    stream.Write(".{0}() {{", styleName);
                    stream.Write("\tbackground-position: {0}px {1}px; width: {2}px; height: {3}px;", -r.X, -r.Y, r.Width, r.Height);
                    stream.WriteLine(" }");
                }
            }
        }

        /// <exception cref="UnauthorizedAccessException"><paramref name="mixinsCssFileName"/> specified a file that is read-only.</exception>
        /// <exception cref="IOException">Creation of file failed.</exception>
        /// <exception cref="ArgumentException"><paramref name="mixinsCssFileName"/> is null (Nothing in Visual Basic)</exception>
        /// <exception cref="DirectoryNotFoundException"><paramref name="mixinsCssFileName"/> is invalid, such as being on an unmapped drive.</exception>
        /// <exception cref="System.Security.SecurityException">The user does not have the required permissions to create the new file.</exception>
        private void GenerateUpdateMixInsFiles(IEnumerable<Rect> rects, string mixinsCssFileName)
        {
            // Writes the same rules as the CSS file, but each rule name starts with "=" instead of
            // ".".
            var imageFiles = this.ImageFiles;

            using (var stream = new StreamWriter(mixinsCssFileName, false, Encoding.UTF8))
            {
                stream.WriteLine("/* This file has been generated by Belnevo CRM CSS Sprite Generator */");
                stream.Write("={0} {{", this.BackgroundCssStyle ?? "img");
                stream.Write(" background-image: url({0}{1}); background-repeat: no-repeat; background-position: top left;", this.ImageUrlPrefix ?? string.Empty, Path.GetFileName(OutputImageFileName));
                stream.WriteLine(" }");

                foreach (var r in rects)
                {
                    var imageFileIndex = r.Id;
                    ImageFile imageFile = imageFiles[imageFileIndex];
                    if (imageFile.Image == null)
                        continue;
                    var styleName = ToCssStyleName(this.CssStylePrefix, imageFile.BaseName);
                    stream.Write("={0} {{", styleName);
                    stream.Write("\tbackground-position: {0}px {1}px; width: {2}px; height: {3}px;", -r.X, -r.Y, r.Width, r.Height);
                    stream.WriteLine(" }");
                }
            }
        }

        /// <exception cref="UnauthorizedAccessException">The output path specified a file that is read-only.</exception>
        /// <exception cref="IOException">Creation of file failed.</exception>
        /// <exception cref="DirectoryNotFoundException">The output path is invalid, such as being on an unmapped drive.</exception>
        /// <exception cref="System.Security.SecurityException">The user does not have the required permissions to create the new file.</exception>
        private void DoGenerateHtmlTestPage(IEnumerable<Rect> rects)
        {
            // Each preview div carries the shared background class plus the image's own class,
            // with a tooltip of file name, class and size.
            var backgroundClassName = this.BackgroundCssStyle ?? "img";
            var imageFiles = this.ImageFiles;

            // With no CSS file name, Path.GetFileName returns null and the stylesheet link gets an
            // empty href.
            var outputHtmlFileName = OutputHtmlFileName ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "css_sprites.html");
            using (var stream = new StreamWriter(outputHtmlFileName, false, Encoding.UTF8))
            {
                stream.WriteLine("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"> \r\n" +
                    "<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n" +
                    "<head>\r\n" +
                    "\t<title>CSS Sprites Test Page</title>\r\n" +
                    "\t<link rel=\"stylesheet\" href=\"{0}\" type=\"text/css\" /> \r\n" +
                    "\t<style type=\"text/css\">\r\n" +
                    "\t\tdiv {{ display:inline-block; }}\r\n" +
                    "\t</style>\r\n" +
                    "</head>\r\n" +
                    "<body>\r\n" +
                    "\t<h1>CSS Sprites Test Page</h1>\r\n",
                    Path.GetFileName(OutputCssFileName));

                foreach (Rect r in rects)
                {
                    var imageFileIndex = r.Id;
                    ImageFile imageFile = imageFiles[imageFileIndex];
                    if (imageFile.Image == null)
                        continue;
                    string tooltip = string.Format(CultureInfo.InvariantCulture, "{0} ({1}, {2}x{3}px)", imageFile.BaseName, imageFile.CssStyleName, imageFile.Width, imageFile.Height);
                    stream.WriteLine("\t<div class=\"{0} {1}\" title=\"{2}\"> </div>", backgroundClassName, imageFile.CssStyleName, tooltip);
                }

                stream.WriteLine("</body>\r\n</html>");
                stream.Close();
            }
            // Written back so the caller can find the generated page when the default name was
            // used.
            OutputHtmlFileName = outputHtmlFileName;
        }

        /// <summary>
        /// Fills Image on each entry that loads. Missing files are skipped silently and unreadable
        /// ones are logged as warnings; both stay with a null Image.
        /// </summary>
        private void LoadImages()
        {
            var imageFiles = this.ImageFiles;

            var frameImages = new List<ImageFile>();

            foreach (var f in imageFiles)
            {
                if (!File.Exists(f.FileName))
                    continue;

                Image image;
                try
                {
                    image = System.Drawing.Image.FromFile(f.FileName);
                }
                catch (Exception ex)
                {
                    Log.Current.Warning(LogFacilities.Web, string.Format(CultureInfo.InvariantCulture, "CSS Sprite Generator is ignoring invalid image '{0}'.\r\n\r\n{1}", f.FileName, ex));
                    continue;
                }

                // Stays 1 when the frame count cannot be read, so such an image is treated as a
                // single frame.
                int framesCount = 1;
                try
                {
                    framesCount = image.GetFrameCount(FrameDimension.Time);
                }
                catch (Exception exception) {
                    // Errors reading the frame count are swallowed unless IsCorruptingState
                    // reports true, in which case they are rethrown.
                    if (exception.IsCorruptingState())
                        throw;
                }

                if (framesCount > 1)
                {
                    // Animated image
                    if (IncludeAnimatedFrames)
                    {
                        for (int frameIndex = 0; frameIndex < framesCount; frameIndex++)
                        {
                            image.SelectActiveFrame(FrameDimension.Time, frameIndex);
                            // Frame 0 becomes the entry's own image; later frames become new
                            // entries that share the file name and record their Frame index.
                            if (frameIndex > 0)
                            {
                                // Copies the currently selected frame into its own bitmap, so the
                                // source image can be disposed right after the loop.
                                var frameImage = new Bitmap(image);
                                var frame = new ImageFile { FileName = f.FileName, Image = frameImage, Frame = frameIndex };
                                frameImages.Add(frame);
                            }
                            else
                            {
                                f.Image = new Bitmap(image);
                            }
                        }
                    }
                    image.Dispose();
                }
                else if (framesCount == 1)
                {
                    // Single image
                    f.Image = image;
                }
            }

            // Add frames images to list of image files
            if (frameImages.Count > 0)
            {
                // Frame entries are collected first and appended only after the foreach above
                // ends, because adding to the list while enumerating it would throw.
                foreach (var imageFile in frameImages)
                {
                    imageFiles.Add(imageFile);
                }
            }
        }

        private void InvokeUpdateProgress(string tipp, double percent)
        {
            if (this.Progress != null)
                this.Progress(this, new ProgressEventArgs { Tipp = tipp, Percent = percent });
        }


        /// <summary>
        /// Lowercases the file name without its extension and turns "_" and spaces into "-".
        /// Example: "Icon_Home.png" gives "icon-home", which shares no leading character with
        /// "u8-img-" and becomes "u8-img-icon-home".
        /// </summary>
        public static string ToCssStyleName(string prefix, string fileName)
        {
            var styleName = Path.GetFileNameWithoutExtension(fileName);
            Assumes.NotNull(styleName);
            styleName = styleName.ToLower(CultureInfo.CurrentCulture);
            styleName = styleName.Replace("_", "-");
            styleName = styleName.Replace(" ", "-");
            if (prefix == null)
                return styleName;

            // Counts how many leading characters the prefix and the name share.
            int prefixLen = Math.Min(prefix.Length, styleName.Length);
            int len = 0;
            while (len < prefixLen && prefix[len] == styleName[len])
                len++;

            if (len <= 0)
                return prefix + styleName;

            // Resumes one character before the end of the shared part and trims leading dashes.
            // "u8-img-arrow" shares all 7 characters, and Substring(6) gives "-arrow", so the
            // result is "u8-img-arrow" instead of a doubled prefix.
            return prefix + styleName.Substring(len - 1).TrimStart('-');
        }

        #endregion
    }
}
