/*
 * Describes one unit inside a portal package: the package and unit ids, a unit type name, import
 * and export switches, integer flags, a description and an origin id. The same values travel three
 * ways: from XML child elements through ReadXmlElement, back to XML through WriteXmlElements, and
 * into a copy through the clone constructor. Each of the three paths lists the same properties, so
 * a new property must be added to all of them to be kept.
 */
namespace update.Configuration.Entities {
	using System;
	using System.Xml;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("PortalPackageUnit")]
	internal class PortalPackageUnit : EntityBase {

		#region constructor

		public PortalPackageUnit() {
		}

		#endregion
	
	
		#region properties

		public int PackageId { get; set; }

		#endregion
	
		#region properties

		public int PackageUnitId { get; set; }

		#endregion
	
		#region properties

		public string UnitType { get; set; }

		#endregion
	
		#region properties

		public bool Import { get; set; }

		#endregion
	
		#region properties

		public bool Export { get; set; }

		#endregion
		#region properties

		public int Flags { get; set; }

		#endregion
		#region properties

		public string Description { get; set; }

		#endregion
	
		#region properties

		public int OriginId { get; set; }

		#endregion
	
		#region explicit implementation BUPersistence

		protected override string XmlElementName {
			get {
				return "PortalPackageUnit";
			}
		}

		/// <summary>
		/// Handles a single child element per call, matched by name; anything else goes to
		/// EntityBase. Empty elements yield 0, false or an empty string, followed by one Read to
		/// get past the self-closing tag. Filled elements are parsed and consumed in one step by
		/// ReadElementContentAs*.
		/// </summary>
		protected override void ReadXmlElement(XmlReader reader) {
			switch(reader.Name) {

				case "PackageId": {
					if(reader.IsEmptyElement)
					{
						this.PackageId = 0;
						reader.Read();
						}
					else
					{
						this.PackageId = reader.ReadElementContentAsInt();
					}
					break;
				}

				case "PackageUnitId": {
					if(reader.IsEmptyElement)
					{
						this.PackageUnitId = 0;
						reader.Read();
						}
					else
					{
						this.PackageUnitId = reader.ReadElementContentAsInt();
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

				// Import and Export follow XML Schema boolean text. For example,
				// <Import>1</Import> and <Import>true</Import> both give true, <Import/> gives
				// false, and any other text throws.
				case "Import": {
					if(reader.IsEmptyElement)
					{
						this.Import = false;
						reader.Read();
						}
					else
					{
						this.Import = reader.ReadElementContentAsBoolean();
					}
					break;
				}

				case "Export": {
					if(reader.IsEmptyElement)
					{
						this.Export = false;
						reader.Read();
						}
					else
					{
						this.Export = reader.ReadElementContentAsBoolean();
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

				case "OriginId": {
					if(reader.IsEmptyElement)
					{
						this.OriginId = 0;
						reader.Read();
						}
					else
					{
						this.OriginId = reader.ReadElementContentAsInt();
					}
					break;
				}

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// The ids, the switches and Flags are always written, in declaration order after the base
		/// elements. UnitType and Description are left out when they are null. An empty string is
		/// still written, so it reads back as an empty string and not as null.
		/// </summary>
		protected override void WriteXmlElements(XmlWriter writer) {
			base.WriteXmlElements(writer);

				writer.WriteStartElement("PackageId");
				writer.WriteValue(this.PackageId);
				writer.WriteEndElement();

				writer.WriteStartElement("PackageUnitId");
				writer.WriteValue(this.PackageUnitId);
				writer.WriteEndElement();

			if(this.UnitType != null) {
				writer.WriteStartElement("UnitType");
				writer.WriteValue(this.UnitType);
				writer.WriteEndElement();
			}

				writer.WriteStartElement("Import");
				writer.WriteValue(this.Import);
				writer.WriteEndElement();

				writer.WriteStartElement("Export");
				writer.WriteValue(this.Export);
				writer.WriteEndElement();

				writer.WriteStartElement("Flags");
				writer.WriteValue(this.Flags);
				writer.WriteEndElement();

			if(this.Description != null) {
				writer.WriteStartElement("Description");
				writer.WriteValue(this.Description);
				writer.WriteEndElement();
			}

				writer.WriteStartElement("OriginId");
				writer.WriteValue(this.OriginId);
				writer.WriteEndElement();

		}

		#endregion

		#region ICloneable

		protected override object CreateClone()
		{
		    return new PortalPackageUnit(this);
		}

		/// <summary>
		/// Copies all eight properties so that a clone carries the same ids, switches and texts as
		/// its source.
		/// </summary>
		protected PortalPackageUnit(PortalPackageUnit obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

				this.PackageId = obj.PackageId;
				this.PackageUnitId = obj.PackageUnitId;
				this.UnitType = obj.UnitType;
				this.Import = obj.Import;
				this.Export = obj.Export;
				this.Flags = obj.Flags;
				this.Description = obj.Description;
				this.OriginId = obj.OriginId;
		}

		#endregion
	}
}
