/*
 * Holds one legacy form row: form, tab and row ids, an attributes string, a maximum occurrence
 * count, a process id with options, and LegacyFormCell children. ReadXmlElement fills properties
 * by element name and delegates unknown names to the base. WriteXmlElements writes the base
 * fields, then the scalars, then the cell collection. The copy constructor behind CreateClone
 * copies the scalars and clones the cells. The ProcessId property satisfies IHasProcessId.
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
  [ConfigurationEntity("LegacyFormRow")]
  internal class LegacyFormRow : EntityBase, IHasProcessId
  {
    public LegacyFormRow()
      : base()
    {
      // The -1 holds only until XML supplies a value. A missing ProcessId element keeps -1, while
      // an empty <ProcessId/> sets 0.
      ProcessId = -1;
    }

    public int FormId { get; set; }

    public int FormTabId { get; set; }

    public int FormRowId { get; set; }

    public string Attributes { get; set; }

    public int MaxOccurence { get; set; }

    public int ProcessId { get; set; }

    /// <summary>
    /// These are values for ProcessOptions. This class declares them but never tests ProcessOptions
    /// against them.
    /// </summary>
    public const int ProcessOptionHide = 1;

    public const int ProcessOptionInvert = 2;

    public int ProcessOptions { get; set; }

    public IEntityCollection<LegacyFormCell> Cells
    {
      get;
      set;
    }

    protected override string XmlElementName
    {
      get
      {
        return "LegacyFormRow";
      }
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
      switch (reader.Name)
      {
        case "FormId":
          // Each int case follows one pattern. An empty element yields 0 and Read() moves past it.
          // Otherwise the content is parsed and the reader ends after the end tag.
          if (reader.IsEmptyElement) { FormId = default(int); reader.Read(); } else { FormId = reader.ReadElementContentAsInt(); }
          break;
        case "FormTabId":
          if (reader.IsEmptyElement) { FormTabId = default(int); reader.Read(); } else { FormTabId = reader.ReadElementContentAsInt(); }
          break;
        case "FormRowId":
          if (reader.IsEmptyElement) { FormRowId = default(int); reader.Read(); } else { FormRowId = reader.ReadElementContentAsInt(); }
          break;
        case "Attributes":
          if (reader.IsEmptyElement) { Attributes = string.Empty; reader.Read(); } else { Attributes = reader.ReadElementContentAsString(); }
          break;
        case "MaxOccurence":
          if (reader.IsEmptyElement) { MaxOccurence = default(int); reader.Read(); } else { MaxOccurence = reader.ReadElementContentAsInt(); }
          break;
        case "ProcessId":
          if (reader.IsEmptyElement) { ProcessId = default(int); reader.Read(); } else { ProcessId = reader.ReadElementContentAsInt(); }
          break;
        case "ProcessOptions":
          if (reader.IsEmptyElement) { ProcessOptions = default(int); reader.Read(); } else { ProcessOptions = reader.ReadElementContentAsInt(); }
          break;
        case "LegacyFormCellCollection":
          // The collection is created only when absent, so cells are read into any collection
          // already set.
          if (Cells == null) { Cells = EntityCollection.Create<LegacyFormCell>(); }
          EntityXmlTools.Read(reader, Cells);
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

      writer.WriteStartElement("FormTabId");
      writer.WriteValue(FormTabId);
      writer.WriteEndElement();

      writer.WriteStartElement("FormRowId");
      writer.WriteValue(FormRowId);
      writer.WriteEndElement();

      // Attributes is the only scalar here that may be left out. When it is null, no element is
      // written, and reading such output leaves it null.
      if (Attributes != null)
      {
        writer.WriteStartElement("Attributes");
        writer.WriteValue(Attributes);
        writer.WriteEndElement();
      }

      writer.WriteStartElement("MaxOccurence");
      writer.WriteValue(MaxOccurence);
      writer.WriteEndElement();

      writer.WriteStartElement("ProcessId");
      writer.WriteValue(ProcessId);
      writer.WriteEndElement();

      writer.WriteStartElement("ProcessOptions");
      writer.WriteValue(ProcessOptions);
      writer.WriteEndElement();

      // The cell collection is written after every scalar element.
      EntityXmlTools.Write(writer, Cells);
    }

    protected override object CreateClone()
    {
      return new LegacyFormRow(this);
    }

    protected LegacyFormRow(LegacyFormRow obj)
      : base(obj)
    {
      // The null check runs after base(obj), because base constructors execute before this body.
      if(obj == null) { throw new ArgumentNullException("obj"); }

      FormId = obj.FormId;
      FormTabId = obj.FormTabId;
      FormRowId = obj.FormRowId;
      Attributes = obj.Attributes;
      MaxOccurence = obj.MaxOccurence;
      ProcessId = obj.ProcessId;
      ProcessOptions = obj.ProcessOptions;

      // The copy gets the result of Clone() rather than the source's reference. A null Cells stays
      // null.
      if (obj.Cells != null) { Cells = (IEntityCollection<LegacyFormCell>)obj.Cells.Clone(); }
    }
  }
}
