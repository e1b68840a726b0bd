/*
 * Maps listed application types to fixed integer field ids through one switch, callable as an
 * extension method on ApplicationType.
 */
using update.Crm.Core.Contracts;

namespace update.Crm.Lib
{
	static class FavoritesTools
	{
		/// <summary>
		/// Returns -1 for application types that are not listed.
		/// </summary>
		public static int ApplicationTypeToFieldId(this ApplicationType applicationType)
		{
			switch (applicationType)
			{
				case ApplicationType.Inventory:
					return 6;

				// Ten types, Unknown included, share the value 5.
				case ApplicationType.File:
				case ApplicationType.Unknown:
				case ApplicationType.Help:
				case ApplicationType.DialogsEditor:
				case ApplicationType.TeleMarketing:
				case ApplicationType.WebRoot:
				case ApplicationType.Reception:
				case ApplicationType.Dashboard:
				case ApplicationType.Webtrack:
				case ApplicationType.Diary:
					return 5;

				case ApplicationType.InfoAreaName:
					return 7;

				// Same value as InfoAreaName, so a result of 7 cannot tell these two types apart.
				case ApplicationType.BusinessProject:
					return 7;

				case ApplicationType.PageName:
					return 18;
			}
			return -1;
		}
	}
}
