namespace update.Crm.Contracts
{
  using System.Diagnostics.CodeAnalysis;

  using update.Lib.Contracts;

  using DefaultErrorUids = update.Lib.Contracts.ErrorUids.Default;

  /// <summary>
  /// Provides error uids for the CRM application.
  /// </summary>
  public static class ErrorUids
  {
    /// <summary>Error uids used by the application and services.</summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "To ease finding error uids with intellisense by writing 'ErrorUids....'!")]
    public static class Default
    {
      /// <summary>Facility name reserved for this inner class.</summary>
      /// <remarks>
      /// To minimize the chances of using the same error uids for both corebase and application without being aware of it,
      /// we decided to use a different facility for core ("update.Lib.Contracts") and application ("update.Crm") errors.
      /// </remarks>
      public static readonly string Facility = "update.Crm";

      /// <summary>Unspecified error.</summary>
      public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);

      /// <summary>Not found.</summary>
      public static readonly ErrorUid NotFound = ErrorUid.From(Facility, DefaultErrorUids.NotFound.Code);
      
      /// <summary>Access denied.</summary>
      public static readonly ErrorUid AccessDenied = ErrorUid.From(Facility, DefaultErrorUids.AccessDenied.Code);
      
      /// <summary>Aborted.</summary>
      public static readonly ErrorUid Aborted = ErrorUid.From(Facility, DefaultErrorUids.Aborted.Code);

      /// <summary>The session is not authenticated (missing authentication or session timed out, for example).</summary>
      public static readonly ErrorUid NotAuthenticated = ErrorUid.From(Facility, DefaultErrorUids.NotAuthenticated.Code);

      /// <summary>The initialization of the application failed.</summary>
      public static readonly ErrorUid InitializeFailed = ErrorUid.From(Facility, 1000);

      /// <summary>The application or service is already initialized.</summary>
      public static readonly ErrorUid AlreadyInitialized = ErrorUid.From(Facility, 1001);

      /// <summary>Required settings are missing.</summary>
      public static readonly ErrorUid MissingSettings = ErrorUid.From(Facility, 1002);

      /// <summary>The specified filter was invalid.</summary>
      public static readonly ErrorUid InvalidFilter = ErrorUid.From(Facility, 1003);

      /// <summary>Installation of the application failed.</summary>
      public static readonly ErrorUid Installation = ErrorUid.From(Facility, 1004);

      /// <summary>The users xml file is invalid.</summary>
      public static readonly ErrorUid InvalidUsersXml = ErrorUid.From(Facility, 1005);

      /// <summary>The CRM Core assembly version doesn't match the version required by the application.</summary>
      public static readonly ErrorUid CoreVersionMismatch = ErrorUid.From(Facility, 1006);

      /// <summary>No person or prospect could be found for a user.</summary>
      public static readonly ErrorUid NoPerson = ErrorUid.From(Facility, 1007);

      /// <summary>An error occurred while saving interests.</summary>
      public static readonly ErrorUid InterestsSaveFailed = ErrorUid.From(Facility, 2000);

      /// <summary>User has no rights to delete interests.</summary>
      public static readonly ErrorUid NoRightsToDeleteInterests = ErrorUid.From(Facility, 2002);

      /// <summary>User has no rights to create interests.</summary>
      public static readonly ErrorUid NoRightsToCreateInterests = ErrorUid.From(Facility, 2003);

      /// <summary>The activity execution that was marked for deletion no longer existed.</summary>
      public static readonly ErrorUid MissingActivityExecution = ErrorUid.From(Facility, 2004);

      /// <summary>Error occurred while copying campaign.</summary>
      public static readonly ErrorUid CopyCampaignFailed = ErrorUid.From(Facility, 2005);

      /// <summary>The mailing format has no document.</summary>
      public static readonly ErrorUid MailingFormatHasNoDocument = ErrorUid.From(Facility, 2006);

      /// <summary>No merge data has been returned for the given uids.</summary>
      public static readonly ErrorUid NoMailMergeData = ErrorUid.From(Facility, 2007);

      /// <summary>The mail merge template document is missing or empty.</summary>
      public static readonly ErrorUid MissingMailMergeTemplateDocument = ErrorUid.From(Facility, 2008);

      /// <summary>The portfolio format is missing.</summary>
      public static readonly ErrorUid MissingPortfolioFormat = ErrorUid.From(Facility, 2009);

