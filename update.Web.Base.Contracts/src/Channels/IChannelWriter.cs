/*
 * Writes structured channel output with a declared content type: named values inside elements,
 * unnamed values inside arrays, plus raw text and nested feeds.
 */
using System;

namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelWriter
	{
		string ContentType { get; }

		/// <summary>
		/// Open and Close bracket the whole output, just as each element or array start has a
		/// matching end call.
		/// </summary>
		void Open();
		void Close();

		void WriteRaw(string valueName, string value);

		void Write(string valueName, long value);
		void Write(string valueName, int value);
		void Write(string valueName, bool value);
		void Write(string valueName, string value);
		void Write(string valueName, DateTime value);
		void Write(string valueName, double value);
		void WriteNull(string valueName);

		void WriteArrayStart(string valueName = null);

		void Write(long value);
		void Write(int value);
		void Write(bool value);
		void Write(DateTime value);
		void Write(string value);
		void Write(IChannelFeed feed);
		void WriteNull();
		void WriteArrayEnd();

		void WriteElementStart(string elementName = null);
		void WriteElementEnd();
	}
}
