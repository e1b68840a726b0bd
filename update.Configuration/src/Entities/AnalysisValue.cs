namespace update.Configuration.Entities
{
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Xml;
	using System.CodeDom.Compiler;

	///<summary>
	///The Analysis Value.
	///</summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("AnalysisValue")]
	internal class 
	AnalysisValue : EntityBase
	{
		#region Constructors

		///<summary>
		///Default Constructor
		///</summary>
		public AnalysisValue()
		{
			this.TextGroupId = -1;
			this.TextId = -1;
		}

		#endregion

		#region Public Properties

		///<summary>
		///Gets or sets the AnalysisId.
		///</summary>
		public int AnalysisId { get; set; }


		///<summary>
		///Gets or sets the AnalysisValueId.
		///</summary>
		public int AnalysisValueId { get; set; }


		///<summary>
		///Gets or sets the ValueName.
		///</summary>
		public string ValueName { get; set; }


		///<summary>
		///Gets or sets the ValueType.
		///</summary>
		public string ValueType { get; set; }


		///<summary>
		///Gets or sets the Formula.
		///</summary>
		public string Formula { get; set; }


		///<summary>
		///Gets or sets the TextGroupId.
		///</summary>
		public int TextGroupId { get; set; }


		///<summary>
		///Gets or sets the TextId.
		///</summary>
		public int TextId { get; set; }


		///<summary>
		///Gets or sets the FixedAnalysisType.
		///</summary>
		public string FixedAnalysisType { get; set; }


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
				return "AnalysisValue";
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

				case "AnalysisValueId":
					if (reader.IsEmptyElement)
					{
						this.AnalysisValueId = 0;
						reader.Read();
						break;
					}

					this.AnalysisValueId = reader.ReadElementContentAsInt();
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

				case "ValueType":
					if (reader.IsEmptyElement)
					{
						this.ValueType = string.Empty;
						reader.Read();
						break;
					}

					this.ValueType = reader.ReadElementContentAsString();
					break;

				case "Formula":
					if (reader.IsEmptyElement)
					{
						this.Formula = string.Empty;
						reader.Read();
						break;
					}

					this.Formula = reader.ReadElementContentAsString();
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

				case "FixedAnalysisType":
					if (reader.IsEmptyElement)
					{
						this.FixedAnalysisType = string.Empty;
						reader.Read();
						break;
					}

					this.FixedAnalysisType = reader.ReadElementContentAsString();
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

			writer.WriteStartElement("AnalysisId");
			writer.WriteValue(this.AnalysisId);
			writer.WriteEndElement();

			writer.WriteStartElement("AnalysisValueId");
			writer.WriteValue(this.AnalysisValueId);
			writer.WriteEndElement();

			if (this.ValueName != null)
			{
				writer.WriteStartElement("ValueName");
				writer.WriteValue(this.ValueName);
				writer.WriteEndElement();
			}

			if (this.ValueType != null)
			{
				writer.WriteStartElement("ValueType");
				writer.WriteValue(this.ValueType);
				writer.WriteEndElement();
			}

			if (this.Formula != null)
			{
				writer.WriteStartElement("Formula");
				writer.WriteValue(this.Formula);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("TextGroupId");
			writer.WriteValue(this.TextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("TextId");
			writer.WriteValue(this.TextId);
			writer.WriteEndElement();

			if (this.FixedAnalysisType != null)
			{
				writer.WriteStartElement("FixedAnalysisType");
				writer.WriteValue(this.FixedAnalysisType);
				writer.WriteEndElement();
			}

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
			return new AnalysisValue(this);
		}

		///<summary>
		///Copy Constructor
		///</summary>
		///<param name="obj">Source Entity</param>
		protected AnalysisValue(AnalysisValue obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			this.AnalysisId = obj.AnalysisId;
			this.AnalysisValueId = obj.AnalysisValueId;
			this.ValueName = obj.ValueName;
			this.ValueType = obj.ValueType;
			this.Formula = obj.Formula;
			this.TextGroupId = obj.TextGroupId;
			this.TextId = obj.TextId;
			this.FixedAnalysisType = obj.FixedAnalysisType;
			this.Options = obj.Options;
		}
		#endregion
	}
}
