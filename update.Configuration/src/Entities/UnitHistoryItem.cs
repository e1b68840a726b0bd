/*
 * Records one history event for a unit: when it happened, who did it, the operation, the unit type
 * and id, and where the unit came from (source unit id, names, configuration id and vertical id),
 * plus a free text. It reads and writes these as child elements of a UnitHistoryItem element and
 * copies them in a clone constructor. Reading takes one element per call and passes unknown names
 * to EntityBase. Writing appends its elements after the base ones in a fixed order.
 */
namespace update.Configuration.Entities {
	using System;
	using System.Xml;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("UnitHistoryItem")]
	internal class UnitHistoryItem : EntityBase {

		#region constructor

		/// <summary>
		/// The four ids start at -1 when created in code. An empty id element read from XML gives 0
		/// instead, so -1 and 0 can tell apart an id that was never set from one that was read from
		/// an empty element.
		/// </summary>
		public UnitHistoryItem() {
			this.UnitId = -1;
			this.FromUnitId = -1;
			this.FromConfigId = -1;
			this.FromVerticalId = -1;
		}

		#endregion
	
	
		#region properties

		public DateTime Time { get; set; }

		#endregion
	
		#region properties

		public string User { get; set; }

		#endregion
	
		#region properties

		public string Operation { get; set; }

		#endregion
	
		#region properties

		public string UnitType { get; set; }

		#endregion
	
		#region properties

		public int UnitId { get; set; }

		#endregion
	
		#region properties

		public int FromUnitId { get; set; }

		#endregion
	
		#region properties

		public string FromName { get; set; }

		#endregion
	
		#region properties

		public string FromSubName { get; set; }

		#endregion
	
		#region properties

		public int FromConfigId { get; set; }

		#endregion
	
		#region properties

		public int FromVerticalId { get; set; }

		#endregion
	
		#region properties

		public string Text { get; set; }

		#endregion
	
		#region explicit implementation BUPersistence

		protected override string XmlElementName {
			get {
				return "UnitHistoryItem";
			}
		}

		/// <summary>
		/// Each case sets its property and leaves the reader after the element. An empty element
		/// gives an empty string, 0 or DateTime.MinValue together with one Read, and text that does
		/// not parse as the expected type throws.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader) {
			switch(reader.Name) {

				// Time needs XML dateTime text, for example 2000-01-01T10:30:00. An empty element
				// gives DateTime.MinValue rather than leaving the earlier value in place.
				case "Time": {
					if(reader.IsEmptyElement)
					{
						this.Time = DateTime.MinValue;
						reader.Read();
						}
					else
					{
						this.Time = reader.ReadElementContentAsDateTime();
					}
					break;
				}

				case "User": {
					if(reader.IsEmptyElement)
					{
						this.User = string.Empty;
						reader.Read();
						}
					else
					{
						this.User = reader.ReadElementContentAsString();
					}
					break;
				}

				case "Operation": {
					if(reader.IsEmptyElement)
					{
						this.Operation = string.Empty;
						reader.Read();
						}
					else
					{
						this.Operation = reader.ReadElementContentAsString();
					}
					break;
				}

				case "UnitType": {
					if(reader.IsEmptyElement)
					{
						this.UnitType = string.Empty;
						reader.Read();
						}
					else
					{
						this.UnitType = reader.ReadElementContentAsString();
					}
					break;
				}

				// For example, <UnitId/> sets UnitId to 0, replacing the -1 the constructor set,
				// while <UnitId>-1</UnitId> keeps it at -1.
				case "UnitId": {
					if(reader.IsEmptyElement)
					{
						this.UnitId = 0;
						reader.Read();
						}
					else
					{
						this.UnitId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "FromUnitId": {
					if(reader.IsEmptyElement)
					{
						this.FromUnitId = 0;
						reader.Read();
						}
					else
					{
						this.FromUnitId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "FromName": {
					if(reader.IsEmptyElement)
					{
						this.FromName = string.Empty;
						reader.Read();
						}
					else
					{
						this.FromName = reader.ReadElementContentAsString();
					}
					break;
				}

				case "FromSubName": {
					if(reader.IsEmptyElement)
					{
						this.FromSubName = string.Empty;
						reader.Read();
						}
					else
					{
						this.FromSubName = reader.ReadElementContentAsString();
					}
					break;
				}

				// FromConfigId and FromVerticalId follow the same rule as the other ids: an empty
				// element means 0 and content must be a valid Int32.
				case "FromConfigId": {
					if(reader.IsEmptyElement)
					{
						this.FromConfigId = 0;
						reader.Read();
						}
					else
					{
						this.FromConfigId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "FromVerticalId": {
					if(reader.IsEmptyElement)
					{
						this.FromVerticalId = 0;
						reader.Read();
						}
					else
					{
						this.FromVerticalId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "Text": {
					if(reader.IsEmptyElement)
					{
						this.Text = string.Empty;
						reader.Read();
						}
					else
					{
						this.Text = reader.ReadElementContentAsString();
					}
					break;
				}

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// Time and the four ids are always written, so an item built in code and never given those
		/// values writes DateTime.MinValue and -1, and both read back as written. User, Operation,
		/// UnitType, FromName, FromSubName and Text are left out when they are null and stay null
		/// on a new instance read from that XML.
		/// </summary>
		protected override void WriteXmlElements(XmlWriter writer) {
			base.WriteXmlElements(writer);

				writer.WriteStartElement("Time");
				writer.WriteValue(this.Time);
				writer.WriteEndElement();

			if(this.User != null) {
				writer.WriteStartElement("User");
				writer.WriteValue(this.User);
				writer.WriteEndElement();
			}

			if(this.Operation != null) {
				writer.WriteStartElement("Operation");
				writer.WriteValue(this.Operation);
				writer.WriteEndElement();
			}

			if(this.UnitType != null) {
				writer.WriteStartElement("UnitType");
				writer.WriteValue(this.UnitType);
				writer.WriteEndElement();
			}

				writer.WriteStartElement("UnitId");
				writer.WriteValue(this.UnitId);
				writer.WriteEndElement();

				writer.WriteStartElement("FromUnitId");
				writer.WriteValue(this.FromUnitId);
				writer.WriteEndElement();

			if(this.FromName != null) {
				writer.WriteStartElement("FromName");
				writer.WriteValue(this.FromName);
				writer.WriteEndElement();
			}

			if(this.FromSubName != null) {
				writer.WriteStartElement("FromSubName");
				writer.WriteValue(this.FromSubName);
				writer.WriteEndElement();
			}

				writer.WriteStartElement("FromConfigId");
				writer.WriteValue(this.FromConfigId);
				writer.WriteEndElement();

				writer.WriteStartElement("FromVerticalId");
				writer.WriteValue(this.FromVerticalId);
				writer.WriteEndElement();

			if(this.Text != null) {
				writer.WriteStartElement("Text");
				writer.WriteValue(this.Text);
				writer.WriteEndElement();
			}

		}

		#endregion

		#region ICloneable

		protected override object CreateClone()
		{
		    return new UnitHistoryItem(this);
		}

		/// <summary>
		/// Copies all eleven properties. DateTime is a value type and strings are immutable, so the
		/// copy shares no state with the source that either one could change.
		/// </summary>
		protected UnitHistoryItem(UnitHistoryItem obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

				this.Time = obj.Time;
				this.User = obj.User;
				this.Operation = obj.Operation;
				this.UnitType = obj.UnitType;
				this.UnitId = obj.UnitId;
				this.FromUnitId = obj.FromUnitId;
				this.FromName = obj.FromName;
				this.FromSubName = obj.FromSubName;
				this.FromConfigId = obj.FromConfigId;
				this.FromVerticalId = obj.FromVerticalId;
				this.Text = obj.Text;
		}

		#endregion
	}
}
