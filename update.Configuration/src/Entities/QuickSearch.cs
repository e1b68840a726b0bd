/*
 * Holds a quick-search configuration: a process id and a collection of QuickSearchEntry children,
 * serialized under DefaultName. Reading dispatches on element name. Writing emits the base fields,
 * then ProcessId, then the entries. The copy constructor behind CreateClone copies ProcessId and
 * clones the entries. Unlike LegacyFormRow and TreeViewNode, it does not declare IHasProcessId.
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
  [ConfigurationEntity("QuickSearch")]
  internal class QuickSearch : EntityBase
  {
    public const string DefaultName = "QuickSearch";

    public QuickSearch()
      : base()
    {
      // A missing ProcessId element keeps -1, while an empty one sets 0.
      ProcessId = -1;
    }

    public int ProcessId { get; set; }

    public IEntityCollection<QuickSearchEntry> Entries
    {
      get;
      set;
    }

    protected override string XmlElementName
    {
      get
      {
        // The constant doubles as the XML element name, so changing DefaultName changes the
        // serialized form.
        return QuickSearch.DefaultName;
      }
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
      switch (reader.Name)
      {
        case "ProcessId":
          if (reader.IsEmptyElement) { ProcessId = default(int); reader.Read(); } else { ProcessId = reader.ReadElementContentAsInt(); }
          break;
        case "QuickSearchEntryCollection":
          // The collection is created only when absent, so entries are read into an existing
          // collection.
          if (Entries == null) { Entries = EntityCollection.Create<QuickSearchEntry>(); }
          EntityXmlTools.Read(reader, Entries);
          break;
        default:
          base.ReadXmlElement(reader);
          break;
      }
    }

    protected override void WriteXmlElements(XmlWriter writer)
    {
      base.WriteXmlElements(writer);

      writer.WriteStartElement("ProcessId");
      writer.WriteValue(ProcessId);
      writer.WriteEndElement();

      EntityXmlTools.Write(writer, Entries);
    }

    protected override object CreateClone()
    {
      return new QuickSearch(this);
    }

    protected QuickSearch(QuickSearch obj)
      : base(obj)
    {
      if(obj == null) { throw new ArgumentNullException("obj"); }

      ProcessId = obj.ProcessId;

      if (obj.Entries != null) { Entries = (IEntityCollection<QuickSearchEntry>)obj.Entries.Clone(); }
    }
  }
}
