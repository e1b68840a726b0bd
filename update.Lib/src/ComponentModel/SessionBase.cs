/*
 * Base for an application's session component. On init it registers itself under TSession in its
 * service container, adds unbuilt ILocalizer and IErrorMessagesService entries bound to its scope,
 * and then calls InitSession. The sealed lifecycle overrides forward to virtual session hooks.
 * Uninitialising calls UninitializeSession at most once per init, then removes the TSession
 * registration unless the container itself is shutting down.
 */
#region Using Directives
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
#endregion
namespace update.Lib.ComponentModel
{
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	public abstract class SessionBase<TApplication, TSession>
		: ComponentBase, IApplicationSession<TApplication>
		where TApplication : class, IApplication
		where TSession : class, IApplicationSession<TApplication>
	{
		 /// <summary>
		 /// Guards UninitializeSession to one call per init. InitSession resets it, so an override
		 /// that skips base.InitSession keeps the old value.
		 /// </summary>
		 bool _uninitializeCalled;
		private readonly TApplication _application;

		protected SessionBase(TApplication application)
		{
			if (application == null)
			{
				throw new ArgumentNullException("application");
			}
			_application = application;
		}


		protected sealed override void InitComponent()
		{
			var services = Services;
			// TryAdd leaves an existing TSession registration untouched.
			services.TryAdd(typeof(TSession), this);

			// These are registered without instances and tied to this session's scope, so the
			// container builds them from the factory on first request and disposes them when that
			// scope is ended.
			services.TryAdd(new Service { Id = typeof(ILocalizer), Scope = ServiceScope });
			services.TryAdd(new Service { Id = typeof(IErrorMessagesService), Scope = ServiceScope });

			InitSession();
		}

		protected virtual void InitSession()
		{
			_uninitializeCalled = false;
		}
		protected sealed override void LoadComponent()
		{
			LoadSession();
		}

		protected virtual void LoadSession()
		{
		}

		protected virtual void UnloadSession(ComponentShutdownReason reason)
		{
		}
		protected sealed override void UnloadComponent(ComponentShutdownReason reason)
		{
			UnloadSession(reason);
		}
		protected virtual void UninitializeSession(ComponentShutdownReason reason)
		{
		}

		protected sealed override void UninitializeComponent(ComponentShutdownReason reason)
		{
			if (!_uninitializeCalled)
			{
				_uninitializeCalled = true;
				UninitializeSession(reason);
			}
			// On container shutdown the registration is left for the container's own disposal.
			if (reason != ComponentShutdownReason.ContainerShuttingDown)
			{
				try
				{
					// A disposed ServiceContainer is skipped, and an ObjectDisposedException
					// thrown anyway is swallowed.
					if (!(Services is ServiceContainer) || !((ServiceContainer)Services).IsDisposed)
					{
						Services.Remove(typeof(TSession));
					}
				}
				catch (ObjectDisposedException)
				{
					// intentionally left empty
				}
			}
		}

		#region IApplicationSession<TApplication> Members

		IApplication ISession.Application
		{
			get { return Application; }
		}

		public TApplication Application
		{
			get
			{
				if (State == ComponentState.Disposed)
				{
					throw new ObjectDisposedException(ToString());
				}
				return _application;
			}
		}

		#endregion

		#region Current Property

		/// <summary>
		/// Resolves the session from Session.Current, throwing when there is no session context or
		/// when that context holds no TSession.
		/// </summary>
		protected static TSession Current
		{
			get
			{
				var ctx = Session.Current;
				if (ctx == null)
				{
					throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
						"Failed to get current session '{0}' of application '{1}'! " +
						"No session scope has been created.", typeof(TSession).Name, typeof(TApplication).Name));
				}

				var session = ctx.TryGet<TSession>();
				if (session == null)
				{
					throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
						"Failed to get current session '{0}' of application '{1}'! " +
						"Please check your configuration.", typeof(TSession).Name, typeof(TApplication).Name));
				}

				return session;
			}
		}

		#endregion
	}
}
