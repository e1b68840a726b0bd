using System;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;

namespace update.Configuration.Designer.Pages {
	/// <summary>
	/// Reachable without authentication so users can sign in.
	/// </summary>
	public class Login : DesignerPage, update.Web.Base.Contracts.IAllowAnonymousAccess {
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			//Login page can be visited by anonymous users also. When anonymous login was chosen, just redirect to start page.
			if(Settings.EnableAnonymousAccess) {
				Response.Redirect(Settings.StartPage);
			}
			// Visiting the login page ends any current session.
			if(Session.IsAuthenticated) {
				Session.Logout();
			}

			// When interactive logins are off, the page falls through to the unauthorized handling
			// instead of showing a form.
			if(Settings.EnableInteractiveLogins == false) {
				OnUnauthorized();
			}
		}

		protected override void Authorize() {
			// Do not authorize - this page is the login page! :-)
		}

		/// <summary>
		/// Deliberately empty so opening the login page does not run new-session handling.
		/// </summary>
		protected override void OnNewSession() {
		}
	}
}
