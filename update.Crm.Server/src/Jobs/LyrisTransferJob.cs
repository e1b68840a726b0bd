using System;
using System.IO;
using System.Linq;
using System.Text;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Server.TodoJobs;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Server.Jobs
{
  [Export(Name = "TodoJob/23", Scope = "$transient")]
  class LyrisTransferJob : TodoJobBase
  {
    private const string LyrisTransferErrorsDocumentName = "TransferTargetGroupsToLyrisResults.txt";

    protected override TodoExecutionResponse Execute(IServiceLocator services, TodoExecutionRequest request)
    {
      ChunkTransferTargetGroupToLyrisReply result;

      try
      {
        var parameters = request.Parameters;

        if (parameters == null || parameters.Length < 2)
        {
          return new TodoExecutionResponse
          {
            Success = false,
            Message = "Invalid number of parameters"
          };
        }

        var inforArea = request.Parameters[0];

        // Null, empty or any area other than "AK" fails.
        if (string.IsNullOrEmpty(inforArea) || inforArea != "AK")
        {
          return new TodoExecutionResponse
          {
            Success = false,
            Message = "Invalid info area"
          };
        }

        var id = RecordId.FromInt64(Int64.Parse(request.Parameters[1]));

        if (id.IsInvalid)
        {
          return new TodoExecutionResponse
          {
            Success = false,
            Message = "Invalid AK record id"
          };
        }

        var records = RecordUid.From(inforArea, id);

        if (!records.IsValid)
        {
          return new TodoExecutionResponse
            {
              Success = false,
              Message = "Invalid AK record uid"
            };
        }

        var lyrisService = services.Get<ILyrisOperationsService>();

        result = lyrisService.TransferTargetGroupToLyris(records);
      }
      catch (Exception e)
      {
        // Exceptions from parsing, building the uid or the service call end up here as
        // ErrorMessage, with the count fields left unset.
        result = new ChunkTransferTargetGroupToLyrisReply
        {
          ErrorMessage = string.Format("Exception thrown: {0}", e.Message)
        };
      }

      // This runs outside the try, so a failure while loading or saving the report propagates out
      // of Execute.
      StoreTransferResults(services, request.Todo, result);

      // Reported as completed whenever validation passed, even if the reply carries errors; the
      // details are kept only in the document.
      return new TodoExecutionResponse
        {
          Success = true,
          Message = "Transfer target groups completed",
          InProgress = false,
          State = TodoState.Completed
        };
    }

    private static void StoreTransferResults(IServiceLocator services, IBusinessObject todo, ChunkTransferTargetGroupToLyrisReply result)
    {
      var document = GetTransferErrorsDocument(services, todo);
      
      // A missing document and a document with no text both start from an empty string.
      var errorsString = document != null ?
        (GetTransferResultDocumentContent(services, document) ?? string.Empty) :
        string.Empty;

      DateTime now = DateTime.Now;

      StringBuilder resultBuilder = new StringBuilder();
      resultBuilder.AppendLine(string.Format("{0:yyyy.MM.dd HH:mm:ss} | Result: {1}", now, result.Result));
      resultBuilder.AppendLine(string.Format("{0:yyyy.MM.dd HH:mm:ss} | Successfully transferred in chunk: {1}", now, result.SuccessfullyTransferred));
      resultBuilder.AppendLine(string.Format("{0:yyyy.MM.dd HH:mm:ss} | Not transferred in chunk: {1}", now, result.NotTransferred));
      resultBuilder.AppendLine(string.Format("{0:yyyy.MM.dd HH:mm:ss} | Target groups in chunk: {1}", now, result.EntitiesInChunk));
      resultBuilder.AppendLine(string.Format("{0:yyyy.MM.dd HH:mm:ss} | Chunk size: {1}", now, result.MaxChunkSize));
      resultBuilder.AppendLine(string.Format("{0:yyyy.MM.dd HH:mm:ss} | Total number of target groups: {1}", now, result.TotalEntities));
      resultBuilder.AppendLine(string.Format("{0:yyyy.MM.dd HH:mm:ss} | ErrorMessage: {1}", now, result.ErrorMessage));
      // A null Errors array is reported as count 0 and skips the per-error loop below.
      resultBuilder.AppendLine(string.Format("{0:yyyy.MM.dd HH:mm:ss} | Errors count: {1}", now, result.Errors != null ? result.Errors.Length : 0));

      if (result.Errors != null)
      {
        foreach (LyrisTransferContactError transferError in result.Errors)
        {
          // The arguments are in a different order here: the timestamp is placeholder 3, after the
          // target group, result and message.
          resultBuilder.AppendLine(string.Format("{3:yyyy.MM.dd HH:mm:ss} | Target group: {0} Result: {1} Message: {2}", transferError.TargetGroupEntityUserFriendlyDescription, transferError.Result, transferError.Message, now));
        }
      }

      if (result.SegmentGenerationTriggered)
      {
        resultBuilder.AppendLine(string.Format("{0:yyyy.MM.dd HH:mm:ss} | Segment generation triggered", now));
      }

      if (!string.IsNullOrEmpty(result.SegmentGenerationErrorMessage))
      {
        resultBuilder.AppendLine(string.Format("{0:yyyy.MM.dd HH:mm:ss} | Error during segment generation: {1}", now, result.SegmentGenerationErrorMessage));
      }

      // The new block is joined to the earlier text with a line break, so the first report ever
      // written starts with an empty line.
      UpdateTransferResultsDocument(services, document, errorsString + Environment.NewLine + resultBuilder, todo);
    }

    private static string GetTransferResultDocumentContent(IServiceLocator services, IBusinessObject document)
    {
      return services.Get<IDocumentsService>().LoadAllText(document.Uid);
    }

    private static void UpdateTransferResultsDocument(IServiceLocator services, IBusinessObject document, string content, IBusinessObject todo)
    {
      if (document == null)
      {
        document = new Crm.BusinessObjects.Documents(services)
          {
            Name = LyrisTransferErrorsDocumentName
          };
        document.New();
        new Crm.BusinessObjects.DocumentLink(services).New(todo.Uid.AsLink(), document.AsLink());
      }

      var service = services.Get<IDocumentsService>();

      var options = new StoreDocumentOptions();
      // The content is encoded as UTF-8 into a read-only stream that is disposed once the save
      // returns.
      using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(content), false))
      {
        service.SaveDocument(service.ToDocumentKey(document.Uid), stream, options);
      }
    }

    private static IBusinessObject GetTransferErrorsDocument(IServiceLocator services, IBusinessObject todo)
    {
      IBusinessObject document;
      var command = new QueryCommand("select (D1.Name) from (D3) with (D1)")
      {
        Links = new [] { todo.AsLink(127) },
        MaxRows = 1073741823
      };
      var results = command.Execute(services);

      // Rows are keyed by row[1].Get(6) and looked up by the report name; if no key matches, null
      // tells the caller to create the document.
      var documents = results.Rows.ToDictionaryLastKeyWins(row => row[1].Get(6), row => row[1]);

      if (documents.TryGetValue(LyrisTransferErrorsDocumentName, out document))
      {
        return document;
      }

      return null;
    }
  }
}
