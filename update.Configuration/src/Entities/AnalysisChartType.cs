namespace update.Configuration.Entities
{
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Xml;
	using System.CodeDom.Compiler;

	///<summary>
	///The Analysis Charttype.
	///</summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("AnalysisChartType")]
	internal class 
	AnalysisChartType : EntityBase
	{
		#region Constructors

		///<summary>
		///Default Constructor
		///</summary>
		public AnalysisChartType()
		{
			this.TextGroupId = -1;
			this.TextId = -1;
		}

		#endregion

		#region Public Properties

		///<summary>
		///Gets or sets the DisplayType.
		///</summary>
		public string DisplayType { get; set; }


		///<summary>
		///Gets or sets the DisplayTypeParameter.
		///</summary>
		public string DisplayTypeParameter { get; set; }


		///<summary>
		///Gets or sets the TextGroupId.
		///</summary>
		public int TextGroupId { get; set; }


		///<summary>
		///Gets or sets the TextId.
		///</summary>
		public int TextId { get; set; }


		///<summary>
		///Gets or sets the Flags.
		///</summary>
		public int Flags { get; set; }


		///<summary>
		///Gets or sets the DisplayOrder.
		///</summary>
		public int DisplayOrder { get; set; }


		///<summary>
		///Gets or sets the Options.
		///</summary>
		public string Options { get; set; }

		#endregion

		#region Protected Properties and Methods

		///<summary>
		///Gets the xml element name.
		///</summary>
		protected override string XmlElementName
		{
			get
			{
				return "AnalysisChartType";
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
				case "DisplayType":
					if (reader.IsEmptyElement)
					{
						this.DisplayType = string.Empty;
						reader.Read();
						break;
					}

					this.DisplayType = reader.ReadElementContentAsString();
					break;

				case "DisplayTypeParameter":
					if (reader.IsEmptyElement)
					{
						this.DisplayTypeParameter = string.Empty;
						reader.Read();
						break;
					}

					this.DisplayTypeParameter = reader.ReadElementContentAsString();
					break;

				case "TextGroupId":
					if (reader.IsEmptyElement)
					{
						this.TextGroupId = 0;
						reader.Read();
						break;
					}

					this.TextGroupId = reader.ReadElementContentAsInt();
					break;

				case "TextId":
					if (reader.IsEmptyElement)
					{
						this.TextId = 0;
						reader.Read();
						break;
					}

					this.TextId = reader.ReadElementContentAsInt();
					break;

				case "Flags":
					if (reader.IsEmptyElement)
					{
						this.Flags = 0;
						reader.Read();
						break;
					}

					this.Flags = reader.ReadElementContentAsInt();
					break;

				case "DisplayOrder":
					if (reader.IsEmptyElement)
					{
						this.DisplayOrder = 0;
						reader.Read();
						break;
					}

					this.DisplayOrder = reader.ReadElementContentAsInt();
					break;

				case "Options":
					if (reader.IsEmptyElement)
					{
						this.Options = string.Empty;
						reader.Read();
						break;
					}

					this.Options = reader.ReadElementContentAsString();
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

			if (this.DisplayType != null)
			{
				writer.WriteStartElement("DisplayType");
				writer.WriteValue(this.DisplayType);
				writer.WriteEndElement();
			}

			if (this.DisplayTypeParameter != null)
			{
				writer.WriteStartElement("DisplayTypeParameter");
				writer.WriteValue(this.DisplayTypeParameter);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("TextGroupId");
			writer.WriteValue(this.TextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("TextId");
			writer.WriteValue(this.TextId);
			writer.WriteEndElement();

			writer.WriteStartElement("Flags");
			writer.WriteValue(this.Flags);
			writer.WriteEndElement();

			writer.WriteStartElement("DisplayOrder");
			writer.WriteValue(this.DisplayOrder);
			writer.WriteEndElement();

			if (this.Options != null)
			{
				writer.WriteStartElement("Options");
				writer.WriteValue(this.Options);
				writer.WriteEndElement();
			}
		}

		///<summary>
		///Create a clone copy of this entity.
		///</summary>
		protected override object CreateClone()
		{
			return new AnalysisChartType(this);
		}

		///<summary>
		///Copy Constructor
		///</summary>
		///<param name="obj">Source Entity</param>
		protected AnalysisChartType(AnalysisChartType obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			this.DisplayType = obj.DisplayType;
			this.DisplayTypeParameter = obj.DisplayTypeParameter;
			this.TextGroupId = obj.TextGroupId;
			this.TextId = obj.TextId;
			this.Flags = obj.Flags;
			this.DisplayOrder = obj.DisplayOrder;
			this.Options = obj.Options;
		}
		#endregion
	}
}
