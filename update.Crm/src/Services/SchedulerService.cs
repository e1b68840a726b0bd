namespace update.Crm.Services {
  using System;
  using System.IO;
  using System.Text;
  using System.Xml;
  using System.Xml.Serialization;
  using update.Crm.BusinessObjects;
  using update.Crm.Contracts;
  using update.Crm.Contracts.BusinessObjects;
  using update.Crm.Contracts.Catalogs;
  using update.Crm.Contracts.Data;
  using update.Crm.Contracts.Formats;
  using update.Crm.Contracts.InfoAreaServices;
  using update.Crm.Contracts.Links;
  using update.Crm.Contracts.Services;
  using update.Crm.Core.Contracts;
  using update.Crm.Extensions;
  using update.Crm.Formats;
  using update.Crm.Schema;
  using update.Lib.Contracts;
  using update.Lib.Contracts.Exceptions;
  using update.Lib.Contracts.Services;
  using update.Lib.Extensions;
  using update.Lib.Settings;
  using ErrorUids = update.Crm.Contracts.ErrorUids;

  [Export(typeof(ISchedulerService), Scope = "update/Session/CrmBase")]
  internal sealed class SchedulerService : ISchedulerService, IInitAndDisposableService {
    #region IInitAndDisposable implementation

    public void Dispose() {
      Dispose(isDisposing: true);
      GC.SuppressFinalize(this);
    }

    public void Init(IServiceLocator services) {
      if (services == null) {
        throw new ArgumentNullException(nameof(services));
      }
      if (_services != null) {
        throw new InvalidOperationException("The service has already been initialized.");
      }

      _services = services;
    }

    #endregion

    #region IScheduler implementation

    /// <summary>
    /// Creates and saves a to-do record in the "TD" info area, addressed to the server rep group
    /// and sent from the current user's rep.
    /// </summary>
    public IBusinessObject Schedule(ScheduleRequest request) {
      if (request == null) {
        throw new ArgumentNullException(nameof(request));
      }

      IInfoAreaService infoArea = _services.GetInfoAreaService("TD");
      ICrmPrincipalBase user = _services.Get<ICrmBaseSession>().User;

      TodoType todoType = request.TodoType;
      var serverId = _services.Get<ISettingsManager>().GetValueAs(_services, "UpdateServer.RepID", 0);
      // A missing or non-positive UpdateServer.RepID stops scheduling before any record is
      // created.
      if (serverId <= 0) {
        throw new BusinessLogicException(ErrorUids.Default.MissingSchedulerRepId, "Failed to schedule operation! Configuration settings 'UpdateServer.RepID' has not set.");
      }
      var todo = new Todo(infoArea) {
        CatalogValueEncoding = CatalogValueEncoding.Localized,
        RepGrpID = serverId,
        OfRepGrpID = user.RepId,
        TodoType = ((int)todoType).ToString(),
        Text = request.Request,
      };
      // DateTime.MinValue means "no due date" and leaves both due fields unset.
      if (request.Due != DateTime.MinValue) {
        todo.DueDate = request.Due.StripTime();
        todo.DueTime = request.Due.TimeOfDay;
      }
      // The to-do is saved first because the query documents are linked to its Uid.
      todo.New();
      return todo;
    }

    public IBusinessObject ScheduleBulkDelete(IQueryCommand query, BulkDeletionType deletionType) {
      DateTime dueDateTime = CalculateBulkOperationDueDateTime();
      SchedulerOperationType operationType = deletionType == BulkDeletionType.Full ? SchedulerOperationType.BulkFullDelete : SchedulerOperationType.BulkPartialDelete;

      ScheduleRequest scheduleRequest = new ScheduleRequest {
        TodoType = TodoType.RequestedJob,   // TD=5
        Due = dueDateTime,
        Request = (int)operationType + ";" + SchemaTools.ToBaseInfoAreaId(query.Statement.Root.InfoAreaId)
      };

      IBusinessObject todo = Schedule(scheduleRequest);

      // Create the document that contains the query
      string xml = QueryToXml(query);
      // The to-do is saved before its documents, so if creating a document fails, a job without a
      // query is left behind.
      CreateDocument("query.xml", Encoding.UTF8.GetBytes(xml), todo.Uid);
      
      return todo;
    }

    public IBusinessObject ScheduleBulkUpdate(IQueryCommand query, string changes) {
      DateTime dueDateTime = CalculateBulkOperationDueDateTime();

      ScheduleRequest scheduleRequest = new ScheduleRequest {
        TodoType = TodoType.RequestedJob,   // TD=5
        Due = dueDateTime,
        Request = (int)SchedulerOperationType.BulkUpdate + ";" + SchemaTools.ToBaseInfoAreaId(query.Statement.Root.InfoAreaId)
      };

      IBusinessObject todo = Schedule(scheduleRequest);

      // Create documents for the records query and the default values
      string xml = QueryToXml(query);
      CreateDocument("query.xml", Encoding.UTF8.GetBytes(xml), todo.Uid);
      // The changes string is stored verbatim as UTF-8, with no check that it is valid XML.
      CreateDocument("defaultvalues.xml", Encoding.UTF8.GetBytes(changes), todo.Uid);
      
      return todo;
    }

    #endregion

    #region Implementation

    private DateTime CalculateBulkOperationDueDateTime() {
      string timeSetting = _services.Get<ISettingsManager>().GetValueAs<string>(_services, "Maintenance.BulkExecutionStart", null);

      var converter = _services.Get<ITypeConverter>();
      // With no configured start time, the job is due now. A configured time that has already
      // passed today still gives a due time earlier today, for example 02:00 when it is 14:00.
      TimeSpan startTimeOfDay = !String.IsNullOrEmpty(timeSetting) ? converter.ToTime(timeSetting, TimeSpan.Zero) : DateTime.Now.TimeOfDay;

      return DateTime.Today.Add(startTimeOfDay);
    }

    private void Dispose(bool isDisposing) {
      if (_isDisposed || !isDisposing) {
        return;
      }
      _services = null;
      _isDisposed = true;
    }

    private void CreateDocument(string documentName, byte[] data, RecordUid link) {
      Documents service = SchedulerDocuments.CreateDocument(_services, documentName, data);

      // Link the "to be created" Todo with the document
      new DocumentLink().New(RecordUidExtension.AsLink(link), service.AsLink());
    }

    private string QueryToXml(IQueryCommand query) {
      return SchedulerDocuments.QueryToXml(_services, query);
    }

    #endregion

    #region Fields

    private bool _isDisposed;
    private IServiceLocator _services;

    #endregion
  }

  /// <summary>
  /// The documents of a scheduled to-do: the query as a query format's XML, and a document record with its content.
  /// Each caller links the document to its to-do itself (<see cref="SchedulerService"/> through the current session,
  /// the background query through its own services).
  /// </summary>
  public static class SchedulerDocuments {
    /// <summary>The query as the XML of a query format.</summary>
    public static string QueryToXml(IServiceLocator services, IQueryCommand query) {
      // Build a QueryFormat for the Todo. We can't load a format object directly from a different context, not even a root read command creates a session. So model the object build on a format.
      IFormatsService formats = services.Get<IFormatsService>();
      IFormatContents<QueryFormatBody> queryFormat = formats.CreateContents<QueryFormatBody>(FormatType.Query);
      queryFormat.Body.FromQueryCommand(services, query);

      // Serialize format into an XML
      var writer = new MemoryStream();
      // Disposing the writer flushes it, so the string must be read only afterwards.
      using (XmlWriter xml = XmlWriter.Create(writer, new XmlWriterSettings { Encoding = new UTF8Encoding(false) })) {
        ((IXmlSerializable)queryFormat).WriteXml(xml);
      }
      return Encoding.UTF8.GetString(writer.ToArray());
    }

    /// <summary>A new document (D1) of the name holding the data; not yet linked to anything.</summary>
    public static Documents CreateDocument(IServiceLocator services, string documentName, byte[] data) {
      var service = new Documents(services) {
        Name = documentName
      };
      // The document record must exist before saving its content, because the storage key comes
      // from its Uid.
      service.New();

      IDocumentsService ds = services.Get<IDocumentsService>();
  
      StoreDocumentOptions opt = new StoreDocumentOptions();

      using (var stream = new MemoryStream(data, false)) {
        ds.SaveDocument(ds.ToDocumentKey(service.Uid), stream, opt);
      }
      return service;
    }
  }
}
