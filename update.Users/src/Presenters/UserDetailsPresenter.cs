/*
 * Edits one user's name and password through a dialog view, and Initialize must run first to fill
 * the view. OnSubmit copies the values back, which stamps the user only if a value changed.
 * OnCancel closes without touching the user.
 */
using System;

using update.Users.Interfaces;

namespace update.Users.Presenters
{
	internal class UserDetailsPresenter : IUserDetailsPresenter
	{
		public IUserDetailsView View
		{
			get;
			private set;
		}
		public IUser User
		{
			get;
			private set;
		}
		public IApplicationSettings Settings
		{
			get;
			private set;
		}

		#region IUserDetailsPresenter

		public void Initialize(IUserDetailsView view, IUser user)
		{
			if (user == null)
			{
				throw new ArgumentNullException("user");
			}
			if (view == null)
			{
				throw new ArgumentNullException("view");
			}

			User = user;
			View = view;

			Settings = UsersResolver.Get<IApplicationSettings>();
			
			View.UserName = User.UserName;
			View.Password = User.Password;
			// Placeholder {1} comes first, so the title reads product name, then the user type.
			View.Title = String.Format("{1} - User '{0}'", User.UserType, Settings.ProductName);
		}

		public void OnSubmit()
		{
			User.UserName = View.UserName;
			User.Password = View.Password;

			View.Close();
		}

		public void OnCancel()
		{
			View.Close();
		}

		#endregion
	}
}
