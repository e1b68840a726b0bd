/*
 * The main users window as its presenter sees it: the file name, encryption and key container
 * fields with their enabled states, the selectable user list, the open and save dialogs with their
 * chosen names, the wait cursor and error display.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace update.Users.Interfaces
{
	interface IUsersView
	{
		string FileNameText { get; set; }
		bool EncryptedChecked { get; set; }
		bool EncryptedEnabled { get; set; }
		string KeyContainerText { get; set; }
		bool KeyContainerEnabled { get; set; }
		object SelectedUser { get; }
		string FileOpenDialogFileName { get; }
		string FileSaveDialogFileName { get; }

		void InitializeView(IUsersFile users, string keyName);
		void WaitCursor();
		void RestoreCursor();
		void UpdateUsers(IList<IUser> list, int selectedIndex, bool moveFocusToControl);
		DialogResult ShowFileOpenDialog();
		DialogResult ShowFileSaveDialog();
		object FindForm();
		void ShowErrorMessage(string msg);
		void Close();
	}
}
