namespace update.Configuration.Entities {
	internal partial class MenuAction {
		/// <summary>The action id of a menu item that has no action (stored as NULL by Sql.ActionId).</summary>
		public const int Unknown = -1;
	}
}
