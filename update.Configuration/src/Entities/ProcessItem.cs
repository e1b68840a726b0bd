namespace update.Configuration.Entities
{
	using System.Data.SqlClient;

	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;

	[GeneratedCodeAttribute( "update.datamodel.codegenerator", "8.0" )]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity( "ProcessItem" )]
	internal class ProcessItem : EntityBase
	{
		public ProcessItem()
		{
			Nr = -1;
			TextGroupId = -1;
			TextId = -1;
			ParentNr = -1;
			HelpTextGroupId = -1;
			HelpTextId = -1;
		}

		public int ProcessId { get; set; }

		public string ItemType { get; set; }

		public int Nr { get; set; }

		public string Description { get; set; }

		public int Flags { get; set; }

		public int ActionId { get; set; }

		public int TextGroupId { get; set; }

		public int TextId { get; set; }

		public string StepName { get; set; }

		public string View { get; set; }

		public string DataProvider { get; set; }

		public string ExpressionType { get; set; }

		public string Expression { get; set; }

		public int ParentNr { get; set; }

		public int HelpTextGroupId { get; set; }

		public int HelpTextId { get; set; }

		protected override string XmlElementName
		{
			get { return "ProcessItem"; }
		}

		protected override void ReadXmlElement( System.Xml.XmlReader reader )
		{
			switch ( reader.Name )
			{
				case "ProcessId":
					if ( reader.IsEmptyElement )
					{
						ProcessId = 0;
						reader.Read();
					}
					else
					{
						ProcessId = reader.ReadElementContentAsInt();
					}

					break;

				case "ItemType":
					if ( reader.IsEmptyElement )
					{
						ItemType = string.Empty;
						reader.Read();
					}
					else
					{
						ItemType = reader.ReadElementContentAsString();
					}

					break;

				case "Nr":
					if ( reader.IsEmptyElement )
					{
						Nr = 0;
						reader.Read();
					}
					else
					{
						Nr = reader.ReadElementContentAsInt();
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

				case "Flags":
					if ( reader.IsEmptyElement )
					{
						Flags = 0;
						reader.Read();
					}
					else
					{
						Flags = reader.ReadElementContentAsInt();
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

				case "StepName":
					if ( reader.IsEmptyElement )
					{
						StepName = string.Empty;
						reader.Read();
					}
					else
					{
						StepName = reader.ReadElementContentAsString();
					}

					break;

				case "View":
					if ( reader.IsEmptyElement )
					{
						View = string.Empty;
						reader.Read();
					}
					else
					{
						View = reader.ReadElementContentAsString();
					}

					break;

				case "DataProvider":
					if ( reader.IsEmptyElement )
					{
						DataProvider = string.Empty;
						reader.Read();
					}
					else
					{
						DataProvider = reader.ReadElementContentAsString();
					}

					break;

				case "ExpressionType":
					if ( reader.IsEmptyElement )
					{
						ExpressionType = string.Empty;
						reader.Read();
					}
					else
					{
						ExpressionType = reader.ReadElementContentAsString();
					}

					break;

				case "Expression":
					if ( reader.IsEmptyElement )
					{
						Expression = string.Empty;
						reader.Read();
					}
					else
					{
						Expression = reader.ReadElementContentAsString();
					}

					break;

				case "ParentNr":
					if ( reader.IsEmptyElement )
					{
						ParentNr = 0;
						reader.Read();
					}
					else
					{
						ParentNr = reader.ReadElementContentAsInt();
					}

					break;

				case "HelpTextGroupId":
					if ( reader.IsEmptyElement )
					{
						HelpTextGroupId = 0;
						reader.Read();
					}
					else
					{
						HelpTextGroupId =
							reader.ReadElementContentAsInt();
					}

					break;

				case "HelpTextId":
					if ( reader.IsEmptyElement )
					{
						HelpTextId = 0;
						reader.Read();
					}
					else
					{
						HelpTextId = reader.ReadElementContentAsInt();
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

			writer.WriteStartElement( "ProcessId" );
			writer.WriteValue( ProcessId );
			writer.WriteEndElement();

			if ( ItemType != null )
			{
				writer.WriteStartElement( "ItemType" );
				writer.WriteValue( ItemType );
				writer.WriteEndElement();
			}

			writer.WriteStartElement( "Nr" );
			writer.WriteValue( Nr );
			writer.WriteEndElement();

			if ( Description != null )
			{
				writer.WriteStartElement( "Description" );
				writer.WriteValue( Description );
				writer.WriteEndElement();
			}

			writer.WriteStartElement( "Flags" );
			writer.WriteValue( Flags );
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

			if ( StepName != null )
			{
				writer.WriteStartElement( "StepName" );
				writer.WriteValue( StepName );
				writer.WriteEndElement();
			}

			if ( View != null )
			{
				writer.WriteStartElement( "View" );
				writer.WriteValue( View );
				writer.WriteEndElement();
			}

			if ( DataProvider != null )
			{
				writer.WriteStartElement( "DataProvider" );
				writer.WriteValue( DataProvider );
				writer.WriteEndElement();
			}

			if ( ExpressionType != null )
			{
				writer.WriteStartElement( "ExpressionType" );
				writer.WriteValue( ExpressionType );
				writer.WriteEndElement();
			}

			if ( Expression != null )
			{
				writer.WriteStartElement( "Expression" );
				writer.WriteValue( Expression );
				writer.WriteEndElement();
			}

			writer.WriteStartElement( "ParentNr" );
			writer.WriteValue( ParentNr );
			writer.WriteEndElement();

			writer.WriteStartElement( "HelpTextGroupId" );
			writer.WriteValue( HelpTextGroupId );
			writer.WriteEndElement();

			writer.WriteStartElement( "HelpTextId" );
			writer.WriteValue( HelpTextId );
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new ProcessItem( this );
		}

		protected ProcessItem( ProcessItem obj ) :
			base( obj )
		{
			if ( obj == null )
			{
				throw ( new System.ArgumentNullException( "obj" ) );
			}

			ProcessId = obj.ProcessId;
			ItemType = obj.ItemType;
			Nr = obj.Nr;
			Description = obj.Description;
			Flags = obj.Flags;
			ActionId = obj.ActionId;
			TextGroupId = obj.TextGroupId;
			TextId = obj.TextId;
			StepName = obj.StepName;
			View = obj.View;
			DataProvider = obj.DataProvider;
			ExpressionType = obj.ExpressionType;
			Expression = obj.Expression;
			ParentNr = obj.ParentNr;
			HelpTextGroupId = obj.HelpTextGroupId;
			HelpTextId = obj.HelpTextId;
		}
	}
}
