/*
 * Adapts a JsonWriter to IChannelWriter by forwarding every member to it unchanged, and adds
 * helpers that take plain objects. WriteValue and WriteArrayValue choose the typed overload from
 * the value's runtime type. WriteArrayOfComplexType wraps a sequence in an array and writes each
 * item through the WriteComplexType extension.
 */
using System;
using System.Collections;
using System.IO;
using update.Mobile.Services.Extensions;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;

namespace update.Mobile.Services.Lib
{
	/// <summary>
	/// The JSON wire format of the iPad client protocol: objects, arrays and positional arrays
	/// written straight to the response.
	/// </summary>
	public class MobileJsonWriter : IChannelWriter
	{
		/// <summary>
		/// All output, including the helpers below, goes through this one writer.
		/// </summary>
		readonly JsonWriter _writer;

		public MobileJsonWriter(TextWriter writer)
		{
			_writer = new JsonWriter(writer);
		}

		public string ContentType { get { return _writer.ContentType; } }
		public void Open() { _writer.Open(); }
		public void Close() { _writer.Close(); }
		public void WriteRaw(string valueName, string value) { _writer.WriteRaw(valueName, value); }
		public void Write(string valueName, long value) { _writer.Write(valueName, value); }
		public void Write(string valueName, int value) { _writer.Write(valueName, value); }
		public void Write(string valueName, bool value) { _writer.Write(valueName, value); }
		public void Write(string valueName, string value) { _writer.Write(valueName, value); }
		public void Write(string valueName, DateTime value) { _writer.Write(valueName, value); }
		public void Write(string valueName, double value) { _writer.Write(valueName, value); }
		public void WriteNull(string valueName) { _writer.WriteNull(valueName); }
		public void WriteArrayStart(string valueName = null) { _writer.WriteArrayStart(valueName); }
		public void Write(long value) { _writer.Write(value); }
		public void Write(int value) { _writer.Write(value); }
		public void Write(bool value) { _writer.Write(value); }
		public void Write(DateTime value) { _writer.Write(value); }
		public void Write(string value) { _writer.Write(value); }
		public void Write(IChannelFeed feed) { _writer.Write(feed); }
		public void WriteNull() { _writer.WriteNull(); }
		public void WriteArrayEnd() { _writer.WriteArrayEnd(); }
		public void WriteElementStart(string elementName = null) { _writer.WriteElementStart(elementName); }
		public void WriteElementEnd() { _writer.WriteElementEnd(); }

		/// <summary>
		/// A named value of any simple type; null is written as null.
		/// </summary>
		public void WriteValue(string valueName, object value)
		{
			// The checks run in order. A boxed value of any other type, such as a decimal or an
			// enum, goes to Write(string) as invariant-culture text, so 1.5m becomes "1.5".
			if (value == null) { WriteNull(valueName); }
			else if (value is string) { Write(valueName, (string)value); }
			else if (value is bool) { Write(valueName, (bool)value); }
			else if (value is int) { Write(valueName, (int)value); }
			else if (value is long) { Write(valueName, (long)value); }
			else if (value is double) { Write(valueName, (double)value); }
			else if (value is DateTime) { Write(valueName, (DateTime)value); }
			else { Write(valueName, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)); }
		}

		/// <summary>
		/// An unnamed value inside an array.
		/// </summary>
		public void WriteArrayValue(object value)
		{
			// The order matches WriteValue except for double. A double, like any other unlisted
			// type, is passed to Write(string) as invariant text, so 2.5 becomes "2.5".
			if (value == null) { WriteNull(); }
			else if (value is string) { Write((string)value); }
			else if (value is bool) { Write((bool)value); }
			else if (value is int) { Write((int)value); }
			else if (value is long) { Write((long)value); }
			else if (value is DateTime) { Write((DateTime)value); }
			else { Write(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)); }
		}

		/// <summary>
		/// A named array with one object per item; a null list is written as null.
		/// </summary>
		public void WriteArrayOfComplexType(string valueName, IEnumerable items)
		{
			// A null list writes a named null, while an empty list writes an empty array.
			if (items == null) { WriteNull(valueName); return; }
			WriteArrayStart(valueName);
			// Each item, null included, goes to the WriteComplexType extension between the array
			// start and end.
			foreach (var item in items) { this.WriteComplexType(item); }
			WriteArrayEnd();
		}
	}
}