      /// <summary>No master appointment was found.</summary>
      public static readonly ErrorUid MissingMasterAppointment = ErrorUid.From(Facility, 2010);

      /// <summary>The validation failed.</summary>
      public static readonly ErrorUid Validation = ErrorUid.From(Facility, 2011);

      /// <summary>A mandatory field is empty.</summary>
      public static readonly ErrorUid EmptyMandatoryField = ErrorUid.From(Facility, 2012);

      /// <summary>The scheduler rep id is missing.</summary>
      public static readonly ErrorUid MissingSchedulerRepId = ErrorUid.From(Facility, 2013);

      /// <summary>There is no group key manager included in the selection of a target group rule.</summary>
      public static readonly ErrorUid MissingSelectionForTargetGroup = ErrorUid.From(Facility, 2014);

      /// <summary>The selected activity date is outside the scheduling horizon.</summary>
      public static readonly ErrorUid ActivityDateOutOfRange = ErrorUid.From(Facility, 2015);

      /// <summary>The merge data should not have duplicate labels.</summary>
      public static readonly ErrorUid DuplicateLabelInMergeData = ErrorUid.From(Facility, 2016);

      /// <summary>The operator is not supported for variable filter values.</summary>
      public static readonly ErrorUid VariableOperatorNotSupported = ErrorUid.From(Facility, 2017);

      /// <summary>The variable configuration is missing or invalid.</summary>
      public static readonly ErrorUid VariableFilterValueNotSupported = ErrorUid.From(Facility, 2018);

      /// <summary>The value for KPI field is missing.</summary>
      public static readonly ErrorUid KpiMissingFieldValue = ErrorUid.From(Facility, 2019);

      /// <summary>The value for KPI field is invalid.</summary>
      public static readonly ErrorUid KpiInvalidFieldValue = ErrorUid.From(Facility, 2020);

      /// <summary>The suggestions of a visit plan could not be deleted.</summary>
      public static readonly ErrorUid UnableToDeleteSuggestion = ErrorUid.From(Facility, 2021);
    }

    /// <summary>Error uids used by the documents service.</summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public static class Documents
    {
      /// <summary>Facility name reserved for this inner class.</summary>
      public static readonly string Facility = "update.Crm.Documents";

      /// <summary>Unspecified error.</summary>
      public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);

      /// <summary>Access denied to a document.</summary>
      public static readonly ErrorUid AccessDenied = ErrorUid.From(Facility, DefaultErrorUids.AccessDenied.Code);

      /// <summary>A document could not be found.</summary>
      public static readonly ErrorUid NotFound = ErrorUid.From(Facility, DefaultErrorUids.NotFound.Code);

      /// <summary>A document is locked by another user.</summary>
      public static readonly ErrorUid Locked = ErrorUid.From(Facility, 4);

      /// <summary>Trying to load an empty document failed.</summary>
      public static readonly ErrorUid LoadEmpty = ErrorUid.From(Facility, 2000);

