/*
 * Holds a link between a menu id and an action id, stored as MenuId and ActionId child elements of
 * a MenuAction element. ReadXmlElement handles one child element per call, chosen by name, and
 * passes any other name to EntityBase. WriteXmlElements lets EntityBase write its elements first
 * and then appends the two ids. The copy constructor lets CreateClone return an independent
 * MenuAction.
 */
namespace update.Configuration.Entities {
	using System;
	using System.Xml;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("MenuAction")]
	internal partial class MenuAction : EntityBase {

		#region constructor

		public MenuAction() {
		}

		#endregion
	
	
		#region properties

		public int MenuId { get; set; }

		#endregion
	
		#region properties

		public int ActionId { get; set; }

		#endregion
	
		#region explicit implementation BUPersistence

		protected override string XmlElementName {
			get {
				return "MenuAction";
			}
		}

		/// <summary>
		/// Each branch leaves the reader just past the element. A self-closing element sets the id
		/// to 0 and needs one Read to step over it. An element with content is consumed by
		/// ReadElementContentAsInt.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader) {
			switch(reader.Name) {

				case "MenuId": {
					if(reader.IsEmptyElement)
					{
						this.MenuId = 0;
						reader.Read();
						}
					else
					{
						this.MenuId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "ActionId": {
					if(reader.IsEmptyElement)
					{
						this.ActionId = 0;
						reader.Read();
						}
					else
					{
						this.ActionId = reader.ReadElementContentAsInt();
					}
					break;
				}

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// Both ids are always written, so an id of 0 comes back as an explicit 0 rather than as a
		/// missing element.
		/// </summary>
		protected override void WriteXmlElements(XmlWriter writer) {
			base.WriteXmlElements(writer);

				writer.WriteStartElement("MenuId");
				writer.WriteValue(this.MenuId);
				writer.WriteEndElement();

				writer.WriteStartElement("ActionId");
				writer.WriteValue(this.ActionId);
				writer.WriteEndElement();

		}

		#endregion

		#region ICloneable

		protected override object CreateClone()
		{
		    return new MenuAction(this);
		}

		protected MenuAction(MenuAction obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

				this.MenuId = obj.MenuId;
				this.ActionId = obj.ActionId;
		}

		#endregion
	}
}
