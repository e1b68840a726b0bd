/*
 * Describes a table by its info area id and name, a deleted marker and its collection of fields.
 * The scalars are child elements of a Table element. The fields sit in a nested FieldCollection
 * element, which EntityXmlTools reads and writes one Field at a time. Cloning copies the scalars
 * and replaces Fields with the collection returned by Clone.
 */
namespace update.Configuration.Entities {
	using System;
	using System.Xml;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("Table")]
	internal class Table : EntityBase {

		#region constructor

		public Table() {
		}

		#endregion
	
	
		#region properties

		public string InfoAreaId { get; set; }

		#endregion
	
		#region properties

		public string InfoAreaName { get; set; }

		#endregion
	
		#region properties

		public bool Deleted { get; set; }

		#endregion
		#region fields

		public FieldCollection Fields { get; set; }

		#endregion

		#region explicit implementation EntityBase

		protected override string XmlElementName {
			get {
				return "Table";
			}
		}

		/// <summary>
		/// Empty string elements give an empty string and an empty Deleted gives false, each
		/// followed by one Read. Names that are not matched here fall through to EntityBase.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader) {
			switch(reader.Name) {

				case "InfoAreaId": {
					if(reader.IsEmptyElement)
					{
						this.InfoAreaId = string.Empty;
						reader.Read();
						}
					else
					{
						this.InfoAreaId = reader.ReadElementContentAsString();
					}
					break;
				}

				case "InfoAreaName": {
					if(reader.IsEmptyElement)
					{
						this.InfoAreaName = string.Empty;
						reader.Read();
						}
					else
					{
						this.InfoAreaName = reader.ReadElementContentAsString();
					}
					break;
				}

				case "Deleted": {
					if(reader.IsEmptyElement)
					{
						this.Deleted = false;
						reader.Read();
						}
					else
					{
						this.Deleted = reader.ReadElementContentAsBoolean();
					}
					break;
				}

				// Fields is created on the first FieldCollection element and reused after that, so
				// EntityXmlTools.Read adds to the same FieldCollection instance each time.
				case "FieldCollection": {
					if(this.Fields == null)
					{
						this.Fields = new FieldCollection();
					}
					EntityXmlTools.Read<Field>(reader, this.Fields);
					break;
				}

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// InfoAreaId and InfoAreaName are left out when null, while Deleted is always written. The
		/// fields are written after all scalar elements, which keeps the nested collection at the
		/// end of the element.
		/// </summary>
		protected override void WriteXmlElements(XmlWriter writer) {
			base.WriteXmlElements(writer);

			if(this.InfoAreaId != null) {
				writer.WriteStartElement("InfoAreaId");
				writer.WriteValue(this.InfoAreaId);
				writer.WriteEndElement();
			}

			if(this.InfoAreaName != null) {
				writer.WriteStartElement("InfoAreaName");
				writer.WriteValue(this.InfoAreaName);
				writer.WriteEndElement();
			}

				writer.WriteStartElement("Deleted");
				writer.WriteValue(this.Deleted);
				writer.WriteEndElement();

				EntityXmlTools.Write<Field>(writer, this.Fields);

		}

		#endregion

		#region ICloneable

		protected override object CreateClone()
		{
		    return new Table(this);
		}

		protected Table(Table obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

				this.InfoAreaId = obj.InfoAreaId;
				this.InfoAreaName = obj.InfoAreaName;
				this.Deleted = obj.Deleted;

			// The copy gets its own FieldCollection from Clone instead of the source's reference.
			// A null Fields stays null.
			if(obj.Fields != null) {
				this.Fields = (FieldCollection)obj.Fields.Clone();
			}
		}

		#endregion
	}
}
