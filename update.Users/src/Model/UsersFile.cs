/*
 * Keeps the list of users behind one XML document: it loads the document from a file or string,
 * decrypts it, and writes it back with optional per-element encryption. Load refills the list and
 * records whether the source was encrypted and with which key, so a later save keeps that state
 * unless Encrypted is changed. Saving rebuilds every User element from the list, encrypts the
 * elements if required, then writes them to the chosen path. The key name starts from the
 * KeyContainer app setting or the built-in default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;

using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Cryptography;
using update.Users.Interfaces;

namespace update.Users.Model
{
	internal class UsersFile : IUsersFile
	{
		#region Fields

		public const string DefaultEncryptionKeyName = "update.eight.users";
		internal const bool DefaultEncrypted = true;
		/// <summary>
		/// Callers share this list through Users. Load appends to it, so every load path clears it
		/// first.
		/// </summary>
		private readonly ObservableCollection<IUser> _users = new ObservableCollection<IUser>();
		private XmlDocument _document;
		#endregion

		#region Constructors

		public UsersFile()
		{
			var settings = UsersResolver.Get<IApplicationSettings>();
			string keyName = settings.GetAppSetting("KeyContainer");

			EncryptionKeyName = keyName ?? DefaultEncryptionKeyName;
			Encrypted = DefaultEncrypted;
		}
		#endregion

		#region IUsersFile

		public string FileName { get; set; }
		public string EncryptionKeyName { get; set; }

		[NotNull]
		public IList<IUser> Users
		{
			get
			{
				return _users;
			}
		}

		public bool Encrypted { get; set; }

		public void LoadFromFile()
		{
			Users.Clear();

			string fileName = FileName;

			UsersResolver.Get<ILogExtensions>().Info(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Loading XML file '{0}'", fileName));
			_document = UsersResolver.Get<XmlDocument>();
			// A null resolver stops the document from fetching external resources such as DTDs
			// while parsing.
			_document.XmlResolver = null;
			_document.Load(fileName);
			Load();
		}

		public virtual void LoadXml(string xml)
		{
			Users.Clear();

			_document = UsersResolver.Get<XmlDocument>();
			_document.XmlResolver = null;
			_document.LoadXml(xml);
			Load();
		}

		public void AssertDefaultUsers()
		{
			// A configured DefaultUsers section replaces the current list and forces encryption
			// on. It must itself hold at least one User with a type and a name, or LoadXml throws.
			var section = UsersResolver.Get<IApplicationSettings>().GetConfigurationSection("update.users/DefaultUsers") as XmlNode;
			if (section != null)
			{
				LoadXml(section.InnerXml);
				Encrypted = true;
			}

			if (Users.Count > 0)
			{
				return;
			}

			// Both inserts go to index 0, so the final order is Default first, then Special.
			Users.Insert(0, new User {UserType = "Special", UserName = "SU", Password = String.Empty});
			Users.Insert(0, new User {UserType = "Default", UserName = "WWW", Password = String.Empty});
		}

		public void SaveToFile(string outputFileName = null)
		{
			outputFileName = outputFileName ?? FileName;
			
			UpdateXmlDocument();

			if (Encrypted)
			{
				var encryptXmlCommand = UsersResolver.Get<EncryptXmlCommand>();
				// Each User element is encrypted separately, all under the same key name and the
				// fixed key id.
				encryptXmlCommand.Elements = _document.GetElementsByTagName("User").Cast<XmlElement>().ToList();
				encryptXmlCommand.KeyName = EncryptionKeyName;
				encryptXmlCommand.KeyId = "update-users";
				encryptXmlCommand.Execute();
			}

			UsersResolver.Get<ILogExtensions>().Info(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Saving XML file '{0}'", outputFileName));
			_document.Save(outputFileName);
		}
		#endregion

		protected virtual void Load()
		{
			var tools = UsersResolver.Get<IEncryptedXmlTools>();
			// The document is decrypted in memory below, so this flag is the only record that the
			// source was encrypted.
			Encrypted = tools.IsEncrypted(_document);
			EncryptionKeyName = tools.GetKeyName(_document) ?? EncryptionKeyName;

			var decryptXmlCommand = UsersResolver.Get<DecryptXmlCommand>();
			decryptXmlCommand.Document = _document;
			decryptXmlCommand.KeyName = EncryptionKeyName;
			decryptXmlCommand.Execute();

			XmlElement documentElement = _document.DocumentElement;
			if (documentElement == null)
			{
				throw new InvalidOperationException("The users XML document is invalid! The XML document is empty.");
			}

			// The XPath matches User elements whose parent is a Users element anywhere in the
			// document.
			XmlNodeList userNodes = documentElement.HasChildNodes ? documentElement.SelectNodes("//Users/User") : null;
			if (userNodes == null || userNodes.Count <= 0)
			{
				throw new InvalidOperationException("The users XML document is invalid! Missing element <Users>/<User>.");
			}

			foreach (XmlElement node in userNodes)
			{
				var user = User.FromXml(node);
				// Only a null type or name is rejected here. Empty strings load but later fail the
				// stricter check in UpdateXmlDocument.
				if (user.UserType == null || user.UserName == null)
				{
					throw new InvalidOperationException("The users XML document is invalid. Users must have a type, a user name and a password!");
				}

				Users.Add(user);
			}
		}

		protected virtual void UpdateXmlDocument()
		{
			if (_document == null)
			{
				_document = new XmlDocument();
			}

			if (_document.DocumentElement == null)
			{
				_document.AppendChild(_document.CreateElement("Users"));
			}

			XmlElement documentElement = _document.DocumentElement;
			// Removes every existing User element, wherever it sits, so the list is the only
			// source of users. New elements go directly under the root in list order.
			XmlNodeList userNodes = documentElement.SelectNodes("//User");
			if (userNodes != null)
			{
				foreach (XmlNode node in userNodes)
				{
					if (node.ParentNode != null)
					{
						node.ParentNode.RemoveChild(node);
					}
				}
			}

			foreach (IUser user in Users)
			{
				if (String.IsNullOrEmpty(user.UserType) || String.IsNullOrEmpty(user.UserName))
				{
					throw new InvalidOperationException("The users data is invalid. Users must have a type and a user name!");
				}

				XmlElement node = _document.CreateElement("User");
				user.ToXml(node);
				documentElement.AppendChild(node);
			}
		}

		public bool FileExists()
		{
			return UsersResolver.Get<IFileHelper>().FileExists(FileName);
		}
	}
}
