/*
 * Opens a session and returns its id, and ends a session by id by abandoning it when the session
 * supports IAbandonable.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Sessions;
using update.Lib.Contracts.WebServices;
using update.Lib.Extensions;

namespace update.Lib.Services.WebServices
{
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	public class SessionsWebService : ISessionsWebService
	{
		#region ISessionsWebService Members

		public string StartSession()
		{
			// The scope is disposed right after the id is read; only the id string leaves this
			// method.
			using (Session.CreateScope())
			{
				return Session.Current.Get<ISessionId>().Id;
			}
		}

		public void EndSession(string sessionId)
		{
			if (sessionId == null)
			{
				throw new ArgumentNullException("sessionId");
			}

			using (Session.CreateScope(sessionId))
			{
				// Ending a session that offers no IAbandonable does nothing.
				IAbandonable abandonable = Session.Current.TryGet<IAbandonable>();

				if (abandonable != null)
				{
					abandonable.Abandon();
				}
			}
		}

		#endregion
	}
}
