using System;
using System.Collections.Generic;

namespace update.Configuration.Designer.Lib
{
	static class ImageTools
	{
		// NOTE: Please make sure to add stock images defined here also to StockSprites.css along with a new CSS class for each stock image to be able to
		// use them in CSS classes. Also note that the designer expects the CSS class to be named the image name with dashes ('-') instead of underscores ('_').
		private static readonly IDictionary<string, string> StockImages = new Dictionary<string, string>()
		{
			{ "add", "u8-designer-add-s.png" },
			{ "delete", "u8-designer-delete-s.png" },
			{ "edit", "u8-designer-edit-s.png" },
			{ "view", "u8-designer-view-s.png" },
			{ "copy", "u8-copy-s.png" },
			{ "expand", "u8-expanded-s.png" },
			{ "collapse", "u8-collapsed-s.png" },
			{ "save", "u8-edit-ok-s.png" },
			{ "cancel", "u8-designer-cancel-s.png" },
			{ "paste", "u8-paste-s.png" },
			{ "up", "u8-moveup-s.png" },
			{ "down", "u8-movedown-s.png" },
			{ "confirm", "confirm.png" },
			{ "cut", "cut.png" },
			{ "back", "back.png" },
			{ "goto", "goto.png" }
		};

		/// <summary>
		/// Stock names map to their file and get a default title from the capitalised name, e.g.
		/// "add" gives "Add". The class name drops ".png" and a leading "u8-", swaps underscores
		/// for dashes and lowercases, so "u8-designer-add-s.png" becomes "u8-img-designer-add-s".
		/// </summary>
		public static string GetButtonHtml(string image, string javascript, string title = null)
		{
			string stockImage;
			if (StockImages.TryGetValue(image, out stockImage))
			{
				title = title ?? Char.ToUpper(image[0]) + image.Substring(1);
				image = stockImage;
			}

			if (image.IndexOf(".png", StringComparison.Ordinal) >= 0)
			{
				image = image.Replace(".png", string.Empty);
			}

			if (image.IndexOf("u8-", StringComparison.Ordinal) == 0)
			{
				image = image.Substring("u8-".Length);
			}

			if (image.IndexOf("_", StringComparison.Ordinal) >= 0)
			{
				image = image.Replace("_", "-");
			}

			image = image.ToLowerInvariant();

			// The javascript is inserted unencoded into a single-quoted attribute, so it must not
			// contain a single quote; only the title is attribute-encoded.
			return "<button type='button' onclick='" + javascript + "' class='u8-designer-imagebutton img u8-img-" + image + "'" +
				(title != null ? " title='" + System.Web.HttpUtility.HtmlAttributeEncode(title) + "'" : string.Empty) + "></button>";
		}
	}
}
