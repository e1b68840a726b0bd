/*
 * Writes an exception as JSON, XML or an HTML page, picking the format from the content type with
 * HTML as the fallback. Each format feeds the exception, along with an optional localized message,
 * through the matching feed writer. The HTML page also embeds the JSON form in a script element.
 * It shows either the full exception text or a short form, depending on a global stack-trace
 * setting.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web;
using update.Lib;
using update.Lib.Contracts.Exceptions;
using update.Lib.Settings;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Extensions;

namespace update.Web.Base.Channels
{
	internal static class ErrorTools
	{
		/// <summary>
		/// A striped band drawn above and below the error box.
		/// </summary>
		private const string CrimeSceneTapeHtml = "<div style=\"background-color: yellow; height: 15px; background-image: repeating-linear-gradient(45deg, transparent, transparent 25px, rgba(0,0,0,1) 25px, rgba(0,0,0,1) 50px);\"></div>";

		public static void Write(TextWriter writer, string contentType, Exception error, string localizeMessage)
		{
			// JSON is tested before XML, and anything matching neither gets the HTML page.
			if (MimeTypes.IsJson(contentType))
			{
				WriteJson(writer, error, localizeMessage);
				return;
			}

			if (MimeTypes.IsXml(contentType))
			{
				WriteXml(writer, error, localizeMessage);
				return;
			}

			WriteHtml(writer, error, localizeMessage);
		}

		public static void WriteHtml(TextWriter writer, Exception error, string localizeMessage)
		{
			var jsonWriter = new StringWriter();
			// EmitRootAsVar is set because this JSON is written inside the page's script element
			// below.
			var feed = new JsonWriter(jsonWriter) { EmitRootAsVar = true };

			error.Feed(feed, localizeMessage: localizeMessage);
			feed.Close();

			var json = jsonWriter.ToString();

			writer.Write("<?doctype html>\r\n<head>\r\n\t<title>Belnevo CRM Error</title>\r\n\t<style type=\"text/css\">\r\nbody { font-family: Verdana,Arial,Helvetica,sans-serif; background-color: #333; }\r\np, pre { white-space: pre-wrap; }\r\n\t</style>\r\n<script type=\"text/javascript\">");
			writer.Write(json);
			writer.Write(";</script>\r\n</head>\r\n<body>");
			writer.Write("<div style=\"font-size:large;position: fixed; top: 20%;background-color: white; left:0; right:0\">");

			writer.Write(CrimeSceneTapeHtml);

			writer.Write("<div style=\"padding:15px;\">");
			writer.Write("<h1>Belnevo CRM Error</h1>");

			if (!string.IsNullOrEmpty(localizeMessage))
			{
				// Both the message and the details are HTML-encoded, so exception text can't add
				// markup to the page.
				writer.Write("<p>{0}</p>", HttpUtility.HtmlEncode(localizeMessage));
			}

			string details;
			// Example with stack traces off: a BusinessLogicException shows its text without the
			// trace, and an ArgumentException with message "bad id" shows "bad id
			// (ArgumentException)".
			if (GlobalSettings.ExceptionSettings.EnableStackTrace)
			{
				details = error.ToString();
			}
			else
			{
				var exception = error as BusinessLogicException;
				details = exception != null
					? exception.ToStringWithoutStackTrace()
					: string.Format(CultureInfo.InvariantCulture, "{0} ({1})", error.Message, error.GetType().Name);
			}

			writer.Write("<pre>{0}</pre>", HttpUtility.HtmlEncode(details));

			writer.Write("</div>");

			writer.Write(CrimeSceneTapeHtml);

			writer.Write("</div>");
			writer.Write("</body>");
		}

		public static void WriteXml(TextWriter writer, Exception error, string localizeMessage)
		{
			// The feed is opened and closed here. ToXml closes the underlying StringWriter
			// before reading it.
			var feed = new XmlWriter(writer);
			feed.Open();
			error.Feed(feed, localizeMessage: localizeMessage);
			feed.Close();
		}

		public static string ToXml(Exception error, string localizeMessage)
		{
			var output = new StringWriter();
			WriteXml(output, error, localizeMessage);
			output.Close();

			return (output.ToString());
		}

		public static void WriteJson(TextWriter writer, Exception error, string localizeMessage)
		{
			// Closing the feed completes the JSON written into writer.
			var feed = new JsonWriter(writer);
			error.Feed(feed, localizeMessage: localizeMessage);
			feed.Close();
		}
	}
}
