/*
 * Writes forms, their items, events, and DOM and style attributes to an IChannelWriter. The option
 * and binding blocks of forms and items are stored as raw XML and converted through WriteFromXml.
 * The form passes the same options object to every item, so text replacement for viewing applies
 * throughout. Empty arrays and default enum values are left out.
 */
namespace update.Configuration.Web.Extensions
{
	using System.IO;
	using System.Xml;
	using update.Configuration.Contracts;
	using update.Configuration.Lib;
	using update.Lib.Contracts.Xml;
	using update.Web.Base.Contracts.Channels;
	using update.Web.Base.Extensions;

	public static class FormExtensions
	{
		/// <summary>
		/// Writes the form with its options, items, events and attributes. For viewing, text
		/// references such as {TXT_group_1} in the raw XML are replaced by the configuration's
		/// texts; for designing they are written as stored.
		/// </summary>
		public static void Feed(this Form form, IConfiguration config, IChannelWriter writer, string elementName, FormFeedTarget target)
		{
			// For any target other than View the options are null, which leaves WriteFromXml's
			// default handling in place.
			WriteToChannelFromXmlOptions writeFromXmlOptions = target == FormFeedTarget.View
				? new WriteToChannelFromXmlOptions { StringProcessor = text => ExpressionTools.Replace(config, text, true) }
				: null;
			writer.WriteElementStart(elementName);
			writer.Write("unitId", form.UnitId);
			writer.Write("name", form.Name);
			// Only the option and binding blocks receive the string processor; events and
			// attributes are written as stored.
			form.Options.Feed("options", writer, writeFromXmlOptions);
			if (form.Items != null && form.Items.Length != 0)
			{
				writer.WriteArrayStart("items");
				foreach (FormItem item in form.Items)
				{
					item.Feed(writer, "item", writeFromXmlOptions);
				}
				writer.WriteArrayEnd();
			}
			if (form.Events != null && form.Events.Length != 0)
			{
				writer.WriteArrayStart("events");
				foreach (FormEvent @event in form.Events)
				{
					@event.Feed(writer, "event");
				}
				writer.WriteArrayEnd();
			}
			if (form.DomElementAttributes != null && form.DomElementAttributes.Length != 0)
			{
				// DOM attributes go under "attr" and style attributes under "css", each as one
				// object keyed by attribute key.
				form.DomElementAttributes.Feed(writer, "attr");
			}
			if (form.StyleAttributes != null && form.StyleAttributes.Length != 0)
			{
				form.StyleAttributes.Feed(writer, "css");
			}
			writer.WriteElementEnd();
		}

		public static void Feed(this FormItem formItem, IChannelWriter writer, string elementName, WriteToChannelFromXmlOptions writeFromXmlOptions)
		{
			writer.WriteElementStart(elementName);
			writer.Write("itemId", formItem.ItemId);
			// itemType and processState are written as names, and only when they are not None or
			// Undefined; a negative ProcessId is also left out.
			if (formItem.ItemType != FormItemType.None)
			{
				writer.Write("itemType", formItem.ItemType.ToString());
			}
			writer.Write("type", formItem.Type);
			if (formItem.ProcessState != ProcessState.Undefined)
			{
				writer.Write("processState", formItem.ProcessState.ToString());
			}
			formItem.Options.Feed("options", writer, writeFromXmlOptions);
			formItem.Binding.Feed("binding", writer, writeFromXmlOptions);
			if (formItem.Events != null && formItem.Events.Length != 0)
			{
				writer.WriteArrayStart("events");
				foreach (FormEvent @event in formItem.Events)
				{
					@event.Feed(writer, "event");
				}
				writer.WriteArrayEnd();
			}
			if (formItem.ProcessId >= 0)
			{
				writer.Write("processId", formItem.ProcessId);
			}
			if (formItem.DomElementAttributes != null && formItem.DomElementAttributes.Length != 0)
			{
				formItem.DomElementAttributes.Feed(writer, "attr");
			}
			if (formItem.StyleAttributes != null && formItem.StyleAttributes.Length != 0)
			{
				formItem.StyleAttributes.Feed(writer, "css");
			}
			writer.WriteElementEnd();
		}

		public static void Feed(this RawXmlString raw, string valueName, IChannelWriter writer, WriteToChannelFromXmlOptions writeFromXmlOptions)
		{
			// A null or empty XML string writes nothing, so no key appears for it.
			if (raw == null || string.IsNullOrEmpty(raw.Xml))
			{
				return;
			}
			// The XML is read from the string through a new XmlReader, and both readers are
			// disposed once WriteFromXml returns or throws.
			using (StringReader reader = new StringReader(raw.Xml))
			using (XmlReader xmlReader = XmlReader.Create(reader))
			{
				update.Web.Base.Extensions.ChannelWriterExtensions.WriteFromXml(writer, valueName, xmlReader, writeFromXmlOptions);
			}
		}

		public static void Feed(this FormEvent formEvent, IChannelWriter writer, string namespaceName)
		{
			writer.WriteElementStart(namespaceName);
			writer.Write("eventName", formEvent.EventName);
			// The handler type goes out as its ToString text.
			writer.Write("handlerType", formEvent.HandlerType.ToString());
			writer.Write("handler", formEvent.Handler);
			writer.WriteElementEnd();
		}

		public static void Feed(this FormAttribute[] attributes, IChannelWriter writer, string elementName)
		{
			writer.WriteElementStart(elementName);
			// Each attribute key becomes a property name. The array must be non-null; both callers
			// above check this first.
			foreach (FormAttribute formAttribute in attributes)
			{
				writer.Write(formAttribute.Key, formAttribute.Value);
			}
			writer.WriteElementEnd();
		}
	}
}
