/*
 * Stores a protocol record: a message text, a timestamp, an integer result, the user name and a
 * list of ProtocolParam entries. The scalar values are plain child elements. The parameter list is
 * a nested ProtocolParamCollection element, and EntityXmlTools reads and writes each ProtocolParam
 * inside it. Cloning copies the scalars and gives the copy its own parameter collection obtained
 * through Clone.
 */
namespace update.Configuration.Entities {
	using System;
	using System.Xml;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("Protocol")]
	internal class Protocol : EntityBase {

		#region constructor

		public Protocol() {
		}

		#endregion
	
	
		#region properties

		public string Text { get; set; }

		#endregion
	
		#region properties

		public DateTime Time { get; set; }

		#endregion
	
		#region properties

		public int Result { get; set; }

		#endregion
	
		#region properties

		public string User { get; set; }

		#endregion
		#region parameters

		public IEntityCollection<ProtocolParam> Parameters { get; set; }
		
		#endregion

		#region explicit implementation EntityBase

		protected override string XmlElementName {
			get {
				return "Protocol";
			}
		}

		/// <summary>
		/// Gives each matched element its typed value and leaves the reader after it. An empty
		/// element gives an empty string, 0 or DateTime.MinValue, and any unmatched name goes to
		/// EntityBase.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader) {
			switch(reader.Name) {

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

				// An empty Time element becomes DateTime.MinValue. Any other content must parse as
				// an XML dateTime, or ReadElementContentAsDateTime throws.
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

				case "Result": {
					if(reader.IsEmptyElement)
					{
						this.Result = 0;
						reader.Read();
						}
					else
					{
						this.Result = reader.ReadElementContentAsInt();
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

				// The collection is created on the first ProtocolParamCollection element and
				// reused after that. A second such element is therefore read into the same
				// collection instance instead of replacing it.
				case "ProtocolParamCollection": {
					if(this.Parameters == null)
					{
						this.Parameters = EntityCollection.Create<ProtocolParam>();
					}
					EntityXmlTools.Read<ProtocolParam>(reader, this.Parameters);
					break;
				}

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// Time and Result are always written. Time goes through XmlWriter's date format, which
		/// ReadElementContentAsDateTime can read back, and the parameters are written last, after
		/// the scalar elements.
		/// </summary>
		protected override void WriteXmlElements(XmlWriter writer) {
			base.WriteXmlElements(writer);

			if(this.Text != null) {
				writer.WriteStartElement("Text");
				writer.WriteValue(this.Text);
				writer.WriteEndElement();
			}

				writer.WriteStartElement("Time");
				writer.WriteValue(this.Time);
				writer.WriteEndElement();

				writer.WriteStartElement("Result");
				writer.WriteValue(this.Result);
				writer.WriteEndElement();

			if(this.User != null) {
				writer.WriteStartElement("User");
				writer.WriteValue(this.User);
				writer.WriteEndElement();
			}

				EntityXmlTools.Write<ProtocolParam>(writer, this.Parameters);

		}

		#endregion

		#region ICloneable

		protected override object CreateClone()
		{
		    return new Protocol(this);
		}

		protected Protocol(Protocol obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

				this.Text = obj.Text;
				this.Time = obj.Time;
				this.Result = obj.Result;
				this.User = obj.User;

			// The copy gets the collection returned by Clone instead of the source's reference. A
			// source without parameters leaves Parameters null in the copy too.
			if(obj.Parameters != null) {
				this.Parameters = (IEntityCollection<ProtocolParam>)obj.Parameters.Clone();
			}
		}

		#endregion
	}
}
