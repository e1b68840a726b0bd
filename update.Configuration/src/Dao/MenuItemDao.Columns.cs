/*
 * Groups the table and column names as compile-time constants in private nested static classes, so
 * every name is spelled in one place and the rest of MenuItemDao refers to it by symbol.
 */
namespace update.Configuration.Dao
{
	/// <summary>
	/// Table and column names of the PORTAL_MENU* tables that MenuItemDao composes its SQL from.
	/// </summary>
	internal partial class MenuItemDao
	{
		private static class unit
		{
			/// <summary>
			/// sqlName is only an alias of sql, so both always yield the same table name;
			/// menuidName, configidName and verticalidName pair up the same way.
			/// </summary>
			public const string sql = "PORTAL_MENUITEM", sqlName = sql;
			public const string menuid = "menuid", menuidName = menuid;
			public const string labelName = "label", descriptionName = "description", ogName = "og", imageNameName = "imagename";
			public const string textidName = "textid", textgroupidName = "textgroupid", visibleName = "visible";
		}

		private static class cavid
		{
			public const string configid = "configid", configidName = configid;
			public const string verticalid = "verticalid", verticalidName = verticalid;
		}

		private static class PortalAccess
		{
			public const string MenuSqlName = "PORTAL_MENU", MenuEntrySqlName = "PORTAL_MENUENTRY", MenuActionSqlName = "PORTAL_MENUACTION";
			public const string ConfigSqlName = "PORTAL_CONFIG", ParentIdName = "parentid";
			public const string MenuEntryNrName = "nr", MenuEntryName = "menuentry";
			/// <summary>
			/// ActionIdName and ReferenceIdName both resolve to the column refid, yet they are
			/// separate constants, so editing one leaves the other unchanged.
			/// </summary>
			public const string ActionIdName = "refid", ReferenceIdName = "refid";
			public const string ReferenceName = "PORTAL_PAGEREF", ReferenceArgumentName = "PORTAL_PAGEREF_ARGUMENTS";
			public const string ExtendsParentName = "extendsparent", DefaultActionName = "defaultaction", MainMenuName = "mainmenu";
			public const string DocumentGroupName = "docgroup", TextNameForTextGroupId = "headline_textgroupid", TextNameForTextId = "headline_textid";
			public const string LeftFrameName = "leftframe", StorageInformationName = "storageinformation", AlternateImageName = "alternateimage";
		}

		private static class User
		{
			public static class menu
			{
				/// <summary>
				/// attrlist resolves to attrlistname, not to the name of the constant itself.
				/// </summary>
				public const string label = "label", attrlist = "attrlistname", quickLink = "quicklink";
			}
		}

		private static class Attribute
		{
			public const string HotKey = "hotkey", ProcessId = "processid";
		}

		private static class Reference
		{
			public static class PortalPageName
			{
				public const string Process = "Process";
			}
		}
	}
}
