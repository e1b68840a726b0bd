/*
 * Keeps a form's configuration as a collection of FormItem children and moves it to and from XML,
 * with cloning. Reading fills Items from a FormItemCollection element and hands other element
 * names to the base. Writing emits the base fields and then the collection. Copying clones the
 * collection instead of sharing the source's reference.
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
  [ConfigurationEntity("Form")]
  internal class Form : EntityBase
  {
    public Form()
      : base()
    {
    }

    public IEntityCollection<FormItem> Items
    {
      get;
      set;
    }

    protected override string XmlElementName
    {
      get
      {
        return "Form";
      }
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
      switch (reader.Name)
      {
        case "FormItemCollection":
          // The collection is created only when absent, so an instance that already has one reads
          // into it rather than replacing it.
          if (Items == null) { Items = EntityCollection.Create<FormItem>(); }
          EntityXmlTools.Read(reader, Items);
          break;
        default:
          base.ReadXmlElement(reader);
          break;
      }
    }

    protected override void WriteXmlElements(XmlWriter writer)
    {
      base.WriteXmlElements(writer);

      EntityXmlTools.Write(writer, Items);
    }

    protected override object CreateClone()
    {
      return new Form(this);
    }

    protected Form(Form obj)
      : base(obj)
    {
      if(obj == null) { throw new ArgumentNullException("obj"); }

      // A null Items stays null in the copy.
      if (obj.Items != null) { Items = (IEntityCollection<FormItem>)obj.Items.Clone(); }
    }
  }
}
