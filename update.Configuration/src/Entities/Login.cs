using System;
using System.Xml;
using update.Configuration.Schema;
using update.Lib.Extensions;

namespace update.Configuration.Entities
{
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("Login")]
	class Login : EntityBase
	{
		public string DisplayUserName { get { return ToDisplayUserName(Name); } }

		public static string ToDisplayUserName(string userName)
		{
			return userName.TrimBefore(':');
		}

		public Login()
		{
			AllowConfigId = -1;
			AllowVerticalId = -1;
		}

		public string Password { get; set; }

		public int AllowConfigId { get; set; }

		public int AllowVerticalId { get; set; }

		public string ConfigMode { get; set; }

		public string UserGroup { get; set; }

		protected override string XmlElementName { get { return "Login"; } }

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "Password":

					if (reader.IsEmptyElement)
					{
						Password = String.Empty;
						reader.Read();
						break;
					}

					Password = reader.ReadElementContentAsString();
					break;

				case "AllowConfigId":

					if (reader.IsEmptyElement)
					{
						AllowConfigId = 0;
						reader.Read();
						break;
					}

					AllowConfigId = reader.ReadElementContentAsInt();
					break;

				case "AllowVerticalId":

					if (reader.IsEmptyElement)
					{
						AllowVerticalId = 0;
						reader.Read();
						break;
					}

					AllowVerticalId = reader.ReadElementContentAsInt();
					break;

				case "ConfigMode":

					if (reader.IsEmptyElement)
					{
						ConfigMode = String.Empty;
						reader.Read();
						break;
					}

					ConfigMode = reader.ReadElementContentAsString();
					break;

				case "UserGroup":

					if (reader.IsEmptyElement)
					{
						UserGroup = String.Empty;
						reader.Read();
						break;
					}

					UserGroup = reader.ReadElementContentAsString();
					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			if (Password != null)
			{
				writer.WriteStartElement("Password");
				writer.WriteValue(Password);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("AllowConfigId");
			writer.WriteValue(AllowConfigId);
			writer.WriteEndElement();

			writer.WriteStartElement("AllowVerticalId");
			writer.WriteValue(AllowVerticalId);
			writer.WriteEndElement();

			if (ConfigMode != null)
			{
				writer.WriteStartElement("ConfigMode");
				writer.WriteValue(ConfigMode);
				writer.WriteEndElement();
			}

			if (UserGroup != null)
			{
				writer.WriteStartElement("UserGroup");
				writer.WriteValue(UserGroup);
				writer.WriteEndElement();
			}
		}

		protected override object CreateClone()
		{
			return new Login(this);
		}

		protected Login(Login obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			Password = obj.Password;
			AllowConfigId = obj.AllowConfigId;
			AllowVerticalId = obj.AllowVerticalId;
			ConfigMode = obj.ConfigMode;
			UserGroup = obj.UserGroup;
		}
	}
}
