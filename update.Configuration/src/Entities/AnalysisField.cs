namespace update.Configuration.Entities
{
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Xml;
	using System.CodeDom.Compiler;

	///<summary>
	///The Analysis Field.
	///</summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("AnalysisField")]
	internal class 
	AnalysisField : EntityBase
	{
		#region Constructors

		///<summary>
		///Default Constructor
		///</summary>
		public AnalysisField()
		{
		}

		#endregion

		#region Public Properties

		///<summary>
		///Gets or sets the AnalysisId.
		///</summary>
		public int AnalysisId { get; set; }


		///<summary>
		///Gets or sets the AnalysisTableId.
		///</summary>
		public int AnalysisTableId { get; set; }


		///<summary>
		///Gets or sets the FieldId.
		///</summary>
		public int FieldId { get; set; }


		///<summary>
		///Gets or sets the DefaultStart.
		///</summary>
		public string DefaultStart { get; set; }


		///<summary>
		///Gets or sets the DefaultEnd.
		///</summary>
		public string DefaultEnd { get; set; }


		///<summary>
		///Gets or sets the Flags.
		///</summary>
		public int Flags { get; set; }


		///<summary>
		///Gets or sets the Slices.
		///</summary>
		public int Slices { get; set; }


		///<summary>
		///Gets or sets the ListColumnNo.
		///</summary>
		public int ListColumnNo { get; set; }


		///<summary>
		///Gets or sets the ListWidth.
		///</summary>
		public int ListWidth { get; set; }


		///<summary>
		///Gets or sets the Options.
		///</summary>
		public string Options { get; set; }


		///<summary>
		///Gets or sets the AnalysisCategoryName.
		///</summary>
		public string AnalysisCategoryName { get; set; }

		#endregion

		#region Protected Properties and Methods

		///<summary>
		///Gets the xml element name.
		///</summary>
		protected override string XmlElementName
		{
			get
			{
				return "AnalysisField";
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

				case "DefaultStart":
					if (reader.IsEmptyElement)
					{
						this.DefaultStart = string.Empty;
						reader.Read();
						break;
					}

					this.DefaultStart = reader.ReadElementContentAsString();
					break;

				case "DefaultEnd":
					if (reader.IsEmptyElement)
					{
						this.DefaultEnd = string.Empty;
						reader.Read();
						break;
					}

					this.DefaultEnd = reader.ReadElementContentAsString();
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

				case "Slices":
					if (reader.IsEmptyElement)
					{
						this.Slices = 0;
						reader.Read();
						break;
					}

					this.Slices = reader.ReadElementContentAsInt();
					break;

				case "ListColumnNo":
					if (reader.IsEmptyElement)
					{
						this.ListColumnNo = 0;
						reader.Read();
						break;
					}

					this.ListColumnNo = reader.ReadElementContentAsInt();
					break;

				case "ListWidth":
					if (reader.IsEmptyElement)
					{
						this.ListWidth = 0;
						reader.Read();
						break;
					}

					this.ListWidth = reader.ReadElementContentAsInt();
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

				case "AnalysisCategoryName":
					if (reader.IsEmptyElement)
					{
						this.AnalysisCategoryName = string.Empty;
						reader.Read();
						break;
					}

					this.AnalysisCategoryName = reader.ReadElementContentAsString();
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

			writer.WriteStartElement("AnalysisTableId");
			writer.WriteValue(this.AnalysisTableId);
			writer.WriteEndElement();

			writer.WriteStartElement("FieldId");
			writer.WriteValue(this.FieldId);
			writer.WriteEndElement();

			if (this.DefaultStart != null)
			{
				writer.WriteStartElement("DefaultStart");
				writer.WriteValue(this.DefaultStart);
				writer.WriteEndElement();
			}

			if (this.DefaultEnd != null)
			{
				writer.WriteStartElement("DefaultEnd");
				writer.WriteValue(this.DefaultEnd);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("Flags");
			writer.WriteValue(this.Flags);
			writer.WriteEndElement();

			writer.WriteStartElement("Slices");
			writer.WriteValue(this.Slices);
			writer.WriteEndElement();

			writer.WriteStartElement("ListColumnNo");
			writer.WriteValue(this.ListColumnNo);
			writer.WriteEndElement();

			writer.WriteStartElement("ListWidth");
			writer.WriteValue(this.ListWidth);
			writer.WriteEndElement();

			if (this.Options != null)
			{
				writer.WriteStartElement("Options");
				writer.WriteValue(this.Options);
				writer.WriteEndElement();
			}

			if (this.AnalysisCategoryName != null)
			{
				writer.WriteStartElement("AnalysisCategoryName");
				writer.WriteValue(this.AnalysisCategoryName);
				writer.WriteEndElement();
			}
		}

		///<summary>
		///Create a clone copy of this entity.
		///</summary>
		protected override object CreateClone()
		{
			return new AnalysisField(this);
		}

		///<summary>
		///Copy Constructor
		///</summary>
		///<param name="obj">Source Entity</param>
		protected AnalysisField(AnalysisField obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			this.AnalysisId = obj.AnalysisId;
			this.AnalysisTableId = obj.AnalysisTableId;
			this.FieldId = obj.FieldId;
			this.DefaultStart = obj.DefaultStart;
			this.DefaultEnd = obj.DefaultEnd;
			this.Flags = obj.Flags;
			this.Slices = obj.Slices;
			this.ListColumnNo = obj.ListColumnNo;
			this.ListWidth = obj.ListWidth;
			this.Options = obj.Options;
			this.AnalysisCategoryName = obj.AnalysisCategoryName;
		}
		#endregion
	}
}
