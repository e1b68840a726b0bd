using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using update.Configuration.Exceptions;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldGroup")]
	internal class FieldGroup : EntityBase
	{
		public FieldGroup()
		{
		}

		public int MultipleInfoAreas { get; set; }

		public string AdditionalFields { get; set; }

		public string Description { get; set; }

		public bool ExtendsParent { get; set; }

		public IEntityCollection<FieldGroupInfo> Infos { get; set; }
		
		protected override string XmlElementName
		{
			get { return "FieldGroup"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "MultipleInfoAreas":
					if (reader.IsEmptyElement)
					{
						MultipleInfoAreas = default(int);
						reader.Read();
					}
					else
						MultipleInfoAreas = reader.ReadElementContentAsInt();
					break;
				case "AdditionalFields":
					if (reader.IsEmptyElement)
					{
						AdditionalFields = string.Empty;
						reader.Read();
					}
					else
						AdditionalFields = reader.ReadElementContentAsString();
					break;
				case "Description":
					if (reader.IsEmptyElement)
					{
						Description = string.Empty;
						reader.Read();
					}
					else
						Description = reader.ReadElementContentAsString();
					break;
				case "ExtendsParent":
					if (reader.IsEmptyElement)
					{
						ExtendsParent = default(bool);
						reader.Read();
					}
					else
						ExtendsParent = reader.ReadElementContentAsBoolean();
					break;
				case "FieldGroupInfoCollection":
					if (Infos == null)
						Infos = EntityCollection.Create<FieldGroupInfo>();
					EntityXmlTools.Read(reader, Infos);
					break;
				default:
					base.ReadXmlElement(reader);
					break;
			} // switch (reader.Name)
		} // ReadXmlElement

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("MultipleInfoAreas");
			writer.WriteValue(MultipleInfoAreas);
			writer.WriteEndElement();
			if (AdditionalFields != null)
			{
				writer.WriteStartElement("AdditionalFields");
				writer.WriteValue(AdditionalFields);
				writer.WriteEndElement();
			}
			if (Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("ExtendsParent");
			writer.WriteValue(ExtendsParent);
			writer.WriteEndElement();
			EntityXmlTools.Write(writer, Infos);
		} // WriteXmlElements

		protected override object CreateClone()
		{
			return new FieldGroup(this);
		}

		protected FieldGroup(FieldGroup obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");
			MultipleInfoAreas = obj.MultipleInfoAreas;
			AdditionalFields = obj.AdditionalFields;
			Description = obj.Description;
			ExtendsParent = obj.ExtendsParent;
			if (obj.Infos != null)
				Infos = (IEntityCollection<FieldGroupInfo>)obj.Infos.Clone();
		}

		///<summary>
		///Gets the table id.
		///</summary>
		public int TableId
		{
			get
			{
				if (Infos != null && Infos.Count > 0)
					return Infos[0].TableId;
				return -1;
			}
		}

		public override void OnPostRead()
		{
			base.OnPostRead();
			if (Infos == null || Infos.Count <= 0)
				throw new ConfigurationException(string.Format("Invalid field group '{0}'. No field info is assigned to the field group!", this));
			if (Infos.Count  > 1)
				throw new ConfigurationException(string.Format("Invalid field group '{0}'. Field groups with multiple info areas are not supported!", this)); 
		}
	}
}
