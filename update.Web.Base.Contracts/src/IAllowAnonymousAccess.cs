namespace update.Web.Base.Contracts
{
	/// <summary>
	/// Marks a channel or page that may be used without a logged-on user.
	/// </summary>
	public interface IAllowAnonymousAccess
	{
	}
}
