/*
 * Holds one form control during legacy conversion and turns it into a FormItem contract. Its
 * options and data bindings are DictionaryObjects that write themselves as XML, and these are
 * serialized into RawXmlString fragments. The binding's shape depends on how many bindings were
 * added: none, one element, or an array wrapper. Serialization runs on every ToFormItem call and
 * changes a lone binding's root element and namespace.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using update.Configuration.Contracts;
using update.Lib.Collections;
using update.Lib.Contracts.Xml;

namespace update.Configuration.UnitServices.LegacyFormConversion
{
    internal class NewFormItem
    {
        public NewFormItem()
        {
            // Options is given the same client namespace and "item" name that ToFormItem later
            // assigns to a single binding, so both serialize under matching root settings.
            this.Options = new DictionaryObject("http://schema.vendor.example/configuration/client", "item");
            this.Bindings = new List<DictionaryObject>();
            this.Events = new List<FormEvent>();
            this.DomElementAttributes = new Dictionary<string, string>();
            this.StyleAttributes = new Dictionary<string, string>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so that every collection exists before the
        /// identifying fields are set.
        /// </summary>
        public NewFormItem(string itemId, FormItemType itemType, string typeName) : this()
        {
            this.ItemId = itemId;
            this.ItemType = itemType;
            this.Type = typeName;
        }

        public string ItemId { get; set; }
        public FormItemType ItemType { get; set; }
        public string Type { get; set; }
        public DictionaryObject Options { get; private set; }
        public IList<DictionaryObject> Bindings { get; private set; }
        public IList<FormEvent> Events { get; set; }
        public string CssClass { get; set; }
        public IDictionary<string, string> DomElementAttributes { get; set; }
        public IDictionary<string, string> StyleAttributes { get; set; }

        public FormItem ToFormItem()
        {
            RawXmlString binding;
            // The binding count decides the XML. Zero bindings leave Binding null. One binding is
            // written on its own. Two or more, for example three, are written as a single array
            // wrapper element holding three children.
            switch (this.Bindings.Count)
            {
                case 0:
                    binding = null;
                    break;

                case 1:
                    // This changes the stored binding itself, so its root name and namespace stay
                    // changed after the call returns.
                    this.Bindings[0].RootElementName = "item";
                    this.Bindings[0].DefaultNamespace = "http://schema.vendor.example/configuration/client";
                    binding = Serialize(this.Bindings[0]);
                    break;

                default:
                    binding = Serialize("item", "array", this.Bindings);
                    break;
            }

            return new FormItem()
            {
                ItemId = this.ItemId,
                ItemType = this.ItemType,
                Type = this.Type,

                Options = Serialize(this.Options),
                Binding = binding,
                Events = this.Events.ToArray(),
                DomElementAttributes = this.DomElementAttributes.Select(kv => new FormAttribute(kv.Key, kv.Value)).ToArray(),
                StyleAttributes = this.StyleAttributes.Select(kv => new FormAttribute(kv.Key, kv.Value)).ToArray(),
            };
        }

        public override string ToString()
        {
            // Gives the item type, the id, and then the type name, formatted with the current
            // culture.
            return string.Format(CultureInfo.CurrentCulture, "{0} {1} : {2}", this.ItemType, this.ItemId, this.Type);
        }

        /// <summary>
        /// Writes a fragment with no XML declaration, so the result can be placed inside other XML.
        /// The writer is disposed before the builder is read, which flushes any buffered output
        /// into the string.
        /// </summary>
        private static RawXmlString Serialize(IXmlSerializable dictionary)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true,
                ConformanceLevel = ConformanceLevel.Fragment
            };
            using (XmlWriter writer = XmlWriter.Create(sb, xmlWriterSettings))
            {
                dictionary.WriteXml(writer);
            }

            return new RawXmlString(sb.ToString());
        }

        /// <summary>
        /// Wraps several serializable objects in one element, marks it with a type attribute, and
        /// writes each object inside it in enumeration order.
        /// </summary>
        private static RawXmlString Serialize(string elementName, string type, IEnumerable<IXmlSerializable> list)
        {
            StringBuilder result = new StringBuilder();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
            {
                OmitXmlDeclaration = true,
                ConformanceLevel = ConformanceLevel.Fragment
            };
            using (XmlWriter writer = XmlWriter.Create(result, xmlWriterSettings))
            {
                writer.WriteStartElement(elementName, "http://schema.vendor.example/configuration/client");
                writer.WriteAttributeString("type", type);
                // Sets the client namespace as the default namespace on the wrapper element, using
                // the same value the element was started with.
                writer.WriteAttributeString("xmlns", "http://schema.vendor.example/configuration/client");
                foreach (var item in list)
                {
                    item.WriteXml(writer);
                }
                writer.WriteEndElement();
            }

            return new RawXmlString(result.ToString());
        }
    }
}
