/*
 * Drives the users window: it is initialized with the view, the file and the key name, then reacts
 * to the window's events.
 */
namespace update.Users.Interfaces
{
	interface IUsersPresenter
	{
		void Initialize(IUsersView view, IUsersFile users, string keyName);
		void OnShown();
		void OnOpenFile();
		void OnEdit();
		void OnEncryptedCheckedChanged();
		void OnSave();
		void OnCancel();
	}
}
