/*
 * Exposes maintenance operations as a web service. Each public method passes its session id and
 * request to one generic helper, together with a lambda that names the matching
 * IMaintenanceService call. The helper rejects a null request, enters the session identified by
 * the id, resolves the maintenance service from that session and returns the call's result.
 * Failures are logged under the maintenance facility. Business logic exceptions become fault
 * exceptions for the client, and any other exception is rethrown as it is.
 */
using System;
using System.ServiceModel.Activation;
using update.Configuration.Contracts.Services;
using update.Configuration.Contracts.WebServices;
using update.Configuration.Extensions;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Configuration.WebServices
{
	/// <summary>Provides access to maintenance related operations in a backend instance.</summary>
	[AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
	public class MaintenanceWebService : IMaintenanceWebService
	{
		#region Public Methods

		#region Template

		public ImportTemplateResponse ImportTemplate(string sessionId, ImportTemplateRequest request)
		{
			// The lambda receives the session's maintenance service and the request; every
			// operation below follows this same shape.
			return Execute(sessionId, request, (m, r) => m.ImportTemplate(r));
		}

		public ExportTemplateResponse ExportTemplate(string sessionId, ExportTemplateRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.ExportTemplate(r));
		}

		#endregion

		#region Database

		public DatabaseSchemaUpdateResponse UpdateDatabaseSchema(string sessionId, DatabaseSchemaUpdateRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.UpdateDatabaseSchema(r));
		}

		#endregion

		#region Catalog

		public CatalogUpdateResponse UpdateCatalogs(string sessionId, CatalogUpdateRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.UpdateCatalogs(r));
		}

		public GetCatalogsResponse GetCatalogs(string sessionId, GetCatalogsRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.GetCatalogs(r));
		}

		#endregion

		#region Processes

		public ProcessUpdateResponse UpdateProcesses(string sessionId, ProcessUpdateRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.UpdateProcesses(r));
		}

		#endregion

		public ImportPackageResponse ImportPackage(string sessionId, ImportPackageRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.ImportPackage(r));
		}

		public ExportPackageResponse ExportPackage(string sessionId, ExportPackageRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.ExportPackage(r));
		}

		public GetPackagesResponse GetPackages(string sessionId, GetPackagesRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.GetPackages(r));
		}

		public UpdatePackageResponse UpdatePackage(string sessionId, UpdatePackageRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.UpdatePackage(r));
		}

		public AddToPackageResponse AddToPackage(string sessionId, AddToPackageRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.AddToPackage(r));
		}

		public CreatePackageResponse CreatePackage(string sessionId, CreatePackageRequest request) 
		{
			return Execute(sessionId, request, (m, r) => m.CreatePackage(r));
		}

		public DeletePackageResponse DeletePackage(string sessionId, DeletePackageRequest request)
		{
			return Execute(sessionId, request, (m, r) => m.DeletePackage(r));
		}

		#endregion

		#region Non-Public Methods

		private static TOut Execute<TIn, TOut>(string sessionId, TIn request, Func<IMaintenanceService, TIn, TOut> action)
			where TIn : class
		{
			// Checked before the session scope is entered, so a null request fails without
			// touching session state.
			if (request == null) throw new ArgumentNullException("request");

			try
			{
				// The scope is disposed as soon as the try block is left, so the catch blocks run
				// after the session scope has ended.
				using (Session.EnsureScope(sessionId))
				{
					var maintenance = Session.Current.Get<IMaintenanceService>();
					return action(maintenance, request);
				}
			}
			catch (BusinessLogicException ex)
			{
				Log.Current.Error(LogFacilities.Maintenance, "A maintenance operation failed with a business logic exception.", ex);
				// The converted exception replaces the original, which survives only in the log
				// entry.
				throw ex.ToFaultException();
			}
			catch (Exception ex)
			{
				Log.Current.Error(LogFacilities.Maintenance, "A maintenance operation failed with an exception.", ex);
				// A bare throw keeps the original stack trace.
				throw;
			}
		}

		#endregion
	}
}
