/*
 * Holds a form id, item id, event id, event name, handler type and handler, and moves them to and
 * from XML and clones. ReadXmlElement picks the property whose name matches the current element
 * and passes unknown names to the base. WriteXmlElements writes the base fields first, then each
 * property in declaration order. The protected copy constructor behind CreateClone duplicates
 * every field.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;


using update.Lib;

using update.Configuration.Contracts;



namespace update.Configuration.Entities
{
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  [ConfigurationEntity("FormEvent")]
  internal class FormEvent : EntityBase
  {
    public FormEvent()
      : base()
    {
    }

    public int FormId { get; set; }

    public int ItemId { get; set; }

    public int EventId { get; set; }

    public string EventName { get; set; }

    public int HandlerType { get; set; }

    public string Handler { get; set; }

    protected override string XmlElementName
    {
      get
      {
        return "FormEvent";
      }
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
      switch (reader.Name)
      {
        case "FormId":
          // Each int case works the same way. An empty element such as <FormId/> yields 0, and
          // reader.Read() steps past it. Otherwise ReadElementContentAsInt parses the text and
          // consumes through the end tag, so either branch leaves the reader after the element.
          // Text that is not a number throws.
          if (reader.IsEmptyElement) { FormId = default(int); reader.Read(); } else { FormId = reader.ReadElementContentAsInt(); }
          break;
        case "ItemId":
          if (reader.IsEmptyElement) { ItemId = default(int); reader.Read(); } else { ItemId = reader.ReadElementContentAsInt(); }
          break;
        case "EventId":
          if (reader.IsEmptyElement) { EventId = default(int); reader.Read(); } else { EventId = reader.ReadElementContentAsInt(); }
          break;
          case "EventName":
            // An empty element gives string.Empty, not null. An EventName element that is missing
            // leaves the property at null on a new instance.
            if(reader.IsEmptyElement) { EventName = string.Empty; reader.Read(); } else { EventName = reader.ReadElementContentAsString();}
          break;
          case "HandlerType":
            if(reader.IsEmptyElement) { HandlerType = default(int); reader.Read(); } else { HandlerType = reader.ReadElementContentAsInt(); }
          break;
          case "Handler":
            if(reader.IsEmptyElement) { Handler = string.Empty; reader.Read(); } else { Handler = reader.ReadElementContentAsString();}
          break;
        default:
          base.ReadXmlElement(reader);
          break;
      }
    }

    protected override void WriteXmlElements(XmlWriter writer)
    {
      base.WriteXmlElements(writer);

      writer.WriteStartElement("FormId");
      writer.WriteValue(FormId);
      writer.WriteEndElement();

      writer.WriteStartElement("ItemId");
      writer.WriteValue(ItemId);
      writer.WriteEndElement();

      writer.WriteStartElement("EventId");
      writer.WriteValue(EventId);
      writer.WriteEndElement();

      // Null strings are skipped, so reading this output back leaves EventName null. The int
      // fields are always written.
      if (EventName != null)
      {
        writer.WriteStartElement("EventName");
        writer.WriteValue(EventName);
        writer.WriteEndElement();
      }

      writer.WriteStartElement("HandlerType");
      writer.WriteValue(HandlerType);
      writer.WriteEndElement();

      if (Handler != null)
      {
        writer.WriteStartElement("Handler");
        writer.WriteValue(Handler);
        writer.WriteEndElement();
      }
    }

    /// <summary>
    /// Returns a copy built by the protected copy constructor below.
    /// </summary>
    protected override object CreateClone()
    {
      return new FormEvent(this);
    }

    protected FormEvent(FormEvent obj)
      : base(obj)
    {
      if(obj == null) { throw new ArgumentNullException("obj"); }

      FormId = obj.FormId;
      ItemId = obj.ItemId;
      EventId = obj.EventId;
      EventName = obj.EventName;
      HandlerType = obj.HandlerType;
      Handler = obj.Handler;
    }
  }
}
