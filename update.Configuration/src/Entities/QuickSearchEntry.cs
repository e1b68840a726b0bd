/*
 * Describes one entry of a quick search: the owning quick search and the entry id, the table and
 * field it targets, integer flags, a text group and text id, a menu name and a process id.
 * ReadXmlElement fills the properties one child element at a time, WriteXmlElements emits them
 * after the EntityBase elements, and the copy constructor duplicates them for CreateClone. The
 * constructor's -1 values matter here, because the reader maps empty elements to 0 and so does not
 * bring back the -1 those properties start with.
 */
namespace update.Configuration.Entities {
	using System;
	using System.Xml;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("QuickSearchEntry")]
	internal class QuickSearchEntry : EntityBase {

		#region constructor

		/// <summary>
		/// TextGroupId, TextId and ProcessId start at -1. On a new instance, an XML entry that
		/// omits TextId keeps -1, while one that has &lt;TextId/&gt; ends with 0.
		/// </summary>
		public QuickSearchEntry() {
			this.TextGroupId = -1;
			this.TextId = -1;
			this.ProcessId = -1;
		}

		#endregion
	
	
		#region properties

		public int QuickSearchId { get; set; }

		#endregion
	
		#region properties

		public int QuickSearchEntryId { get; set; }

		#endregion
	
		#region properties

		public int TableId { get; set; }

		#endregion
	
		#region properties

		public int FieldId { get; set; }

		#endregion
	
		#region properties

		public int Flags { get; set; }

		#endregion
	
		#region properties

		public int TextGroupId { get; set; }

		#endregion
	
		#region properties

		public int TextId { get; set; }

		#endregion
	
		#region properties

		public string MenuName { get; set; }

		public int ProcessId { get; set; }

		#endregion
	
		#region explicit implementation BUPersistence

		protected override string XmlElementName {
			get {
				return "QuickSearchEntry";
			}
		}

		/// <summary>
		/// Takes one child element per call and leaves the reader just after it. Integer elements
		/// become 0 when empty and string elements become an empty string. Non-numeric or
		/// out-of-range integer text makes ReadElementContentAsInt throw.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader) {
			switch(reader.Name) {

				case "QuickSearchId": {
					if(reader.IsEmptyElement)
					{
						this.QuickSearchId = 0;
						reader.Read();
						}
					else
					{
						this.QuickSearchId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "QuickSearchEntryId": {
					if(reader.IsEmptyElement)
					{
						this.QuickSearchEntryId = 0;
						reader.Read();
						}
					else
					{
						this.QuickSearchEntryId = reader.ReadElementContentAsInt();
					}
					break;
				}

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

				case "FieldId": {
					if(reader.IsEmptyElement)
					{
						this.FieldId = 0;
						reader.Read();
						}
					else
					{
						this.FieldId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "Flags": {
					if(reader.IsEmptyElement)
					{
						this.Flags = 0;
						reader.Read();
						}
					else
					{
						this.Flags = reader.ReadElementContentAsInt();
					}
					break;
				}

				// For example, <TextGroupId/> sets 0 and steps over the tag with Read, while
				// <TextGroupId>12</TextGroupId> sets 12 and leaves the reader on the next element.
				case "TextGroupId": {
					if(reader.IsEmptyElement)
					{
						this.TextGroupId = 0;
						reader.Read();
						}
					else
					{
						this.TextGroupId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "TextId": {
					if(reader.IsEmptyElement)
					{
						this.TextId = 0;
						reader.Read();
						}
					else
					{
						this.TextId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "MenuName": {
					if(reader.IsEmptyElement)
					{
						this.MenuName = string.Empty;
						reader.Read();
						}
					else
					{
						this.MenuName = reader.ReadElementContentAsString();
					}
					break;
				}

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// The seven integers are always written in a fixed order, so a TextId of -1 is written out
		/// as -1 and comes back as -1. MenuName is left out when it is null.
		/// </summary>
		protected override void WriteXmlElements(XmlWriter writer) {
			base.WriteXmlElements(writer);

				writer.WriteStartElement("QuickSearchId");
				writer.WriteValue(this.QuickSearchId);
				writer.WriteEndElement();

				writer.WriteStartElement("QuickSearchEntryId");
				writer.WriteValue(this.QuickSearchEntryId);
				writer.WriteEndElement();

				writer.WriteStartElement("TableId");
				writer.WriteValue(this.TableId);
				writer.WriteEndElement();

				writer.WriteStartElement("FieldId");
				writer.WriteValue(this.FieldId);
				writer.WriteEndElement();

				writer.WriteStartElement("Flags");
				writer.WriteValue(this.Flags);
				writer.WriteEndElement();

				writer.WriteStartElement("TextGroupId");
				writer.WriteValue(this.TextGroupId);
				writer.WriteEndElement();

				writer.WriteStartElement("TextId");
				writer.WriteValue(this.TextId);
				writer.WriteEndElement();

			if(this.MenuName != null) {
				writer.WriteStartElement("MenuName");
				writer.WriteValue(this.MenuName);
				writer.WriteEndElement();
			}

		}

		#endregion

		#region ICloneable

		protected override object CreateClone()
		{
		    return new QuickSearchEntry(this);
		}

		/// <summary>
		/// Copies every property, ProcessId included, so a clone matches its source exactly at that
		/// moment.
		/// </summary>
		protected QuickSearchEntry(QuickSearchEntry obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

				this.QuickSearchId = obj.QuickSearchId;
				this.QuickSearchEntryId = obj.QuickSearchEntryId;
				this.TableId = obj.TableId;
				this.FieldId = obj.FieldId;
				this.Flags = obj.Flags;
				this.TextGroupId = obj.TextGroupId;
				this.TextId = obj.TextId;
				this.MenuName = obj.MenuName;
				this.ProcessId = obj.ProcessId;
		}

		#endregion
	}
}
