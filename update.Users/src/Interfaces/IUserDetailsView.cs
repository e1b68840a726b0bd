/*
 * Dialog that edits a user's name and password, filled from an IUser and shown modally over an
 * owner window.
 */
using System.Windows.Forms;

namespace update.Users.Interfaces
{
	interface IUserDetailsView
	{
		string Title { get; set; }
		string UserName { get; set; }
		string Password { get; set; }

		void InitializeView(IUser user);
		DialogResult ShowDialog(IWin32Window owner);
		void Close();
	}
}