      /// <summary>Trying to save an empty document failed.</summary>
      public static readonly ErrorUid SaveEmpty = ErrorUid.From(Facility, 2001);
    }

    /// <summary>
    /// Error uids used by schema API methods.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "To ease finding error uids with intellisense by writing 'ErrorUids....'!")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "The inner classes of ErrorUid usually reflect error uids from certain namespaces. It is therefore ok that the names match!")]
    public static class Schema
    {
      /// <summary>Facility name reserved for this inner class.</summary>
      /// <remarks>
      /// To minimize the chances of using the same error uids for both corebase and application without being aware of it,
      /// we decided to use a different facility for core ("update.Lib.Contracts") and application ("update.Crm") errors.
      /// </remarks>
      public static readonly string Facility = "update.Crm.Schema";

      /// <summary>Unspecified error.</summary>
      public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);

      /// <summary>Unknown or inaccessible field.</summary>
      public static readonly ErrorUid UnknownField = ErrorUid.From(Facility, 2000);

      /// <summary>The requested information area is not present in the schema information loaded into the application.</summary>
      public static readonly ErrorUid UnknownInfoArea = ErrorUid.From(Facility, 2001);
    }

    /// <summary>Error uids used by database services.</summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "To ease finding error uids with intellisense by writing 'ErrorUids....'!")]
    public static class Database
    {
      /// <summary>Facility name reserved for this inner class.</summary>
      /// <remarks>
      /// To minimize the chances of using the same error uids for both corebase and application without being aware of it,
      /// we decided to use a different facility for core ("update.Lib.Contracts") and application ("update.Crm") errors.
      /// </remarks>
      public static readonly string Facility = "update.Crm.Database";

      /// <summary>Unspecified error.</summary>
      public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);

      /// <summary>Access denied to a database record.</summary>
      public static readonly ErrorUid AccessDenied = ErrorUid.From(Facility, DefaultErrorUids.AccessDenied.Code);

      /// <summary>A database record could not be found.</summary>
      public static readonly ErrorUid RecordNotFound = ErrorUid.From(Facility, DefaultErrorUids.NotFound.Code);

      /// <summary>A related record from a link record could not be found.</summary>
      public static readonly ErrorUid LinkRecordNotFound = ErrorUid.From(Facility, 2000);
    }
    
    /// <summary>
    /// Error uids used by the EMarketing Template Management.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public static class TemplateManagement
    {
      /// <summary>Facility name reserved for this inner class.</summary>
      public static readonly string Facility = "update.Crm.TemplateManagement";

      /// <summary>The import of a format failed.</summary>
      public static readonly ErrorUid ImportFormatFailed = ErrorUid.From(Facility, 2000);
    }

    /// <summary>
    /// Error uids used by SerialEntry.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public static class SerialEntry
    {
      /// <summary>Facility name reserved for this inner class.</summary>
      public static readonly string Facility = "update.Crm.SerialEntry";

      /// <summary>Unspecified error.</summary>
      public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);

      /// <summary>The lead product is missing.</summary>
      public static readonly ErrorUid MissingLeadProduct = ErrorUid.From(Facility, 2000);

      /// <summary>The linked contact person is missing.</summary>
      public static readonly ErrorUid MissingLinkedPerson = ErrorUid.From(Facility, 2001);

      /// <summary>The business area is missing.</summary>
      public static readonly ErrorUid MissingBusinessArea = ErrorUid.From(Facility, 2002);
      
      /// <summary>The date field is missing.</summary>
      public static readonly ErrorUid MissingDateField = ErrorUid.From(Facility, 2003);

      /// <summary>The query is empty or invalid.</summary>
      public static readonly ErrorUid InvalidQuery = ErrorUid.From(Facility, 2004);
      
      /// <summary>The sales organization is missing.</summary>
      public static readonly ErrorUid MissingSalesOrganization = ErrorUid.From(Facility, 2005);
      
      /// <summary>A related record from a link record could not be found.</summary>
      public static readonly ErrorUid LinkRecordNotFound = ErrorUid.From(Facility, 2006);
    }

    /// <summary>
    /// Error uids used by EMarketing.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public static class Emails
    {
      /// <summary>Facility name reserved for this inner class.</summary>
      public static readonly string Facility = "update.Crm.Emails";

      /// <summary>Unspecified error.</summary>
      public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);
      
      /// <summary>Email or email marketing campaign could not be sent.</summary>
      public static readonly ErrorUid SendFailed = ErrorUid.From(Facility, 2000);
    }

    /// <summary>
    /// Error uids used by Workflows.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public static class Workflows
    {
      /// <summary>Facility name reserved for this inner class.</summary>
      public static readonly string Facility = "update.Crm.Workflows";

      /// <summary>Unspecified error.</summary>
      public static readonly ErrorUid Unspecified = ErrorUid.From(Facility, int.MaxValue);
      
      /// <summary>The workflow is invalid.</summary>
      public static readonly ErrorUid InvalidWorkflow = ErrorUid.From(Facility, 2000);
    }
    /// <summary>
    /// Error uids used by Resource Planning.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public static class ResourcePlanning
    {
      /// <summary>Facility name reserved for this inner class.</summary>
      public static readonly string Facility = "update.Crm.ResourcePlanning";

      /// <summary>The query has too many results.</summary>
      public static readonly ErrorUid TooManyItems = ErrorUid.From(Facility, 2000);
    }
    
    /// <summary>
    /// Error uids used by Maintenance.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    public static class Maintenance
    {
      /// <summary>Facility name reserved for this inner class.</summary>
      public static readonly string Facility = "update.Crm.Maintenance";

      /// <summary>Authentication for configured maintenance user failed.</summary>
      public static readonly ErrorUid AuthenticationForMaintenanceUserFailed = ErrorUid.From(Facility, 2000);
    }
  }
}
