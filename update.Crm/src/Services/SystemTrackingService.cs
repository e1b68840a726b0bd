/*
 * Wraps the session's tracking object to read, set and release system locks and to run cleanup,
 * passing each call through ExceptionTools.Try. Lock uids are exchanged as RecordUid values in
 * info area T4 and converted to and from the Int64 ids the tracking object uses. The session is
 * looked up on every call, and calls after Dispose throw ObjectDisposedException.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
	[Export(typeof(ISystemTrackingService), Scope = "update/Session/CrmBase")]
	sealed class SystemTrackingService : ISystemTrackingService, IInitAndDisposableService
	{
		bool _isDisposed;
		IServiceLocator _services;

		ITracking Tracking
		{
			get
			{
				if (_isDisposed)
					throw new ObjectDisposedException("SystemTrackingService");

				return _services.Get<ISession>()
					.Tracking;
			}
		}

		#region IInitAndDisposableService Member

		public void Init(IServiceLocator services)
		{
			if (services == null)
				throw new ArgumentNullException("services");

			_services = services;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region ISystemTrackingService Members

		public SystemLock GetPendingLock()
		{
			return ExceptionTools.Try(() => Tracking.GetPendingLock());
		}

		public SystemLock GetCurrentLock()
		{
			return ExceptionTools.Try(() => Tracking.GetCurrentLock());
		}

		public TrackingInfo GetTrackingInfo()
		{
			return ExceptionTools.Try(() => Tracking.GetTrackingInfo());
		}

		public RecordUid SetLock(NewSystemLock options)
		{
			var value = ExceptionTools.Try(() => Tracking.SetLock(options));
			// The Int64 id returned by tracking becomes a uid; for example, 17 gives info area T4
			// with record id 17.
			return RecordUid.From("T4", RecordId.FromInt64(value));
		}

		public void SetLock(RecordUid uid)
		{
			// Only uids in info area T4 are accepted; any other uid throws before tracking is
			// touched.
			if (uid.InfoAreaId != "T4")
				throw new ArgumentException("Failed to set system lock! The uid is not supported.");

			ExceptionTools.Try(() => Tracking.SetLock(uid.RecordId.ToInt64()));
		}

		public Boolean IsLocked
		{
			get { return Tracking.IsLocked; }
		}

		public Boolean IsGeneralLocked
		{
			get
			{
				// Skips reading the lock when nothing is locked.
				if (!IsLocked)
					return false;
				var systemLock = GetCurrentLock();
				// A lock with no rep ids, either null or empty, counts as a general lock.
				return systemLock.RepIds == null || systemLock.RepIds.Length == 0;
			}
		}

		public void ReleaseLock()
		{
			ExceptionTools.Try(() => Tracking.ReleaseLock());
		}

		public void ReleaseLock(RecordUid uid)
		{
			if (uid.InfoAreaId != "T4")
				throw new ArgumentException("Failed to set system lock! The uid is not supported.");

			ExceptionTools.Try(() => Tracking.ReleaseLock(uid.RecordId.ToInt64()));
		}

		public int Cleanup()
		{
			return ExceptionTools.Try(() => Tracking.Cleanup());
		}

		#endregion
		#region IBuilderProvider

		public TBuilder CreateBuilder<TBuilder, TModel>()
			where TBuilder : class, IBuilder<TModel>
		{
			// The builder is created with this service as its constructor argument, then composed
			// by the locator before it is returned.
			var builder = _services.Get<IServiceFactory>()
				.CreateInstance(typeof(TBuilder), new[] { this }) as TBuilder;
			_services.Compose(builder);
			return builder;
		}

		#endregion

		#region private members

		void Dispose(bool isDisposing)
		{
			// Only the first managed disposal clears the locator and sets the flag.
			if (_isDisposed || !isDisposing)
				return;

			_services = null;
			_isDisposed = true;
		}

		#endregion
	}
}
