/*
 * Serializable IImageData record holding an image's name, format, Base64 content, pixel dimensions
 * and size, with a text form for display.
 */
namespace update.Crm.Contracts {
	using System;

	[Serializable]
	public class ImageData : IImageData {

		#region IImageData Members

		public string Name { get; set; }

		public string Format { get; set; }

		public string Base64 { get; set; }

		public int Width { get; set; }

		public int Height { get; set; }

		public long Size { get; set; }

		#endregion

		public override string ToString() {
			// Uses the current culture; for example, name "logo", width 40 and height 20 give
			// "Name: logo, Size: 40 x 20".
			return string.Format("Name: {0}, Size: {1} x {2}", Name, Width, Height);
		}
	}
}
