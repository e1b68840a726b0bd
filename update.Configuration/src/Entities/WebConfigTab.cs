namespace update.Configuration.Entities
{
	using System.Data.SqlClient;

	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;
	
	[GeneratedCodeAttribute( "update.datamodel.codegenerator", "8.0" )]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity( "WebConfigTab" )]
	internal class WebConfigTab : EntityBase
	{
		public WebConfigTab()
		{
			TextGroupId = -1;
			TextId = -1;
		}

		public int WebConfigLayoutId { get; set; }

		public int WebConfigTabId { get; set; }

		public int TextGroupId { get; set; }

		public int TextId { get; set; }

		public IEntityCollection<WebConfigTabItem> Fields { get; set; }

		protected override string XmlElementName
		{
			get { return "WebConfigTab"; }
		}

		protected override void ReadXmlElement( System.Xml.XmlReader reader )
		{
			switch ( reader.Name )
			{
				case "WebConfigLayoutId":
					if ( reader.IsEmptyElement )
					{
						WebConfigLayoutId = 0;
						reader.Read();
					}
					else
					{
						WebConfigLayoutId = reader.ReadElementContentAsInt();
					}

					break;

				case "WebConfigTabId":
					if ( reader.IsEmptyElement )
					{
						WebConfigTabId = 0;
						reader.Read();
					}
					else
					{
						WebConfigTabId = reader.ReadElementContentAsInt();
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

				case "WebConfigTabItemCollection":
					if ( Fields == null )
					{
						Fields =
							EntityCollection.Create< WebConfigTabItem >();
					}

					EntityXmlTools.Read( reader,
					                     Fields,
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

			writer.WriteStartElement( "WebConfigLayoutId" );
			writer.WriteValue( WebConfigLayoutId );
			writer.WriteEndElement();

			writer.WriteStartElement( "WebConfigTabId" );
			writer.WriteValue( WebConfigTabId );
			writer.WriteEndElement();

			writer.WriteStartElement( "TextGroupId" );
			writer.WriteValue( TextGroupId );
			writer.WriteEndElement();

			writer.WriteStartElement( "TextId" );
			writer.WriteValue( TextId );
			writer.WriteEndElement();
			EntityXmlTools.Write( writer,
			                      Fields );
		}

		protected override object CreateClone()
		{
			return new WebConfigTab( this );
		}

		protected WebConfigTab( WebConfigTab obj ) :
			base( obj )
		{
			if ( obj == null )
			{
				throw ( new System.ArgumentNullException( "obj" ) );
			}

			WebConfigLayoutId = obj.WebConfigLayoutId;
			WebConfigTabId = obj.WebConfigTabId;
			TextGroupId = obj.TextGroupId;
			TextId = obj.TextId;

			if ( obj.Fields != null )
			{
				Fields =
					(IEntityCollection< WebConfigTabItem >)
					obj.Fields.Clone();
			}
		}
	}

	[GeneratedCodeAttribute( "update.datamodel.codegenerator", "8.0" )]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity( "WebConfigTabItem" )]
	internal class WebConfigTabItem : EntityBase
	{
		public WebConfigTabItem()
		{
		}

		public int WebConfigLayoutId { get; set; }

		public int WebConfigTabId { get; set; }

		public int WebConfigTabItemId { get; set; }

		protected override string XmlElementName
		{
			get { return "WebConfigTabItem"; }
		}

		protected override void ReadXmlElement( System.Xml.XmlReader reader )
		{
			switch ( reader.Name )
			{
				case "WebConfigLayoutId":
					if ( reader.IsEmptyElement )
					{
						WebConfigLayoutId = 0;
						reader.Read();
					}
					else
					{
						WebConfigLayoutId = reader.ReadElementContentAsInt();
					}

					break;

				case "WebConfigTabId":
					if ( reader.IsEmptyElement )
					{
						WebConfigTabId = 0;
						reader.Read();
					}
					else
					{
						WebConfigTabId = reader.ReadElementContentAsInt();
					}

					break;

				case "WebConfigTabItemId":
					if ( reader.IsEmptyElement )
					{
						WebConfigTabItemId = 0;
						reader.Read();
					}
					else
					{
						WebConfigTabItemId = reader.ReadElementContentAsInt();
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

			writer.WriteStartElement( "WebConfigLayoutId" );
			writer.WriteValue( WebConfigLayoutId );
			writer.WriteEndElement();

			writer.WriteStartElement( "WebConfigTabId" );
			writer.WriteValue( WebConfigTabId );
			writer.WriteEndElement();

			writer.WriteStartElement( "WebConfigTabItemId" );
			writer.WriteValue( WebConfigTabItemId );
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new WebConfigTabItem( this );
		}

		protected WebConfigTabItem( WebConfigTabItem obj ) :
			base( obj )
		{
			if ( obj == null )
			{
				throw ( new System.ArgumentNullException( "obj" ) );
			}

			WebConfigLayoutId = obj.WebConfigLayoutId;
			WebConfigTabId = obj.WebConfigTabId;
			WebConfigTabItemId = obj.WebConfigTabItemId;
		}
	}
}
