namespace update.Configuration.Entities
{
	using System.Data.SqlClient;

	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;

	[GeneratedCodeAttribute( "update.datamodel.codegenerator", "8.0" )]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity( "WebConfigParameterValue" )]
	internal class WebConfigParameterValue : EntityBase
	{
		public WebConfigParameterValue()
		{
			CatalogValueId = -1;
		}

		public string Value { get; set; }

		public int CatalogValueId { get; set; }

		protected override string XmlElementName
		{
			get { return "WebConfigParameterValue"; }
		}

		protected override void ReadXmlElement( System.Xml.XmlReader reader )
		{
			switch ( reader.Name )
			{
				case "Value":
					if ( reader.IsEmptyElement )
					{
						Value = string.Empty;
						reader.Read();
					}
					else
					{
						Value = reader.ReadElementContentAsString();
					}

					break;

				case "CatalogValueId":
					if ( reader.IsEmptyElement )
					{
						CatalogValueId = 0;
						reader.Read();
					}
					else
					{
						CatalogValueId = reader.ReadElementContentAsInt();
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

			if ( Value != null )
			{
				writer.WriteStartElement( "Value" );
				writer.WriteValue( Value );
				writer.WriteEndElement();
			}

			writer.WriteStartElement( "CatalogValueId" );
			writer.WriteValue( CatalogValueId );
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new WebConfigParameterValue( this );
		}

		protected WebConfigParameterValue( WebConfigParameterValue obj ) :
			base( obj )
		{
			if ( obj == null )
			{
				throw ( new System.ArgumentNullException( "obj" ) );
			}

			Value = obj.Value;
			CatalogValueId = obj.CatalogValueId;
		}
	}
}
