/*
 * Holds a package's description, the name of its source configuration, whether it was imported, an
 * integer flag and a prefix for text group names. It reads and writes these as child elements of a
 * Package element and copies them in a clone constructor. ReadXmlElement handles one child element
 * per call, chosen by its name, and passes unknown names to EntityBase. WriteXmlElements writes
 * the base elements first and then this class's elements in a fixed order, so the output always
 * lists base data before package data.
 */
namespace update.Configuration.Entities {
	using System;
	using System.Xml;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("Package")]
	internal class Package : EntityBase {

		#region constructor

		public Package() {
		}

		#endregion
	
	
		#region properties

		public string Description { get; set; }

		#endregion
	
		#region properties

		public string SourceConfigurationName { get; set; }

		#endregion
	
		#region properties

		public bool IsImported { get; set; }

		#endregion
	
		#region properties

		public int Flag { get; set; }

		#endregion
		#region properties

		public string TextGroupNamePrefix { get; set; }

		#endregion
	
		#region explicit implementation BUPersistence

		protected override string XmlElementName {
			get {
				return "Package";
			}
		}

		/// <summary>
		/// Every case leaves the reader after the element it handled. A self-closing element gets
		/// the type's default (an empty string, false or 0) plus one Read. A filled element is
		/// consumed by ReadElementContentAs*, which throws when the text does not parse. For
		/// example, IsImported containing yes fails, while true, false, 1 or 0 are accepted.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader) {
			switch(reader.Name) {

				case "Description": {
					if(reader.IsEmptyElement)
					{
						this.Description = string.Empty;
						reader.Read();
						}
					else
					{
						this.Description = reader.ReadElementContentAsString();
					}
					break;
				}

				case "SourceConfigurationName": {
					if(reader.IsEmptyElement)
					{
						this.SourceConfigurationName = string.Empty;
						reader.Read();
						}
					else
					{
						this.SourceConfigurationName = reader.ReadElementContentAsString();
					}
					break;
				}

				case "IsImported": {
					if(reader.IsEmptyElement)
					{
						this.IsImported = false;
						reader.Read();
						}
					else
					{
						this.IsImported = reader.ReadElementContentAsBoolean();
					}
					break;
				}

				case "Flag": {
					if(reader.IsEmptyElement)
					{
						this.Flag = 0;
						reader.Read();
						}
					else
					{
						this.Flag = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "TextGroupNamePrefix": {
					if(reader.IsEmptyElement)
					{
						this.TextGroupNamePrefix = string.Empty;
						reader.Read();
						}
					else
					{
						this.TextGroupNamePrefix = reader.ReadElementContentAsString();
					}
					break;
				}

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// Strings are written only when they are not null. A null Description is left out and
		/// stays null when read into a new Package, while an empty string is written and reads back
		/// as empty. IsImported and Flag are always written.
		/// </summary>
		protected override void WriteXmlElements(XmlWriter writer) {
			base.WriteXmlElements(writer);

			if(this.Description != null) {
				writer.WriteStartElement("Description");
				writer.WriteValue(this.Description);
				writer.WriteEndElement();
			}

			if(this.SourceConfigurationName != null) {
				writer.WriteStartElement("SourceConfigurationName");
				writer.WriteValue(this.SourceConfigurationName);
				writer.WriteEndElement();
			}

				writer.WriteStartElement("IsImported");
				writer.WriteValue(this.IsImported);
				writer.WriteEndElement();

				writer.WriteStartElement("Flag");
				writer.WriteValue(this.Flag);
				writer.WriteEndElement();

			if(this.TextGroupNamePrefix != null) {
				writer.WriteStartElement("TextGroupNamePrefix");
				writer.WriteValue(this.TextGroupNamePrefix);
				writer.WriteEndElement();
			}

		}

		#endregion

		#region ICloneable

		protected override object CreateClone()
		{
		    return new Package(this);
		}

		/// <summary>
		/// Copies each field one by one. The string properties share references with the source,
		/// which is enough because .NET strings are immutable.
		/// </summary>
		protected Package(Package obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

				this.Description = obj.Description;
				this.SourceConfigurationName = obj.SourceConfigurationName;
				this.IsImported = obj.IsImported;
				this.Flag = obj.Flag;
				this.TextGroupNamePrefix = obj.TextGroupNamePrefix;
		}

		#endregion
	}
}
