/*
 * Runs a mobile service request as a background operation against a cloned session scope,
 * buffering the output so the caller can later write either the finished result or a pending
 * marker. The constructor copies the request's parameters and type into a new context whose output
 * is a StringWriter. Action runs through the base AsyncOperation: it opens the cloned scope,
 * copies selected session properties across and calls the service, keeping any exception.
 * CreateResponse then writes that output or rethrows, and Finish or Dispose closes the scope.
 */
namespace update.Mobile.Services
{
	using System;
	using System.IO;
	using System.Web;

	using update.Crm.BusinessObjects;
	using update.Crm.Configuration;
	using update.Configuration.Contracts;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Core.Contracts;
	using update.Crm.Extensions;
	using update.Lib;
	using update.Lib.ComponentModel;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib.Threading;
	using update.Mobile.Services;
	using update.Mobile.Services.Extensions;
	using update.Mobile.Services.Lib;
	using update.Web.Base.Contracts.Channels;
	using update.Web.Base.Extensions;

	
	public class AsynchronousRequest : AsyncMobileServicesOperation, IDisposable
	{
		private IMobileService _mobileService;
		private RequestContext _originalRequestContext;
		private RequestContext _requestContext;
		private IDisposable _clonedScope;
		private Exception _exception;
		private bool _cloneContext;

		
		internal AsynchronousRequest(IMobileService mobileService, RequestContext requestContext, bool cloneContext)
		{
			this._mobileService = mobileService;
			this._originalRequestContext = requestContext;
			// Only the parameters and the request type come from the caller; Services is filled in
			// later by Action from the cloned scope.
			this._requestContext = new RequestContext(null, requestContext.Parameters, new StringWriter());
			this._requestContext.RequestType = requestContext.RequestType;
			this._cloneContext = cloneContext;
		}

		
		internal void Finish(ICrmBaseSession session)
		{
			if (this._cloneContext)
			{
				object o;
				if (this._requestContext.Session.Properties.TryGetValue("RecordDataCache", out o))
				{
					session.Properties["RecordDataCache"] = o;
				}

				// Finish closes the scope only when cloneContext was set; otherwise Dispose closes
				// it.
				this._clonedScope.Dispose();
				this._clonedScope = null;
			}
		}
		

		
		public override int Action()
		{
			try
			{
				this._clonedScope = Session.ClonedScope((IServiceContainer)(object)this._originalRequestContext.Services);
				IServiceContainer container = Session.Current;
				this._requestContext.Services = container;
				ICrmBaseSession session = container.Get<ICrmBaseSession>();
				object clientVersion;
				// The client version and the record cache are copied from the original session
				// into the cloned one before the service runs.
				if (this._originalRequestContext.Session.Properties.TryGetValue("CRMpadClientVersion", out clientVersion))
				{
					session.Properties["CRMpadClientVersion"] = clientVersion;
				}
				object recordDataCache;
				if (this._originalRequestContext.Session.Properties.TryGetValue("RecordDataCache", out recordDataCache))
				{
					session.Properties["RecordDataCache"] = recordDataCache;
				}
				this._mobileService.ProcessRequest(this._requestContext);
			}
			catch (Exception exc)
			{
				// Failures are kept rather than thrown, so the background operation still
				// completes; CreateResponse rethrows them to the caller.
				this._exception = exc;
			}
			return 0;
		}
		

		
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (this._clonedScope != null)
			{
				this._clonedScope.Dispose();
				this._clonedScope = null;
			}
		}

		
		internal void CreateResponse(TextWriter writer)
		{
			if (this._exception != null)
			{
				throw this._exception;
			}
			writer.Write(this._requestContext.Output);
		}

		internal void CreatePendingResponse(TextWriter writer)
		{
			MobileJsonWriter jsonWriter = new MobileJsonWriter(writer);
			jsonWriter.WriteElementStart();
			jsonWriter.Write("PendingKey", this.JobId);
			jsonWriter.WriteElementEnd();
		}
	}
}
