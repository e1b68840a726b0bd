namespace update.Configuration.Entities
{
	using System.Data.SqlClient;

	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;

	[GeneratedCodeAttribute( "update.datamodel.codegenerator", "8.0" )]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity( "ProcessAsk" )]
	internal class ProcessAsk : EntityBase
	{
		public ProcessAsk()
		{
		}

		public int GetName { get; set; }

		public string Description { get; set; }

		public IEntityCollection<ProcessAskItem> Items { get; set; }

		protected override string XmlElementName
		{
			get { return "ProcessAsk"; }
		}

		protected override void ReadXmlElement( System.Xml.XmlReader reader )
		{
			switch ( reader.Name )
			{
				case "GetName":
					if ( reader.IsEmptyElement )
					{
						GetName = 0;
						reader.Read();
					}
					else
					{
						GetName = reader.ReadElementContentAsInt();
					}

					break;

				case "Description":
					if ( reader.IsEmptyElement )
					{
						Description = string.Empty;
						reader.Read();
					}
					else
					{
						Description = reader.ReadElementContentAsString();
					}

					break;

				case "ProcessAskItemCollection":
					if ( Items == null )
					{
						Items =
							EntityCollection.Create< ProcessAskItem >();
					}

					EntityXmlTools.Read( reader,
					                     Items,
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

			writer.WriteStartElement( "GetName" );
			writer.WriteValue( GetName );
			writer.WriteEndElement();

			if ( Description != null )
			{
				writer.WriteStartElement( "Description" );
				writer.WriteValue( Description );
				writer.WriteEndElement();
			}
			EntityXmlTools.Write( writer,
			                      Items );
		}

		protected override object CreateClone()
		{
			return new ProcessAsk( this );
		}

		protected ProcessAsk( ProcessAsk obj ) :
			base( obj )
		{
			if ( obj == null )
			{
				throw ( new System.ArgumentNullException( "obj" ) );
			}

			GetName = obj.GetName;
			Description = obj.Description;

			if ( obj.Items != null )
			{
				Items =
					(IEntityCollection< ProcessAskItem >)
					obj.Items.Clone();
			}
		}
	}

	[GeneratedCodeAttribute( "update.datamodel.codegenerator", "8.0" )]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity( "ProcessAskItemType" )]
	internal class ProcessAskItemType : EntityBase
	{
		public ProcessAskItemType()
		{
		}

		public string ParameterLabel { get; set; }

		protected override string XmlElementName
		{
			get { return "ProcessAskItemType"; }
		}

		protected override void ReadXmlElement( System.Xml.XmlReader reader )
		{
			switch ( reader.Name )
			{
				case "ParameterLabel":
					if ( reader.IsEmptyElement )
					{
						ParameterLabel = string.Empty;
						reader.Read();
					}
					else
					{
						ParameterLabel =
							reader.ReadElementContentAsString();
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

			if ( ParameterLabel != null )
			{
				writer.WriteStartElement( "ParameterLabel" );
				writer.WriteValue( ParameterLabel );
				writer.WriteEndElement();
			}
		}

		protected override object CreateClone()
		{
			return new ProcessAskItemType( this );
		}

		protected ProcessAskItemType( ProcessAskItemType obj ) :
			base( obj )
		{
			if ( obj == null )
			{
				throw ( new System.ArgumentNullException( "obj" ) );
			}

			ParameterLabel = obj.ParameterLabel;
		}
	}
}
