/*
 * One user entry of the users file, with name, type, password and last change; ToXml writes it
 * into a given element.
 */
using System;
using System.Xml;

namespace update.Users.Interfaces
{
	interface IUser
	{
		string UserName { get; set; }
		string UserType { get; set; }
		string Password { get; set; }
		DateTime LastModified { get; set; }
		string LastModifiedBy { get; set; }

		void ToXml(XmlElement node);
	}
}
