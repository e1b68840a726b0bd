namespace update.Configuration.Entities
{
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Xml;
	using System.CodeDom.Compiler;

	///<summary>
	///The Analysis Flag.
	///</summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("AnalysisFlag")]
	internal class 
	AnalysisFlag : EntityBase
	{
		#region Constructors

		///<summary>
		///Default Constructor
		///</summary>
		public AnalysisFlag()
		{
		}

		#endregion

		#region Public Properties

		///<summary>
		///Gets or sets the Mask.
		///</summary>
		public int Mask { get; set; }


		///<summary>
		///Gets or sets the Description.
		///</summary>
		public string Description { get; set; }


		///<summary>
		///Gets or sets the DisplayOrder.
		///</summary>
		public int DisplayOrder { get; set; }


		///<summary>
		///Gets or sets the FieldTypes.
		///</summary>
		public int FieldTypes { get; set; }


		///<summary>
		///Gets or sets the Function.
		///</summary>
		public string Function { get; set; }

		#endregion

		#region Protected Properties and Methods

		///<summary>
		///Gets the xml element name.
		///</summary>
		protected override string XmlElementName
		{
			get
			{
				return "AnalysisFlag";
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

				case "Description":
					if (reader.IsEmptyElement)
					{
						this.Description = string.Empty;
						reader.Read();
						break;
					}

					this.Description = reader.ReadElementContentAsString();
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

				case "FieldTypes":
					if (reader.IsEmptyElement)
					{
						this.FieldTypes = 0;
						reader.Read();
						break;
					}

					this.FieldTypes = reader.ReadElementContentAsInt();
					break;

				case "Function":
					if (reader.IsEmptyElement)
					{
						this.Function = string.Empty;
						reader.Read();
						break;
					}

					this.Function = reader.ReadElementContentAsString();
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

			if (this.Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(this.Description);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("DisplayOrder");
			writer.WriteValue(this.DisplayOrder);
			writer.WriteEndElement();

			writer.WriteStartElement("FieldTypes");
			writer.WriteValue(this.FieldTypes);
			writer.WriteEndElement();

			if (this.Function != null)
			{
				writer.WriteStartElement("Function");
				writer.WriteValue(this.Function);
				writer.WriteEndElement();
			}
		}

		///<summary>
		///Create a clone copy of this entity.
		///</summary>
		protected override object CreateClone()
		{
			return new AnalysisFlag(this);
		}

		///<summary>
		///Copy Constructor
		///</summary>
		///<param name="obj">Source Entity</param>
		protected AnalysisFlag(AnalysisFlag obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			this.Mask = obj.Mask;
			this.Description = obj.Description;
			this.DisplayOrder = obj.DisplayOrder;
			this.FieldTypes = obj.FieldTypes;
			this.Function = obj.Function;
		}
		#endregion
	}
}
