using System;
using System.Windows.Forms;

using update.Users.Interfaces;

namespace update.Users.Presenters
{
	internal class UsersPresenter : IUsersPresenter
	{
		public IUsersView View
		{
			get;
			private set;
		}
		public IUsersFile Users
		{
			get;
			private set;
		}

		private string _keyName;

		#region IUsersPresenter

		/// <summary>
		/// A key name given here replaces the one of the loaded file.
		/// </summary>
		public void Initialize(IUsersView view, IUsersFile users, string keyName)
		{
			if (view == null)
			{
				throw new ArgumentNullException("view");
			}
			if (users == null)
			{
				throw new ArgumentNullException("users");
			}

			View = view;
			Users = users;
			_keyName = keyName;
		}

		public void OnShown()
		{
			LoadUsers();
		}

		public void OnOpenFile()
		{
			if (View.ShowFileOpenDialog() != DialogResult.OK)
			{
				return;
			}

			Users.FileName = View.FileOpenDialogFileName;
			LoadUsers();
		}

		/// <summary>
		/// Opens the details dialog on the selected user, then shows the list again with that user
		/// selected.
		/// </summary>
		public void OnEdit()
		{
			var user = View.SelectedUser as IUser;
			if (user == null)
			{
				return;
			}

			IUserDetailsView detailsView = UsersResolver.Get<IUserDetailsView>();
			detailsView.InitializeView(user);
			detailsView.ShowDialog(View.FindForm() as IWin32Window);

			View.UpdateUsers(Users.Users, Users.Users.IndexOf(user), true);
		}

		public void OnEncryptedCheckedChanged()
		{
			View.KeyContainerEnabled = View.EncryptedChecked;
		}

		/// <summary>
		/// A file that does not exist yet is saved where the user chooses. The window closes once
		/// the file is saved, and the file is remembered for the next start.
		/// </summary>
		public void OnSave()
		{
			Users.Encrypted = View.EncryptedChecked;
			Users.EncryptionKeyName = View.KeyContainerText;

			if (!Users.FileExists())
			{
				if (View.ShowFileSaveDialog() != DialogResult.OK)
				{
					return;
				}
				Users.FileName = View.FileSaveDialogFileName;
			}

			if (!Run(() => Users.SaveToFile()))
			{
				return;
			}

			Settings.Default.FileName = Users.FileName;
			Settings.Default.Save();
			View.Close();
		}

		public void OnCancel()
		{
			View.Close();
		}

		#endregion

		/// <summary>
		/// Loads the file, or the default users when there is no file yet, and shows them.
		/// </summary>
		protected virtual void LoadUsers()
		{
			Run(() =>
			{
				if (Users.FileExists())
					Users.LoadFromFile();
				else
					Users.AssertDefaultUsers();
			});

			if (!String.IsNullOrEmpty(_keyName))
			{
				Users.EncryptionKeyName = _keyName;
			}

			View.FileNameText = Users.FileName;
			View.EncryptedChecked = Users.Encrypted;
			View.KeyContainerText = Users.EncryptionKeyName;
			View.KeyContainerEnabled = Users.Encrypted;
			View.UpdateUsers(Users.Users, 0, true);
		}

		/// <summary>
		/// Runs the action under the wait cursor; an error is shown to the user and gives false.
		/// </summary>
		private bool Run(Action action)
		{
			View.WaitCursor();
			try
			{
				action();
				return true;
			}
			catch (Exception exception)
			{
				View.ShowErrorMessage(exception.Message);
				return false;
			}
			finally
			{
				View.RestoreCursor();
			}
		}
	}
}
