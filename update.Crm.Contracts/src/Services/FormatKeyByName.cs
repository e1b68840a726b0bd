/*
 * Identifies a format by its type, name and user name.
 */
using System.Globalization;
using update.Crm.Contracts.Catalogs;

namespace update.Crm.Contracts.Services
{
	public class FormatKeyByName
	{
		public FormatType FormatType { get; set; }
		public string FormatName { get; set; }
		public string UserName { get; set; }

		public override string ToString()
		{
			// Formats with the current culture, and a null name or user prints as empty text, as
			// in '' (type ..., user ).
			return string.Format(CultureInfo.CurrentCulture, "'{0}' (type {1}, user {2})", FormatName, FormatType, UserName);
		}
	}
}
