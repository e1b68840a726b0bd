/*
 * Reads and writes the merge flag and option collection described below, cloning the collection on
 * copy. ReadXmlElement handles the flag and the WebConfigSpecialOptionCollection element and hands
 * any other name to the base. The protected copy constructor behind CreateClone copies the flag
 * and clones the options.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;


using update.Lib;

using update.Configuration.Contracts;



namespace update.Configuration.Entities
{
  /// <summary>
  /// Configuration record for one web-config option type, holding its options as a child
  /// collection and whether they are merged with those of the parent configurations.
  /// </summary>
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
  [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
  [ConfigurationEntity("WebConfigSpecialType")]
  internal class WebConfigSpecialType : EntityBase
  {
    public bool MergeWithParents { get; set; }

    public WebConfigSpecialType()
      : base()
    {
    }

    public IEntityCollection<WebConfigSpecialOption> Options
    {
      get;
      set;
    }

    protected override string XmlElementName
    {
      get
      {
        return "WebConfigSpecialType";
      }
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
      switch (reader.Name)
      {
        case "MergeWithParents":
          // An empty <MergeWithParents/> means false, the same as a new instance. Otherwise
          // ReadElementContentAsBoolean accepts the XML Schema forms true, false, 1 and 0, and
          // throws on other text.
          if (reader.IsEmptyElement)
          {
            MergeWithParents = false;
            reader.Read();
          }
          else
          {
            MergeWithParents = reader.ReadElementContentAsBoolean();
          }
          break;
        case "WebConfigSpecialOptionCollection":
          // Options is created only when absent, so an existing collection receives the read
          // options.
          if (Options == null) { Options = EntityCollection.Create<WebConfigSpecialOption>(); }
          EntityXmlTools.Read(reader, Options);
          break;
        default:
          base.ReadXmlElement(reader);
          break;
      }
    }

    protected override void WriteXmlElements(XmlWriter writer)
    {
      // Base fields are written before the merge flag and the options collection.
      base.WriteXmlElements(writer);
      writer.WriteStartElement("MergeWithParents");
      // WriteValue(bool) emits the lowercase literal true or false, which the boolean read above
      // accepts.
      writer.WriteValue(MergeWithParents);
      writer.WriteEndElement();

      EntityXmlTools.Write(writer, Options);
    }

    protected override object CreateClone()
    {
      return new WebConfigSpecialType(this);
    }

    protected WebConfigSpecialType(WebConfigSpecialType obj)
      : base(obj)
    {
      if(obj == null) { throw new ArgumentNullException("obj"); }

      MergeWithParents = obj.MergeWithParents;
      // The flag is copied by value, and Options receives the result of Clone(). A null collection
      // stays null.
      if (obj.Options != null) { Options = (IEntityCollection<WebConfigSpecialOption>)obj.Options.Clone(); }
    }
  }
}
