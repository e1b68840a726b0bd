using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Sessions;
using update.Lib.Security;
using update.Lib.Extensions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Crm.Extensions;

namespace update.Crm
{
	/// <summary>
	/// Our core CrmSession used by Session.Current  
	/// </summary>
	[Export(typeof(ICrmSession), Scope = "update/Session")]
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	internal sealed class CrmSession : SessionBase<ICrmApplication, ICrmSession>, ICrmSession
	{
		private ICrmBaseSession _baseSession;

		/// <summary>
		/// Initializes a new instance of the <see cref="CrmSession"/> class.
		/// </summary>
		public CrmSession(ICrmApplication application)
			: base(application)
		{
			ServiceScope = "update/Session/Crm";
		}

		private ICrmBaseSession BaseSession
		{
			get
			{
				// Throws once the session is disposed, so the event handlers fail instead of using
				// a released base session.
				if (State == ComponentState.Disposed)
					throw new ObjectDisposedException("The CrmSession has been disposed."); 

				return _baseSession;
			}
			set { _baseSession = value; }
		}

		/// <summary>
		/// Gets the current user credentials.
		/// <para>
		/// We need to overwrite the return type of <see cref="BaseSession.User"/>.
		/// </para>
		/// </summary>
		/// <value>The current user.</value>
		private CrmPrincipal User
		{
			// The cast throws when the base session's user is not a CrmPrincipal.
			get { return (CrmPrincipal)BaseSession.User; }
		}

		/// <summary>
		/// Gets the info area service by its info area id.
		/// </summary>
		/// <remarks>The method is idempotent for multiple calls with the same parameters.</remarks>
		/// <param name="infoAreaIdOrAlias">The mask id for which we need the service object.</param>
		/// <returns>The requested service object to interact with the CRM kernel.</returns>
		public IInfoAreaService GetInfoAreaService(string infoAreaIdOrAlias)
		{
			return Services.GetInfoAreaService(infoAreaIdOrAlias);
		}

		/// <summary>
		/// Initializes a new session.
		/// </summary>
		protected override void InitSession()
		{
			var sessionId = Services.TryGet<ISessionId>();
			// Gives names such as "/CrmSession/<id>", or just the type name when no session id
			// service exists.
			Name = sessionId != null
				? string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", GetType().Name, sessionId.Id)
				: GetType().Name;

			BaseSession = Services.Get<ICrmBaseSession>();
			// The handlers are not detached in UninitializeSession; the base session is disposed
			// there instead.
			BaseSession.PostLogin += OnPostLogin;
			BaseSession.PreLogout += OnPreLogout;
			BaseSession.PostLogout += OnPostLogout;
			BaseSession.LanguageChanged += OnLanguageChanged;
		}

		/// <summary>
		/// Deinitializes the session.
		/// </summary>
		/// <param name="reason">A value indicating whether the session has been uninitialized due to a shutdown or somewhat else.</param>
		protected override void UninitializeSession(ComponentShutdownReason reason)
		{
			// On AppDomain unload the base session is only dropped, not disposed.
			if (reason == ComponentShutdownReason.AppDomainUnloaded)
			{
				_baseSession = null;
				return;
			}

			if (_baseSession == null)
				return;

			_baseSession.Dispose();
			_baseSession = null;
		}


		#region Handling events occurring in BaseSession

		/// <summary>
		/// Called after a session has been created successfully.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="loginEventArgs">The <see cref="LoginEventArgs"/> instance containing the event data.</param>
		private void OnPostLogin(object sender, LoginEventArgs loginEventArgs)
		{
			// Update date of last login
			var user = User;
			if (user != null)
				user.LastLoginDate = CrmSessionTools.UpdateLastLoginDate(Services, DateTime.Now);
		}

		/// <summary>
		/// Called before a session is closed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="logoutEventArgs">The <see cref="LogoutEventArgs"/> instance containing the event data.</param>
		private void OnPreLogout(object sender, LogoutEventArgs logoutEventArgs)
		{
			// Ends the services bound to the "/PreLogout" sub-scope before logout completes.
			Services.EndScope(ServiceScope + "/PreLogout");
		}

		/// <summary>
		/// Called after a session has closed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="logoutEventArgs">The <see cref="LogoutEventArgs"/> instance containing the event data.</param>
		private void OnPostLogout(object sender, LogoutEventArgs logoutEventArgs)
		{
			// Ends the services bound to the "/Logout" sub-scope once logout has completed.
			Services.EndScope(ServiceScope + "/Logout");
		}

		/// <summary>
		/// Called when the session language has changed.
		/// <para>
		/// We reset all chached objects from the current scope.
		/// </para>
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void OnLanguageChanged(object sender, EventArgs eventArgs)
		{
			// Ends the "/Language" sub-scope so services cached for the old language are recreated
			// on next use.
			Services.EndScope(ServiceScope + "/Language");
		}

		#endregion
	}
}
