#region + Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using update.Web.Base.Contracts.Channels;

using update.Lib.Extensions;
using update.Lib.Web;

using update.Crm;
using update.Crm.Core.Contracts;
using update.Crm.Contracts.Services;

using update.Configuration.Contracts.Services;

using update.Web.Lib;
using IMaintenanceService = update.Configuration.Contracts.Services.IMaintenanceService;
using static update.Web.Lib.DesignerConnector;

#endregion

namespace update.Web.Channels;

#region DesignerChannel

/// <summary>
///  This channel verifies version information and creates a session
///  for connections from the CRM.NET designer.
/// </summary>
[Channel]
internal class DesignerChannel : Channel
{

    #region Methods

    /// <summary>
    /// Establish a connection with update.Web that is verified by its version.
    /// </summary>
    /// <remarks>
    /// This method must not require a login!
    /// </remarks>

    [ChannelMethod]
    public ConnectionDesignerResponse Connect() =>
        DesignerConnector.Connect(Services);

    /// <summary>
    /// Sends a authorization request or response to update.Web.
    /// </summary>
    /// <details>
    /// The login state change can be listened by <see cref="WaitForUnitChange"/>.
    /// This method allows only anonymous users to call it (like a login method).
    /// </details>
    /// <remarks>
    /// This method must not require a login!
    /// </remarks>

    [ChannelMethod(AllowAnonymousAccess = true)]
    public AuthorizationResponse Authorize(AuthorizationRequest request) =>
        DesignerConnector.Authorize(Services, request);

    /// <summary>
    /// Signalize that a login state has been changed.
    /// </summary>
    [ChannelMethod]
    public void UnitChange(UnitChangeMessage message) =>
        DesignerConnector.UnitChange(Services, message);

    /// <summary>
    /// Listen for login state changes.
    /// </summary>
    [ChannelMethod]
    public IList<UnitChangeMessage> WaitForUnitChange(TimeSpan duration) =>
        DesignerConnector.WaitForUnitChange(Services, duration);

    #endregion

    #region Catalog and processes updates

    /// <summary>
    /// Reads catalogs without a role check, unlike the three update methods below, which each
    /// assert their own role.
    /// </summary>
    [ChannelMethod]
    public GetCatalogsResponse GetCatalogs(GetCatalogsRequest request) =>
        Services.Get<IMaintenanceService>().GetCatalogs(request);

    /// <summary>
    /// Catalog, process and schema updates are guarded by separate roles, so holding one does not
    /// allow the others.
    /// </summary>
    [ChannelMethod(AssertRole = "50050090")]
    public CatalogUpdateResponse UpdateCatalogs(CatalogUpdateRequest request) =>
        Services.Get<IMaintenanceService>().UpdateCatalogs(request);

    /// <summary>
    /// Needs a different role than catalog updates; keep the role strings distinct when adding
    /// update kinds.
    /// </summary>
    [ChannelMethod(AssertRole = "50050100")]
    public ProcessUpdateResponse UpdateProcesses(ProcessUpdateRequest request) =>
        Services.Get<IMaintenanceService>().UpdateProcesses(request);

    /// <summary>
    /// Schema changes carry their own role; the request goes straight to the maintenance service
    /// with no checks here.
    /// </summary>
    [ChannelMethod(AssertRole = "50050010")]
    public DatabaseSchemaUpdateResponse UpdateDatabaseSchema(DatabaseSchemaUpdateRequest request) =>
        Services.Get<IMaintenanceService>().UpdateDatabaseSchema(request);

    #endregion

}

#endregion
