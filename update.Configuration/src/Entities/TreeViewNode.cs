/*
 * Holds one tree view node: its tree and node ids, a parent node id, a table id, row limit, flags,
 * text ids, link id, process id, and several menu, form, widget, filter, sort and relation
 * strings. The constructor presets TableId, TextGroupId, TextId and ProcessId to -1.
 * ReadXmlElement assigns the property whose name matches the current element and passes unknown
 * names to the base. WriteXmlElements writes the base fields, then every int and each non-null
 * string in a fixed order. The copy constructor behind CreateClone copies every field.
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
  [ConfigurationEntity("TreeViewNode")]
  internal class TreeViewNode : EntityBase, IHasProcessId
  {
    /// <summary>
    /// These four start at -1, while the other int properties start at 0. A node built in code
    /// therefore differs from one read from XML with empty elements, where each of these becomes 0.
    /// </summary>
    public TreeViewNode()
      : base()
    {
      TableId = -1;
      TextGroupId = -1;
      TextId = -1;
      ProcessId = -1;
    }

    /// <summary>
    /// TreeViewId and TreeViewNodeId have no constructor default, so they start at 0.
    /// </summary>
    public int TreeViewId { get; set; }

    public int TreeViewNodeId { get; set; }

    /// <summary>
    /// These are named TableId values, distinct from the constructor's -1 and from 0. This class
    /// only declares them and never compares TableId with them.
    /// </summary>
    public const int TableIdParent = -1001;

    public const int TableIdChildren = -1002;

    public int TableId { get; set; }

    public string MenuName { get; set; }

    /// <summary>
    /// This is stored as a plain int. This class never checks that it names an existing node or
    /// differs from TreeViewNodeId.
    /// </summary>
    public int ParentTreeViewNodeId { get; set; }

    /// <summary>
    /// MaxRows starts at 0 and is stored as given, with no limit enforced here.
    /// </summary>
    public int MaxRows { get; set; }

    public string RootMenuName { get; set; }

    /// <summary>
    /// Flags is read and written as a plain int, and no bit in it is interpreted in this class.
    /// </summary>
    public int Flags { get; set; }

    public string TableCaptionName { get; set; }

    public string SortInfo { get; set; }

    public string RelationName { get; set; }

    public int TextGroupId { get; set; }

    public int TextId { get; set; }

    public string ExpandName { get; set; }

    public string FilterName { get; set; }

    public int LinkId { get; set; }

    public string SearchAndListName { get; set; }

    public string RecordWidget { get; set; }

    public string InfoAreaWidget { get; set; }

    public string RecordFormName { get; set; }

    public string InfoAreaFormName { get; set; }

    /// <summary>
    /// This property implements IHasProcessId.
    /// </summary>
    public int ProcessId { get; set; }

    public string FilterNameInfoArea { get; set; }

    protected override string XmlElementName
    {
      get
      {
        return "TreeViewNode";
      }
    }

    /// <summary>
    /// Expects the reader on one child element. The switch matches reader.Name by exact,
    /// case-sensitive comparison, so a name differing only in case falls through to the base.
    /// </summary>
    protected override void ReadXmlElement(XmlReader reader)
    {
      switch (reader.Name)
      {
        case "TreeViewId":
          // Each int case follows one pattern. An empty element gives 0 via default(int), and
          // Read() steps past it. Otherwise ReadElementContentAsInt parses the text and consumes
          // through the end tag, so both branches leave the reader after the element.
          if (reader.IsEmptyElement) { TreeViewId = default(int); reader.Read(); } else { TreeViewId = reader.ReadElementContentAsInt(); }
          break;
        case "TreeViewNodeId":
          if (reader.IsEmptyElement) { TreeViewNodeId = default(int); reader.Read(); } else { TreeViewNodeId = reader.ReadElementContentAsInt(); }
          break;
        case "TableId":
          // For example, with no TableId element the constructor's -1 remains. An empty <TableId/>
          // gives 0, and <TableId>-1001</TableId> gives TableIdParent.
          if (reader.IsEmptyElement) { TableId = default(int); reader.Read(); } else { TableId = reader.ReadElementContentAsInt(); }
          break;
          case "MenuName":
            // Each string case follows one pattern. An empty element yields string.Empty rather
            // than null, so a later write emits the element again instead of omitting it.
            if(reader.IsEmptyElement) { MenuName = string.Empty; reader.Read(); } else { MenuName = reader.ReadElementContentAsString();}
          break;
        case "ParentTreeViewNodeId":
          if (reader.IsEmptyElement) { ParentTreeViewNodeId = default(int); reader.Read(); } else { ParentTreeViewNodeId = reader.ReadElementContentAsInt(); }
          break;
        case "MaxRows":
          if (reader.IsEmptyElement) { MaxRows = default(int); reader.Read(); } else { MaxRows = reader.ReadElementContentAsInt(); }
          break;
          case "RootMenuName":
            if(reader.IsEmptyElement) { RootMenuName = string.Empty; reader.Read(); } else { RootMenuName = reader.ReadElementContentAsString();}
          break;
        case "Flags":
          if (reader.IsEmptyElement) { Flags = default(int); reader.Read(); } else { Flags = reader.ReadElementContentAsInt(); }
          break;
          case "TableCaptionName":
            if(reader.IsEmptyElement) { TableCaptionName = string.Empty; reader.Read(); } else { TableCaptionName = reader.ReadElementContentAsString();}
          break;
          case "SortInfo":
            if(reader.IsEmptyElement) { SortInfo = string.Empty; reader.Read(); } else { SortInfo = reader.ReadElementContentAsString();}
          break;
          case "RelationName":
            if(reader.IsEmptyElement) { RelationName = string.Empty; reader.Read(); } else { RelationName = reader.ReadElementContentAsString();}
          break;
        case "TextGroupId":
          // TextGroupId and TextId, like TableId, keep -1 when their element is missing but become
          // 0 when it is empty.
          if (reader.IsEmptyElement) { TextGroupId = default(int); reader.Read(); } else { TextGroupId = reader.ReadElementContentAsInt(); }
          break;
        case "TextId":
          if (reader.IsEmptyElement) { TextId = default(int); reader.Read(); } else { TextId = reader.ReadElementContentAsInt(); }
          break;
          case "ExpandName":
            if(reader.IsEmptyElement) { ExpandName = string.Empty; reader.Read(); } else { ExpandName = reader.ReadElementContentAsString();}
          break;
          case "FilterName":
            if(reader.IsEmptyElement) { FilterName = string.Empty; reader.Read(); } else { FilterName = reader.ReadElementContentAsString();}
          break;
        case "LinkId":
          if (reader.IsEmptyElement) { LinkId = default(int); reader.Read(); } else { LinkId = reader.ReadElementContentAsInt(); }
          break;
          case "SearchAndListName":
            if(reader.IsEmptyElement) { SearchAndListName = string.Empty; reader.Read(); } else { SearchAndListName = reader.ReadElementContentAsString();}
          break;
          case "RecordWidget":
            if(reader.IsEmptyElement) { RecordWidget = string.Empty; reader.Read(); } else { RecordWidget = reader.ReadElementContentAsString();}
          break;
          case "InfoAreaWidget":
            if(reader.IsEmptyElement) { InfoAreaWidget = string.Empty; reader.Read(); } else { InfoAreaWidget = reader.ReadElementContentAsString();}
          break;
          case "RecordFormName":
            if(reader.IsEmptyElement) { RecordFormName = string.Empty; reader.Read(); } else { RecordFormName = reader.ReadElementContentAsString();}
          break;
          case "InfoAreaFormName":
            if(reader.IsEmptyElement) { InfoAreaFormName = string.Empty; reader.Read(); } else { InfoAreaFormName = reader.ReadElementContentAsString();}
          break;
        case "ProcessId":
          // ProcessId keeps the constructor's -1 only when its element is missing.
          if (reader.IsEmptyElement) { ProcessId = default(int); reader.Read(); } else { ProcessId = reader.ReadElementContentAsInt(); }
          break;
          case "FilterNameInfoArea":
            if(reader.IsEmptyElement) { FilterNameInfoArea = string.Empty; reader.Read(); } else { FilterNameInfoArea = reader.ReadElementContentAsString();}
          break;
        default:
          // Any other element name is handed to the base implementation.
          base.ReadXmlElement(reader);
          break;
      }
    }

    /// <summary>
    /// Base elements come first, then this node's fields in declaration order. The ints are written
    /// unconditionally, so reading the output back reproduces them, including any -1 defaults.
    /// </summary>
    protected override void WriteXmlElements(XmlWriter writer)
    {
      base.WriteXmlElements(writer);

      writer.WriteStartElement("TreeViewId");
      writer.WriteValue(TreeViewId);
      writer.WriteEndElement();

      writer.WriteStartElement("TreeViewNodeId");
      writer.WriteValue(TreeViewNodeId);
      writer.WriteEndElement();

      writer.WriteStartElement("TableId");
      writer.WriteValue(TableId);
      writer.WriteEndElement();

      // Each string is written only when it is non-null. A null MenuName produces no element, and
      // reading the output back leaves MenuName null. string.Empty is still written and reads back
      // as string.Empty.
      if (MenuName != null)
      {
        writer.WriteStartElement("MenuName");
        writer.WriteValue(MenuName);
        writer.WriteEndElement();
      }

      writer.WriteStartElement("ParentTreeViewNodeId");
      writer.WriteValue(ParentTreeViewNodeId);
      writer.WriteEndElement();

      writer.WriteStartElement("MaxRows");
      writer.WriteValue(MaxRows);
      writer.WriteEndElement();

      if (RootMenuName != null)
      {
        writer.WriteStartElement("RootMenuName");
        writer.WriteValue(RootMenuName);
        writer.WriteEndElement();
      }

      writer.WriteStartElement("Flags");
      writer.WriteValue(Flags);
      writer.WriteEndElement();

      if (TableCaptionName != null)
      {
        writer.WriteStartElement("TableCaptionName");
        writer.WriteValue(TableCaptionName);
        writer.WriteEndElement();
      }

      if (SortInfo != null)
      {
        writer.WriteStartElement("SortInfo");
        writer.WriteValue(SortInfo);
        writer.WriteEndElement();
      }

      if (RelationName != null)
      {
        writer.WriteStartElement("RelationName");
        writer.WriteValue(RelationName);
        writer.WriteEndElement();
      }

      writer.WriteStartElement("TextGroupId");
      writer.WriteValue(TextGroupId);
      writer.WriteEndElement();

      writer.WriteStartElement("TextId");
      writer.WriteValue(TextId);
      writer.WriteEndElement();

      if (ExpandName != null)
      {
        writer.WriteStartElement("ExpandName");
        writer.WriteValue(ExpandName);
        writer.WriteEndElement();
      }

      if (FilterName != null)
      {
        writer.WriteStartElement("FilterName");
        writer.WriteValue(FilterName);
        writer.WriteEndElement();
      }

      writer.WriteStartElement("LinkId");
      writer.WriteValue(LinkId);
      writer.WriteEndElement();

      if (SearchAndListName != null)
      {
        writer.WriteStartElement("SearchAndListName");
        writer.WriteValue(SearchAndListName);
        writer.WriteEndElement();
      }

      if (RecordWidget != null)
      {
        writer.WriteStartElement("RecordWidget");
        writer.WriteValue(RecordWidget);
        writer.WriteEndElement();
      }

      if (InfoAreaWidget != null)
      {
        writer.WriteStartElement("InfoAreaWidget");
        writer.WriteValue(InfoAreaWidget);
        writer.WriteEndElement();
      }

      if (RecordFormName != null)
      {
        writer.WriteStartElement("RecordFormName");
        writer.WriteValue(RecordFormName);
        writer.WriteEndElement();
      }

      if (InfoAreaFormName != null)
      {
        writer.WriteStartElement("InfoAreaFormName");
        writer.WriteValue(InfoAreaFormName);
        writer.WriteEndElement();
      }

      writer.WriteStartElement("ProcessId");
      writer.WriteValue(ProcessId);
      writer.WriteEndElement();

      if (FilterNameInfoArea != null)
      {
        writer.WriteStartElement("FilterNameInfoArea");
        writer.WriteValue(FilterNameInfoArea);
        writer.WriteEndElement();
      }
    }

    /// <summary>
    /// Returns a new node built by the copy constructor. There is no child collection to clone
    /// here.
    /// </summary>
    protected override object CreateClone()
    {
      return new TreeViewNode(this);
    }

    protected TreeViewNode(TreeViewNode obj)
      : base(obj)
    {
      // The null check runs after base(obj) has already received the argument, since the base
      // constructor executes first.
      if(obj == null) { throw new ArgumentNullException("obj"); }

      // Plain assignment is enough for every field. Ints are values and strings are immutable, so
      // sharing the string references with the source cannot let a change to one show in the
      // other.
      TreeViewId = obj.TreeViewId;
      TreeViewNodeId = obj.TreeViewNodeId;
      TableId = obj.TableId;
      MenuName = obj.MenuName;
      ParentTreeViewNodeId = obj.ParentTreeViewNodeId;
      MaxRows = obj.MaxRows;
      RootMenuName = obj.RootMenuName;
      Flags = obj.Flags;
      TableCaptionName = obj.TableCaptionName;
      SortInfo = obj.SortInfo;
      RelationName = obj.RelationName;
      TextGroupId = obj.TextGroupId;
      TextId = obj.TextId;
      ExpandName = obj.ExpandName;
      FilterName = obj.FilterName;
      LinkId = obj.LinkId;
      SearchAndListName = obj.SearchAndListName;
      RecordWidget = obj.RecordWidget;
      InfoAreaWidget = obj.InfoAreaWidget;
      RecordFormName = obj.RecordFormName;
      InfoAreaFormName = obj.InfoAreaFormName;
      ProcessId = obj.ProcessId;
      FilterNameInfoArea = obj.FilterNameInfoArea;
    }
  }
}
