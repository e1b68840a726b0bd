using System;
using System.IO;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using FieldAndValue = update.Crm.Contracts.FieldAndValue;

namespace update.Crm.Extensions
{
  /// <summary>
  /// Options for uploading a new document
  /// </summary>
  public class DocumentUploadOptions
  {
    /// <summary>
    /// The stream to read the document content from, must be positioned
    /// at the beginning of the content
    /// </summary>
    public Stream InputStream { get; set; }

    /// <summary>
    /// The info area for the document (DR, DL or D2)
    /// </summary>
    public string DocumentInfoAreaId { get; set; }

    /// <summary>
    /// The uid of the record to link the document to (must be valid).
    /// </summary>
    public LinkRecordUid LinkUid { get; set; }

    /// <summary>
    /// If not null then the document will be linked from the linked record, using the
    /// specified field id.
    /// </summary>
    public int? LinkFieldId { get; set; }

    /// <summary>
    /// The uid of the document record if this is an update. If null then this
    /// operation creates a new document.
    /// </summary>
    public RecordUid Uid { get; set; }

    /// <summary>
    /// The key, i.e. the file name of the document when saved on the server
    /// </summary>
    public string DocumentKey { get; set; }

    /// <summary>
    /// The name of the document e.g. my-file.txt. This will be used e.g. when you download
    /// the document and wish to store it locally.
    /// </summary>
    public string DocumentFileName { get; set; }

    /// <summary>
    /// The content type of the document, e.g. application/pdf. If not set the content type
    /// is deduced from the file extension in <see cref="DocumentFileName"/>.
    /// </summary>
    public string DocumentContentType { get; set; }

    /// <summary>
    /// Any other field values for the document. This can be used to provide the
    /// document title (field id 2 in the DR info area) and description (field id
    /// 67), but also provide a link to the linked object, if not using
    /// <see cref="LinkUid"/>/<see cref="LinkFieldId"/> (e.g. if you need to provide
    /// links to multiple objects or if you need to set the link to a record in another
    /// info area like AD).
    /// </summary>
    public FieldAndValue[] DocumentFieldValues { get; set; }

    /// <summary>
    /// Options for storing the document.
    /// </summary>
    public StoreDocumentOptions StoreDocumentOptions { get; set; }

    /// <summary>
    /// A predicate that, when returning <c>true</c>,
    /// will abort the upload.
    /// </summary>
    public Func<bool> IsAbortedPredicate { get; set; }
  }

  /// <summary>
  /// The result from uploading a document
  /// </summary>
  public class DocumentUploadResult
  {
    /// <summary>
    /// Both values are fixed at construction; the private setters keep the result immutable to
    /// callers.
    /// </summary>
    public DocumentUploadResult(DocumentInfo documentInfo, RecordUid recordUid)
    {
      DocumentInfo = documentInfo;
      RecordUid = recordUid;
    }

    /// <summary>
    /// Describes the stored document content.
    /// </summary>
    public DocumentInfo DocumentInfo { get; private set; }

    /// <summary>
    /// Identifies the document record that was created or updated.
    /// </summary>
    public RecordUid RecordUid { get; private set; }
  }
} // namespace update.Crm.Extensions
