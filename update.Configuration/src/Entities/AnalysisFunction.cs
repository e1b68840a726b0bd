namespace update.Configuration.Entities
{
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Xml;
	using System.CodeDom.Compiler;

	///<summary>
	///The Analysis Function.
	///</summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("AnalysisFunction")]
	internal class 
	AnalysisFunction : EntityBase
	{
		#region Constructors

		///<summary>
		///Default Constructor
		///</summary>
		public AnalysisFunction()
		{
		}

		#endregion

		#region Public Properties

		///<summary>
		///Gets or sets the FunctionName.
		///</summary>
		public string FunctionName { get; set; }


		///<summary>
		///Gets or sets the Description.
		///</summary>
		public string Description { get; set; }

		#endregion

		#region Protected Properties and Methods

		///<summary>
		///Gets the xml element name.
		///</summary>
		protected override string XmlElementName
		{
			get
			{
				return "AnalysisFunction";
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
				case "FunctionName":
					if (reader.IsEmptyElement)
					{
						this.FunctionName = string.Empty;
						reader.Read();
						break;
					}

					this.FunctionName = reader.ReadElementContentAsString();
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

			if (this.FunctionName != null)
			{
				writer.WriteStartElement("FunctionName");
				writer.WriteValue(this.FunctionName);
				writer.WriteEndElement();
			}

			if (this.Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(this.Description);
				writer.WriteEndElement();
			}
		}

		///<summary>
		///Create a clone copy of this entity.
		///</summary>
		protected override object CreateClone()
		{
			return new AnalysisFunction(this);
		}

		///<summary>
		///Copy Constructor
		///</summary>
		///<param name="obj">Source Entity</param>
		protected AnalysisFunction(AnalysisFunction obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			this.FunctionName = obj.FunctionName;
			this.Description = obj.Description;
		}
		#endregion
	}
}
