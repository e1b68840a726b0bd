namespace update.Configuration.Entities
{
	using System.Data.SqlClient;

	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;

	[GeneratedCodeAttribute( "update.datamodel.codegenerator", "8.0" )]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity( "ProcessContinue" )]
	internal class ProcessContinue : EntityBase
	{
		public ProcessContinue()
		{
			TextGroupId = -1;
			TextId = -1;
		}

		public int TextGroupId { get; set; }

		public int TextId { get; set; }

		public IEntityCollection< ProcessContinueOption > Options { get;
			set; }

		protected override string XmlElementName
		{
			get { return "ProcessContinue"; }
		}

		protected override void ReadXmlElement( System.Xml.XmlReader reader )
		{
			switch ( reader.Name )
			{
				case "TextGroupId":
					if ( reader.IsEmptyElement )
					{
						TextGroupId = 0;
						reader.Read();
					}
					else
					{
						TextGroupId = reader.ReadElementContentAsInt();
					}

					break;

				case "TextId":
					if ( reader.IsEmptyElement )
					{
						TextId = 0;
						reader.Read();
					}
					else
					{
						TextId = reader.ReadElementContentAsInt();
					}

					break;

				case "ProcessContinueOptionCollection":
					if ( Options == null )
					{
						Options =
							EntityCollection.Create
								<ProcessContinueOption>();
					}

					EntityXmlTools.Read( reader,
					                     Options,
					                     null );
					break;

				default:
					base.ReadXmlElement( reader );
					break;
			}
		}

		protected override void WriteXmlElements(
			System.Xml.XmlWriter writer )
		{
			base.WriteXmlElements( writer );

			writer.WriteStartElement( "TextGroupId" );
			writer.WriteValue( TextGroupId );
			writer.WriteEndElement();

			writer.WriteStartElement( "TextId" );
			writer.WriteValue( TextId );
			writer.WriteEndElement();
			EntityXmlTools.Write( writer,
			                      Options );
		}

		protected override object CreateClone()
		{
			return new ProcessContinue( this );
		}

		protected ProcessContinue( ProcessContinue obj ) :
			base( obj )
		{
			if ( obj == null )
			{
				throw ( new System.ArgumentNullException( "obj" ) );
			}

			TextGroupId = obj.TextGroupId;
			TextId = obj.TextId;

			if ( obj.Options != null )
			{
				Options =
					(IEntityCollection< ProcessContinueOption >)
					obj.Options.Clone();
			}
		}
	}

	[GeneratedCodeAttribute( "update.datamodel.codegenerator", "8.0" )]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity( "ProcessContinueOption" )]
	internal class ProcessContinueOption : EntityBase
	{
		public ProcessContinueOption()
		{
			TextGroupId = -1;
			TextId = -1;
		}

		public int ProcessContinueId { get; set; }

		public int ProcessContinueOptionId { get; set; }

		public int SortOrder { get; set; }

		public int ActionId { get; set; }

		public int TextGroupId { get; set; }

		public int TextId { get; set; }

		protected override string XmlElementName
		{
			get { return "ProcessContinueOption"; }
		}

		protected override void ReadXmlElement( System.Xml.XmlReader reader )
		{
			switch ( reader.Name )
			{
				case "ProcessContinueId":
					if ( reader.IsEmptyElement )
					{
						ProcessContinueId = 0;
						reader.Read();
					}
					else
					{
						ProcessContinueId = reader.ReadElementContentAsInt();
					}

					break;

				case "ProcessContinueOptionId":
					if ( reader.IsEmptyElement )
					{
						ProcessContinueOptionId = 0;
						reader.Read();
					}
					else
					{
						ProcessContinueOptionId =
							reader.ReadElementContentAsInt();
					}

					break;

				case "SortOrder":
					if ( reader.IsEmptyElement )
					{
						SortOrder = 0;
						reader.Read();
					}
					else
					{
						SortOrder = reader.ReadElementContentAsInt();
					}

					break;

				case "ActionId":
					if ( reader.IsEmptyElement )
					{
						ActionId = 0;
						reader.Read();
					}
					else
					{
						ActionId = reader.ReadElementContentAsInt();
					}

					break;

				case "TextGroupId":
					if ( reader.IsEmptyElement )
					{
						TextGroupId = 0;
						reader.Read();
					}
					else
					{
						TextGroupId = reader.ReadElementContentAsInt();
					}

					break;

				case "TextId":
					if ( reader.IsEmptyElement )
					{
						TextId = 0;
						reader.Read();
					}
					else
					{
						TextId = reader.ReadElementContentAsInt();
					}

					break;

				default:
					base.ReadXmlElement( reader );
					break;
			}
		}

		protected override void WriteXmlElements(
			System.Xml.XmlWriter writer )
		{
			base.WriteXmlElements( writer );

			writer.WriteStartElement( "ProcessContinueId" );
			writer.WriteValue( ProcessContinueId );
			writer.WriteEndElement();

			writer.WriteStartElement( "ProcessContinueOptionId" );
			writer.WriteValue( ProcessContinueOptionId );
			writer.WriteEndElement();

			writer.WriteStartElement( "SortOrder" );
			writer.WriteValue( SortOrder );
			writer.WriteEndElement();

			writer.WriteStartElement( "ActionId" );
			writer.WriteValue( ActionId );
			writer.WriteEndElement();

			writer.WriteStartElement( "TextGroupId" );
			writer.WriteValue( TextGroupId );
			writer.WriteEndElement();

			writer.WriteStartElement( "TextId" );
			writer.WriteValue( TextId );
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new ProcessContinueOption( this );
		}

		protected ProcessContinueOption( ProcessContinueOption obj ) :
			base( obj )
		{
			if ( obj == null )
			{
				throw ( new System.ArgumentNullException( "obj" ) );
			}

			ProcessContinueId = obj.ProcessContinueId;
			ProcessContinueOptionId = obj.ProcessContinueOptionId;
			SortOrder = obj.SortOrder;
			ActionId = obj.ActionId;
			TextGroupId = obj.TextGroupId;
			TextId = obj.TextId;
		}
	}
}
