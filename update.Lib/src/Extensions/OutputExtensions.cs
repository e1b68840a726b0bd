/*
 * Makes the file name in an output's Content-Disposition header carry the extension that matches
 * its content type. The header is left untouched when the content type, the header, the file name
 * or a known extension is missing.
 */
using System.IO;
using System.Net.Mime;
using update.Lib.Contracts.Export;

namespace update.Lib.Extensions
{
	public static class OutputExtensions
	{
		public static void UpdateContentDispositionFileNameExtension(this IOutput output)
		{
			var contentType = output.ContentType;
			if (string.IsNullOrEmpty(contentType))
			{
				return;
			}

			string contentDispositionValue;
			if (!output.Headers.TryGetValue("Content-Disposition", out contentDispositionValue))
			{
				return;
			}
			var disposition = MimeTools.DecodeContentDisposition(contentDispositionValue);
			if (string.IsNullOrEmpty(disposition.FileName))
			{
				return;
			}

			var extension = MimeTypes.GetExtension(contentType);
			if (string.IsNullOrEmpty(extension))
			{
				return;
			}

			// Path.ChangeExtension replaces an existing extension or appends one, and accepts the
			// extension with or without a leading dot.
			disposition.FileName = Path.ChangeExtension(disposition.FileName, extension);

			output.Headers["Content-Disposition"] = MimeTools.EncodeContentDisposition(disposition.DispositionType, disposition.FileName);
		}
	}
}
