/*
 * Holds one numbered string value that belongs to a protocol through ProtocolId. It reads and
 * writes these values as child elements of a ProtocolParam element and can copy itself for
 * cloning.
 */
namespace update.Configuration.Entities {
	using System;
	using System.Xml;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("ProtocolParam")]
	internal class ProtocolParam : EntityBase {

		#region constructor

		/// <summary>
		/// A new instance starts with Nr = -1, but an empty Nr element reads as 0. Because Nr is
		/// always written, -1 still survives a round trip: it is written as &lt;Nr&gt;-1&lt;/Nr&gt;
		/// and parsed back as -1.
		/// </summary>
		public ProtocolParam() {
			this.Nr = -1;
		}

		#endregion
	
	
		#region properties

		public int ProtocolId { get; set; }

		#endregion
	
		#region properties

		public int Nr { get; set; }

		#endregion
	
		#region properties

		public string Value { get; set; }

		#endregion
	
		#region explicit implementation BUPersistence

		protected override string XmlElementName {
			get {
				return "ProtocolParam";
			}
		}

		/// <summary>
		/// Empty elements yield 0 or an empty string and are stepped over with Read. Text that does
		/// not parse as an int throws, and names this class does not know go to EntityBase.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader) {
			switch(reader.Name) {

				case "ProtocolId": {
					if(reader.IsEmptyElement)
					{
						this.ProtocolId = 0;
						reader.Read();
						}
					else
					{
						this.ProtocolId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "Nr": {
					if(reader.IsEmptyElement)
					{
						this.Nr = 0;
						reader.Read();
						}
					else
					{
						this.Nr = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "Value": {
					if(reader.IsEmptyElement)
					{
						this.Value = string.Empty;
						reader.Read();
						}
					else
					{
						this.Value = reader.ReadElementContentAsString();
					}
					break;
				}

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// ProtocolId and Nr are always written. Value is left out when it is null, so it stays
		/// null when read into a new instance.
		/// </summary>
		protected override void WriteXmlElements(XmlWriter writer) {
			base.WriteXmlElements(writer);

				writer.WriteStartElement("ProtocolId");
				writer.WriteValue(this.ProtocolId);
				writer.WriteEndElement();

				writer.WriteStartElement("Nr");
				writer.WriteValue(this.Nr);
				writer.WriteEndElement();

			if(this.Value != null) {
				writer.WriteStartElement("Value");
				writer.WriteValue(this.Value);
				writer.WriteEndElement();
			}

		}

		#endregion

		#region ICloneable

		protected override object CreateClone()
		{
		    return new ProtocolParam(this);
		}

		protected ProtocolParam(ProtocolParam obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

				this.ProtocolId = obj.ProtocolId;
				this.Nr = obj.Nr;
				this.Value = obj.Value;
		}

		#endregion
	}
}
