/*
 * Pushes popup change notifications to the SignalR clients of connected users. In the enterprise
 * version, the constructor takes the WatchListHub context and starts a timer that first fires
 * after 10 seconds and then every 60 seconds. Each tick opens a lifetime scope on the
 * notifications engine container to resolve a logger and the inbox. For every user in
 * WatchListHub.UsersMap that has open connections, it asks for unread notifications changed since
 * that user's LastNotificationSent and sends the popup ones to each connection. Stop and Dispose
 * both release the timer.
 */
using Belnevo.Infrastructure.Diagnostics.Logging;
using Belnevo.NotificationsEngine.ServiceModel;
using Autofac;
using Microsoft.AspNet.SignalR;
using update.Lib.ComponentModel;
using update.Web.SignalR;

namespace update.Web.Jobs
{
	using System;
	using System.Threading;
	using System.Web.Hosting;

	/// <summary>Job used for retrieving and sending change notifications for connected users.</summary>
	public class BackgroundChangeNotificationsRetrieveTimer : IRegisteredObject, IDisposable
	{
		#region Fields

		/// <summary>
		/// Stays null outside the enterprise version. The timer is then never started, so the
		/// callback never reads it.
		/// </summary>
		private readonly IHubContext _changeNotificationsHub;
		private Timer _timer;

		#endregion

		#region IRegisteredObject methods

		public BackgroundChangeNotificationsRetrieveTimer()
		{
			if (Application.IsEnterpriseVersion)
			{
				 _changeNotificationsHub = GlobalHost.ConnectionManager.GetHubContext<WatchListHub>();
				StartTimer();
			}
		}

		/// <summary>
		/// The immediate flag is not read. Stop releases the timer and unregisters this object from
		/// the hosting environment.
		/// </summary>
		public void Stop(bool immediate)
		{
			if (_timer != null)
			{
				_timer.Dispose();
				_timer = null;
			}

			HostingEnvironment.UnregisterObject(this);
		}

		#endregion

		#region Private methods

		private void StartTimer()
		{
			// Timer start due time
			var initialDueTime = TimeSpan.FromSeconds(10);
			// Timer execution interval
			var interval = TimeSpan.FromSeconds(60);

			// Timer callbacks run on thread-pool threads, so a tick may start while an earlier one
			// is still running.
			_timer = new Timer(SendChangeNotificationsToClients, null, initialDueTime, interval);
		}

		private void SendChangeNotificationsToClients(object state)
		{
			// Until the container is set, ticks do nothing, and the next tick checks again.
			if (NotificationsEnginePlugIn.Container == null) return;

			// The scope is disposed when the tick ends, so the services resolved here live for one
			// tick only.
			using (var lifetimeScope = NotificationsEnginePlugIn.Container.BeginLifetimeScope())
			{
				var logger = lifetimeScope.Resolve<ILogger<BackgroundChangeNotificationsRetrieveTimer>>();

				logger.Debug("Send change notifications callback triggered...");

				var changeNotificationsInbox = lifetimeScope.Resolve<IChangeNotificationsInbox>();

				foreach (var connectedUser in WatchListHub.UsersMap)
				{
					try
					{
						// Users with no open connections are skipped, and their timestamp is not
						// moved forward.
						if (connectedUser.Value.Connections == null || connectedUser.Value.Connections.Count == 0)
							continue;

						logger.Debug("Starting to check for new change notifications for user {0}...", connectedUser.Key);

						// Only unread notifications changed since the last send for this user are
						// requested.
						var request = new RetrieveAllMyNotificationsRequest
						{
							InboxOwner = connectedUser.Key,
							OnlyUnread = true,
							ChangeOfDateFrom = connectedUser.Value.LastNotificationSent
						};

						// retrieve unread notifications for inbox owner
						var response = changeNotificationsInbox.RetrieveAllMyNotifications(request);

						if (response != null && response.AllMyNotifications != null && response.AllMyNotifications.Count > 0)
						{
							foreach (var changeNotification in response.AllMyNotifications)
							{
								// Notifications that are not popups are not sent, yet they still
								// fall behind the timestamp that is set below.
								if (changeNotification.NotificationSubscription.IsPopupNotification)
								{
									foreach (var connectionId in connectedUser.Value.Connections)
									{
										_changeNotificationsHub.Clients.Client(connectionId).invokePopupNotification(changeNotification);

										logger.Debug("The following client {0} which connected as user {1} informed about new change notification {2}",
											connectionId,
											connectedUser.Key,
											changeNotification.NotificationId);
									}
								}
							}
						}

						// The timestamp moves forward even when nothing was found. If an exception
						// is thrown before this line, it does not move, so the next tick asks for
						// the same period again.
						connectedUser.Value.LastNotificationSent = DateTime.Now;
					}
					catch (Exception exc)
					{
						// An error for one user is logged, and the loop goes on with the next
						// user.
						logger.Error(exc, "Error occurred during retrieving all notifications for {0} user.", connectedUser.Key);
					}
				}
			}
		}

		#endregion

		#region IDisposable methods

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~BackgroundChangeNotificationsRetrieveTimer()
		{
			Dispose(false);
		}

		/// <summary>
		/// The timer is released only on the disposing path. The finalizer path does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_timer != null)
				{
					_timer.Dispose();
					_timer = null;
				}
			}
		}

		#endregion
	}
}
