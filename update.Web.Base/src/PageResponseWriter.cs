/*
 * Builds a client script block that passes a JSON object to `$.extend(window.page, ...)`. It does
 * this by wrapping a JsonWriter that writes into a StringBuilder already holding the opening
 * script text. Each IChannelWriter call is forwarded to that inner writer, so callers' values land
 * inside the "response" element opened by the constructor. Close ends that element, closes the
 * writer, appends the closing text and registers the finished string on the page.
 */
using System;
using System.IO;
using System.Text;
using System.Web.UI;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base
{
	public sealed class PageResponseWriter : IChannelWriter
	{
		readonly Page _page;
		readonly StringBuilder _stringBuilder;
		readonly IChannelWriter _writer;
		bool _isClosed;

		public PageResponseWriter(Page page)
		{
			_page = page;
			_stringBuilder = new StringBuilder();
			// The prefix is in the builder before the JsonWriter is created, so the JSON text
			// follows it directly.
			_stringBuilder.AppendLine("<script type=\"text/javascript\">");
			_stringBuilder.Append("$.extend(window.page, ");
			
			_writer = new JsonWriter(new StringWriter(_stringBuilder));
			// Opening "response" here puts every value a caller writes inside one object, and
			// Close writes the matching end.
			_writer.WriteElementStart("response");
		}

		public void Close()
		{
			// Because of this flag, a second Close, or a Dispose after Close, does nothing, so the
			// element end and the script registration happen once per instance.
			if (_isClosed)
				return;
			_isClosed = true;
			_writer.WriteElementEnd();
			_writer.Close();
			// This is appended only after the inner writer is closed, so it follows the JSON text.
			_stringBuilder.Append(");</script>");
			// The block is keyed by the page's type and "PageResponse", the same pair for every
			// instance on a given page.
			_page.ClientScript.RegisterClientScriptBlock(_page.GetType(), "PageResponse", _stringBuilder.ToString());
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Close();
			var disposable = _writer as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		public void Open()
		{
			_writer.Open();
		}

		public void WriteRaw(string valueName, string value)
		{
			_writer.WriteRaw(valueName, value);
		}

		public void Write(string valueName, long value)
		{
			_writer.Write(valueName, value);
		}

		public void Write(string valueName, double value)
		{
			_writer.Write(valueName, value);
		}

		public void Write(string valueName, int value)
		{
			_writer.Write(valueName, value);
		}

		public void Write(string valueName, string value)
		{
			_writer.Write(valueName, value);
		}

		public void Write(string valueName, bool value)
		{
			_writer.Write(valueName, value);
		}

		public void Write(string valueName, DateTime value)
		{
			_writer.Write(valueName, value);
		}

		public void WriteNull(string valueName)
		{
			_writer.WriteNull(valueName);
		}

		public void WriteElementStart(string elementName)
		{
			_writer.WriteElementStart(elementName);
		}

		public void WriteElementEnd()
		{
			_writer.WriteElementEnd();
		}

		public void WriteArrayStart(string valueName)
		{
			_writer.WriteArrayStart(valueName);
		}

		public void Write(bool value)
		{
			_writer.Write(value);
		}

		public void Write(DateTime value)
		{
			_writer.Write(value);
		}

		public void Write(string value)
		{
			_writer.Write(value);
		}

		public void WriteNull()
		{
			_writer.WriteNull();
		}

		public void Write(long value)
		{
			_writer.Write(value);
		}

		public void Write(IChannelFeed feed)
		{
			_writer.Write(feed);
		}

		public void Write(int value)
		{
			_writer.Write(value);
		}

		public void WriteArrayEnd()
		{
			_writer.WriteArrayEnd();
		}

		public string ContentType
		{
			get { return "application/x-javascript"; }
		}
	}
}
