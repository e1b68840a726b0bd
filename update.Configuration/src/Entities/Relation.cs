/*
 * Describes a link from one table to another: the source table id, the related table id, an
 * integer relation type, a link id and a link name. The values go to and from XML as child
 * elements of a Relation element, and EntityBase handles any element it does not know. The copy
 * constructor supports CreateClone, so callers can change a copied relation without touching the
 * original.
 */
namespace update.Configuration.Entities {
	using System;
	using System.Xml;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("Relation")]
	internal class Relation : EntityBase {

		#region constructor

		public Relation() {
		}

		#endregion
	
	
		#region properties

		public int TableId { get; set; }

		#endregion
	
		#region properties

		public int RelatedTableId { get; set; }

		#endregion
	
		#region properties

		public int RelationType { get; set; }

		#endregion
	
		#region properties

		public int LinkId { get; set; }

		#endregion
		#region properties

		public string LinkName { get; set; }

		#endregion
	
		#region explicit implementation BUPersistence

		protected override string XmlElementName {
			get {
				return "Relation";
			}
		}

		/// <summary>
		/// Reads one child element per call. Empty integer elements give 0 and an empty LinkName
		/// gives an empty string, with Read stepping past the self-closing tag. A filled element is
		/// consumed by ReadElementContentAs*, which leaves the reader on the next sibling.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader) {
			switch(reader.Name) {

				case "TableId": {
					if(reader.IsEmptyElement)
					{
						this.TableId = 0;
						reader.Read();
						}
					else
					{
						this.TableId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "RelatedTableId": {
					if(reader.IsEmptyElement)
					{
						this.RelatedTableId = 0;
						reader.Read();
						}
					else
					{
						this.RelatedTableId = reader.ReadElementContentAsInt();
					}
					break;
				}

				// RelationType is parsed as a plain int, so a value such as 2147483648, which is
				// outside the Int32 range, throws instead of wrapping around.
				case "RelationType": {
					if(reader.IsEmptyElement)
					{
						this.RelationType = 0;
						reader.Read();
						}
					else
					{
						this.RelationType = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "LinkId": {
					if(reader.IsEmptyElement)
					{
						this.LinkId = 0;
						reader.Read();
						}
					else
					{
						this.LinkId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "LinkName": {
					if(reader.IsEmptyElement)
					{
						this.LinkName = string.Empty;
						reader.Read();
						}
					else
					{
						this.LinkName = reader.ReadElementContentAsString();
					}
					break;
				}

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// All four integers are always written after the base elements. LinkName is written only
		/// when it is not null, so a null name reads back as null on a new Relation.
		/// </summary>
		protected override void WriteXmlElements(XmlWriter writer) {
			base.WriteXmlElements(writer);

				writer.WriteStartElement("TableId");
				writer.WriteValue(this.TableId);
				writer.WriteEndElement();

				writer.WriteStartElement("RelatedTableId");
				writer.WriteValue(this.RelatedTableId);
				writer.WriteEndElement();

				writer.WriteStartElement("RelationType");
				writer.WriteValue(this.RelationType);
				writer.WriteEndElement();

				writer.WriteStartElement("LinkId");
				writer.WriteValue(this.LinkId);
				writer.WriteEndElement();

			if(this.LinkName != null) {
				writer.WriteStartElement("LinkName");
				writer.WriteValue(this.LinkName);
				writer.WriteEndElement();
			}

		}

		#endregion

		#region ICloneable

		protected override object CreateClone()
		{
		    return new Relation(this);
		}

		/// <summary>
		/// Copies the two table ids, the relation type, the link id and the link name into the new
		/// instance.
		/// </summary>
		protected Relation(Relation obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

				this.TableId = obj.TableId;
				this.RelatedTableId = obj.RelatedTableId;
				this.RelationType = obj.RelationType;
				this.LinkId = obj.LinkId;
				this.LinkName = obj.LinkName;
		}

		#endregion
	}
}
