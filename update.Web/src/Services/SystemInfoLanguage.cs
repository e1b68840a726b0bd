/*
 * Carries a language's uid, name and description as a plain settable data holder.
 */
namespace update.Web.Services
{
	using update.Lib;
	using update.Lib.Contracts;

	/// <summary>
	/// Provides language information.
	/// </summary>
	public class SystemInfoLanguage
	{
		public LanguageUid Uid { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }
	}
}
