using update.Configuration.Contracts;

namespace update.Crm.Services.Lib
{
	/// <summary>
	/// The options of a menu read: the info area whose items the menu is filtered for, and the process state that
	/// selects the menu's variant.
	/// </summary>
	public class GetMenuOptions
	{
		public string InfoAreaId { get; set; }

		public ProcessState ProcessState { get; set; }
	}
}
