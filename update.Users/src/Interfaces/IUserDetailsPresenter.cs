/*
 * Drives the user details dialog: it is bound to a view and a user, then handles submit and
 * cancel.
 */
namespace update.Users.Interfaces
{
	interface IUserDetailsPresenter
	{
		void Initialize(IUserDetailsView view, IUser user);
		void OnSubmit();
		void OnCancel();
	}
}
