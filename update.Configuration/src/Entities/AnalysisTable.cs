namespace update.Configuration.Entities
{
	using System.Diagnostics.CodeAnalysis;
	using System;
	using System.Xml;
	using System.CodeDom.Compiler;

	///<summary>
	///The Analysis Table.
	///</summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("AnalysisTable")]
	internal class 
	AnalysisTable : EntityBase
	{
		#region Constructors

		///<summary>
		///Default Constructor
		///</summary>
		public AnalysisTable()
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
		///Gets or sets the TableId.
		///</summary>
		public int TableId { get; set; }


		///<summary>
		///Gets or sets the Occurrence.
		///</summary>
		public int Occurrence { get; set; }

		///<summary>
		///Get the Fields Collection.
		///</summary>
		public IEntityCollection<AnalysisField> Fields { get; set; }

		#endregion

		#region Protected Properties and Methods

		///<summary>
		///Gets the xml element name.
		///</summary>
		protected override string XmlElementName
		{
			get
			{
				return "AnalysisTable";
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

				case "TableId":
					if (reader.IsEmptyElement)
					{
						this.TableId = 0;
						reader.Read();
						break;
					}

					this.TableId = reader.ReadElementContentAsInt();
					break;

				case "Occurrence":
					if (reader.IsEmptyElement)
					{
						this.Occurrence = 0;
						reader.Read();
						break;
					}

					this.Occurrence = reader.ReadElementContentAsInt();
					break;

				case "AnalysisFieldCollection":
					if (this.Fields == null)
					{
						this.Fields = EntityCollection.Create<AnalysisField>();
					}

					EntityXmlTools.Read<AnalysisField>(reader, this.Fields, null);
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

			writer.WriteStartElement("TableId");
			writer.WriteValue(this.TableId);
			writer.WriteEndElement();

			writer.WriteStartElement("Occurrence");
			writer.WriteValue(this.Occurrence);
			writer.WriteEndElement();

			EntityXmlTools.Write<AnalysisField>(writer, this.Fields);
		}

		///<summary>
		///Create a clone copy of this entity.
		///</summary>
		protected override object CreateClone()
		{
			return new AnalysisTable(this);
		}

		///<summary>
		///Copy Constructor
		///</summary>
		///<param name="obj">Source Entity</param>
		protected AnalysisTable(AnalysisTable obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			this.AnalysisId = obj.AnalysisId;
			this.AnalysisTableId = obj.AnalysisTableId;
			this.TableId = obj.TableId;
			this.Occurrence = obj.Occurrence;

			if (obj.Fields != null)
				this.Fields = (IEntityCollection<AnalysisField>)obj.Fields.Clone();
		}
		#endregion
	}
}
