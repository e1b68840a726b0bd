namespace update.Configuration.Entities
{
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Xml;
	using System.CodeDom.Compiler;

	///<summary>
	///The Analysis Fieldtype.
	///</summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("AnalysisFieldType")]
	internal class 
	AnalysisFieldType : EntityBase
	{
		#region Constructors

		///<summary>
		///Default Constructor
		///</summary>
		public AnalysisFieldType()
		{
		}

		#endregion

		#region Public Properties

		///<summary>
		///Gets or sets the Mask.
		///</summary>
		public int Mask { get; set; }


		///<summary>
		///Gets or sets the ShortName.
		///</summary>
		public string ShortName { get; set; }

		#endregion

		#region Protected Properties and Methods

		///<summary>
		///Gets the xml element name.
		///</summary>
		protected override string XmlElementName
		{
			get
			{
				return "AnalysisFieldType";
			}
		}

		///<summary>
		///Read the xml element.
		///</summary>
		///<param name="reader">Xml Reader</param>
		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "Mask":
					if (reader.IsEmptyElement)
					{
						this.Mask = 0;
						reader.Read();
						break;
					}

					this.Mask = reader.ReadElementContentAsInt();
					break;

				case "ShortName":
					if (reader.IsEmptyElement)
					{
						this.ShortName = string.Empty;
						reader.Read();
						break;
					}

					this.ShortName = reader.ReadElementContentAsString();
					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		/// <summary>
		/// Write all sub-elements into the Xml Element
		/// </summary>
		/// <param name="writer">xml writer</param>
		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("Mask");
			writer.WriteValue(this.Mask);
			writer.WriteEndElement();

			if (this.ShortName != null)
			{
				writer.WriteStartElement("ShortName");
				writer.WriteValue(this.ShortName);
				writer.WriteEndElement();
			}
		}

		///<summary>
		///Create a clone copy of this entity.
		///</summary>
		protected override object CreateClone()
		{
			return new AnalysisFieldType(this);
		}

		///<summary>
		///Copy Constructor
		///</summary>
		///<param name="obj">Source Entity</param>
		protected AnalysisFieldType(AnalysisFieldType obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			this.Mask = obj.Mask;
			this.ShortName = obj.ShortName;
		}
		#endregion
	}
}
