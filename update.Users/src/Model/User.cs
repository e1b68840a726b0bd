/*
 * Holds one user entry (type, name, password) plus who last changed it and when, and converts it
 * to and from a <User> XML element. Each string setter ignores an ordinally equal value and
 * otherwise calls OnPropertyChanged, which stamps LastModified with local time and LastModifiedBy
 * with the environment account. FromXml and Apply assign the stamps after the strings, so loaded
 * or copied stamps win over the ones the setters just wrote. DateTime.MinValue stands for a
 * missing lastModified in both directions.
 */
using System;
using System.Globalization;
using System.Xml;

using update.Lib;
using update.Users.Interfaces;

namespace update.Users.Model
{
	internal class User : IUser, ICloneable
	{
		private string _userName;
		private string _userType;
		private string _password;

		public string UserName
		{
			get
			{
				return _userName;
			}
			set
			{
				// CompareOrdinal treats two nulls as equal, so reassigning null or the same text
				// leaves the change stamps untouched.
				if (String.CompareOrdinal(_userName, value) == 0)
				{
					return;
				}

				_userName = value;
				OnPropertyChanged();
			}
		}

		public string UserType
		{
			get
			{
				return _userType;
			}
			set
			{
				if (String.CompareOrdinal(_userType, value) == 0)
				{
					return;
				}

				_userType = value;
				OnPropertyChanged();
			}
		}

		public string Password
		{
			get
			{
				return _password;
			}
			set
			{
				if (String.CompareOrdinal(_password, value) == 0)
				{
					return;
				}

				_password = value;
				OnPropertyChanged();
			}
		}

		public DateTime LastModified { get; set; }
		public string LastModifiedBy { get; set; }

		public static IUser FromXml(XmlElement node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			
			XmlNode nameNode = node.SelectSingleNode("Name");
			XmlNode passwordNode = node.SelectSingleNode("Password");
			XmlAttribute lastModifiedAttribute = node.Attributes["lastModified"];
			XmlAttribute lastModifiedByAttribute = node.Attributes["lastModifiedBy"];

			// The stamps are assigned after the string properties because on this class those
			// setters call OnPropertyChanged. In the other order, the current time and account
			// would replace the values read from the element.
			var user = UsersResolver.Get<IUser>();
			user.UserType = node.Attributes["type"] == null ? null : node.Attributes["type"].Value;
			user.UserName = nameNode == null ? null : nameNode.InnerText;
			user.Password = passwordNode == null ? null : passwordNode.InnerText;
			// A missing lastModified attribute becomes DateTime.MinValue, the same value ToXml
			// treats as nothing to write.
			user.LastModified = lastModifiedAttribute == null ? DateTime.MinValue : XmlConvert.ToDateTime(lastModifiedAttribute.Value, XmlDateTimeSerializationMode.RoundtripKind);
			user.LastModifiedBy = lastModifiedByAttribute == null ? null : lastModifiedByAttribute.Value;
			
			return user;
		}

		public void ToXml(XmlElement node)
		{
			// New nodes must be created by the element's own document before they can be appended
			// to it.
			Assumes.NotNull(node.OwnerDocument);
			XmlDocument document = node.OwnerDocument;

			XmlAttribute typeAttribute = document.CreateAttribute("type");
			typeAttribute.Value = UserType;
			node.Attributes.Append(typeAttribute);

			if (UserName != null)
			{
				XmlElement nameElement = document.CreateElement("Name");
				nameElement.InnerText = UserName;
				node.AppendChild(nameElement);
			}

			if (Password != null)
			{
				XmlElement passwordElement = document.CreateElement("Password");
				passwordElement.InnerText = Password;
				node.AppendChild(passwordElement);
			}

			if (LastModified != DateTime.MinValue)
			{
				typeAttribute = document.CreateAttribute("lastModified");
				typeAttribute.Value = XmlConvert.ToString(LastModified, XmlDateTimeSerializationMode.RoundtripKind);
				node.Attributes.Append(typeAttribute);
			}

			if (!String.IsNullOrEmpty(LastModifiedBy))
			{
				typeAttribute = document.CreateAttribute("lastModifiedBy");
				typeAttribute.Value = LastModifiedBy;
				node.Attributes.Append(typeAttribute);
			}
		}

		public override string ToString()
		{
			return String.Format("UserType: {0}, UserName: {1}", UserType, UserName);
		}

		public virtual void OnPropertyChanged()
		{
			// Example: domain HQ and account admin give HQ\admin, and an empty domain leaves just
			// admin.
			LastModified = DateTime.Now;

			var settings = UsersResolver.Get<IApplicationSettings>();
			string domainName = settings.EnvironmentUserDomainName;
			string userName = settings.EnvironmentUserName;

			LastModifiedBy = String.IsNullOrEmpty(domainName) ? userName : String.Format(CultureInfo.InvariantCulture, "{0}\\{1}", domainName, userName);
		}

		public static bool IsDefault(User user)
		{
			if (user == null)
			{
				throw new ArgumentNullException("user");
			}

			// The comparison is ordinal and case-sensitive, so a type of default does not count.
			return String.CompareOrdinal(user.UserType, "Default") == 0 || String.CompareOrdinal(user.UserType, "Special") == 0;
		}

		#region IClone

		public object Clone()
		{
			var user = new User();
			user.Apply(this);
			return user;
		}

		public void Apply(IUser user)
		{
			if (user == null)
			{
				throw new ArgumentNullException("user");
			}

			// LastModified and LastModifiedBy are copied last because the three setters above
			// restamp them whenever a value differs.
			UserType = user.UserType;
			UserName = user.UserName;
			Password = user.Password;
			LastModified = user.LastModified;
			LastModifiedBy = user.LastModifiedBy;
		}
		#endregion
	}
}
