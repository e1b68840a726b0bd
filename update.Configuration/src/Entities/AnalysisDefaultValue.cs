namespace update.Configuration.Entities
{
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Xml;
	using System.CodeDom.Compiler;

	///<summary>
	///The Analysis Defaultvalue.
	///</summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("AnalysisDefaultValue")]
	internal class 
	AnalysisDefaultValue : EntityBase
	{
		#region Constructors

		///<summary>
		///Default Constructor
		///</summary>
		public AnalysisDefaultValue()
		{
			this.AnalysisTableId = -1;
			this.FieldId = -1;
		}

		#endregion

		#region Public Properties

		///<summary>
		///Gets or sets the AnalysisId.
		///</summary>
		public int AnalysisId { get; set; }


		///<summary>
		///Gets or sets the AnalysisDefaultValueId.
		///</summary>
		public int AnalysisDefaultValueId { get; set; }


		///<summary>
		///Gets or sets the AnalysisType.
		///</summary>
		public string AnalysisType { get; set; }


		///<summary>
		///Gets or sets the AnalysisTableId.
		///</summary>
		public int AnalysisTableId { get; set; }


		///<summary>
		///Gets or sets the FieldId.
		///</summary>
		public int FieldId { get; set; }


		///<summary>
		///Gets or sets the ValueName.
		///</summary>
		public string ValueName { get; set; }


		///<summary>
		///Gets or sets the CategoryName.
		///</summary>
		public string CategoryName { get; set; }

		#endregion

		#region Protected Properties and Methods

		///<summary>
		///Gets the xml element name.
		///</summary>
		protected override string XmlElementName
		{
			get
			{
				return "AnalysisDefaultValue";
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
				case "AnalysisId":
					if (reader.IsEmptyElement)
					{
						this.AnalysisId = 0;
						reader.Read();
						break;
					}

					this.AnalysisId = reader.ReadElementContentAsInt();
					break;

				case "AnalysisDefaultValueId":
					if (reader.IsEmptyElement)
					{
						this.AnalysisDefaultValueId = 0;
						reader.Read();
						break;
					}

					this.AnalysisDefaultValueId = reader.ReadElementContentAsInt();
					break;

				case "AnalysisType":
					if (reader.IsEmptyElement)
					{
						this.AnalysisType = string.Empty;
						reader.Read();
						break;
					}

					this.AnalysisType = reader.ReadElementContentAsString();
					break;

				case "AnalysisTableId":
					if (reader.IsEmptyElement)
					{
						this.AnalysisTableId = 0;
						reader.Read();
						break;
					}

					this.AnalysisTableId = reader.ReadElementContentAsInt();
					break;

				case "FieldId":
					if (reader.IsEmptyElement)
					{
						this.FieldId = 0;
						reader.Read();
						break;
					}

					this.FieldId = reader.ReadElementContentAsInt();
					break;

				case "ValueName":
					if (reader.IsEmptyElement)
					{
						this.ValueName = string.Empty;
						reader.Read();
						break;
					}

					this.ValueName = reader.ReadElementContentAsString();
					break;

				case "CategoryName":
					if (reader.IsEmptyElement)
					{
						this.CategoryName = string.Empty;
						reader.Read();
						break;
					}

					this.CategoryName = reader.ReadElementContentAsString();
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

			writer.WriteStartElement("AnalysisId");
			writer.WriteValue(this.AnalysisId);
			writer.WriteEndElement();

			writer.WriteStartElement("AnalysisDefaultValueId");
			writer.WriteValue(this.AnalysisDefaultValueId);
			writer.WriteEndElement();

			if (this.AnalysisType != null)
			{
				writer.WriteStartElement("AnalysisType");
				writer.WriteValue(this.AnalysisType);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("AnalysisTableId");
			writer.WriteValue(this.AnalysisTableId);
			writer.WriteEndElement();

			writer.WriteStartElement("FieldId");
			writer.WriteValue(this.FieldId);
			writer.WriteEndElement();

			if (this.ValueName != null)
			{
				writer.WriteStartElement("ValueName");
				writer.WriteValue(this.ValueName);
				writer.WriteEndElement();
			}

			if (this.CategoryName != null)
			{
				writer.WriteStartElement("CategoryName");
				writer.WriteValue(this.CategoryName);
				writer.WriteEndElement();
			}
		}

		///<summary>
		///Create a clone copy of this entity.
		///</summary>
		protected override object CreateClone()
		{
			return new AnalysisDefaultValue(this);
		}

		///<summary>
		///Copy Constructor
		///</summary>
		///<param name="obj">Source Entity</param>
		protected AnalysisDefaultValue(AnalysisDefaultValue obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			this.AnalysisId = obj.AnalysisId;
			this.AnalysisDefaultValueId = obj.AnalysisDefaultValueId;
			this.AnalysisType = obj.AnalysisType;
			this.AnalysisTableId = obj.AnalysisTableId;
			this.FieldId = obj.FieldId;
			this.ValueName = obj.ValueName;
			this.CategoryName = obj.CategoryName;
		}
		#endregion
	}
}
