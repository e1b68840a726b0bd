// Stands in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices.Data), which no
// registry here serves. Only what update.Crm.Application's EWS e-mail sender calls: it talks plain EWS SOAP
// over HTTP to the configured URL (GetFolder to check a mailbox, CreateItem with SendAndSaveCopy to send).
namespace Microsoft.Exchange.WebServices.Data
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Xml.Linq;

    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1 }

    public enum WellKnownFolderName { Inbox, SentItems }

    public enum BodyType { HTML, Text }

    public enum ConnectingIdType { PrincipalName, SID, SmtpAddress }

    public abstract class ExchangeCredentials
    {
        internal abstract ICredentials Credentials { get; }

        public static implicit operator ExchangeCredentials(CredentialCache credentials) { return new WebCredentials(credentials); }
    }

    public sealed class WebCredentials : ExchangeCredentials
    {
        private readonly ICredentials _credentials;

        public WebCredentials(string username, string password) : this(new NetworkCredential(username, password)) { }

        internal WebCredentials(ICredentials credentials) { _credentials = credentials; }

        internal override ICredentials Credentials { get { return _credentials; } }
    }

    public class ServiceVersionException : Exception
    {
        public ServiceVersionException(string message) : base(message) { }
    }

    /// <summary>
    /// Only the message text is kept. The managed API's ServiceResponseException also carries the
    /// Response and its ErrorCode; callers here cannot branch on the EWS error code.
    /// </summary>
    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string message) : base(message) { }
    }

    public sealed class ImpersonatedUserId
    {
        public ImpersonatedUserId(ConnectingIdType idType, string id) { IdType = idType; Id = id; }

        public ConnectingIdType IdType { get; set; }

        public string Id { get; set; }
    }

    public sealed class ExchangeService
    {
        internal static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        internal static readonly XNamespace Types = "http://schemas.microsoft.com/exchange/services/2006/types";
        internal static readonly XNamespace Messages = "http://schemas.microsoft.com/exchange/services/2006/messages";

        public ExchangeService(ExchangeVersion requestedServerVersion) { RequestedServerVersion = requestedServerVersion; }

        public ExchangeVersion RequestedServerVersion { get; private set; }

        public Uri Url { get; set; }

        public ExchangeCredentials Credentials { get; set; }

        public ImpersonatedUserId ImpersonatedUserId { get; set; }

        /// <summary>Posts one EWS operation and returns its response message, throwing on a SOAP fault or an error response.</summary>
        internal XElement Execute(XElement operation)
        {
            var header = new XElement(Soap + "Header",
                new XElement(Types + "RequestServerVersion", new XAttribute("Version", RequestedServerVersion.ToString())));
            if (ImpersonatedUserId != null)
            {
                string idName = ImpersonatedUserId.IdType == ConnectingIdType.SmtpAddress ? "PrimarySmtpAddress" : ImpersonatedUserId.IdType.ToString();
                header.Add(new XElement(Types + "ExchangeImpersonation",
                    new XElement(Types + "ConnectingSID", new XElement(Types + idName, ImpersonatedUserId.Id))));
            }
            var envelope = new XDocument(new XElement(Soap + "Envelope", header, new XElement(Soap + "Body", operation)));
            var request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            if (Credentials != null)
                request.Credentials = Credentials.Credentials;
            byte[] body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            using (var stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            XDocument answer;
            try
            {
                using (var response = request.GetResponse())
                using (var stream = response.GetResponseStream())
                    answer = XDocument.Load(stream);
            }
            catch (WebException e)
            {
                // A transport failure with no response body is rethrown as WebException. A non-XML
                // error body makes XDocument.Load throw. The managed API wraps request failures
                // like these in ServiceRequestException.
                if (e.Response == null)
                    throw;
                using (var stream = e.Response.GetResponseStream())
                    answer = XDocument.Load(stream);
            }
            var fault = answer.Descendants(Soap + "Fault").FirstOrDefault();
            if (fault != null)
            {
                string text = (string)fault.Element("faultstring") ?? fault.Value;
                if (fault.Descendants().Any(e => e.Name.LocalName == "ResponseCode" && e.Value == "ErrorInvalidServerVersion"))
                    throw new ServiceVersionException(text);
                throw new ServiceResponseException(text);
            }
            var message = answer.Descendants().FirstOrDefault(e => e.Attribute("ResponseClass") != null);
            if (message == null || (string)message.Attribute("ResponseClass") == "Error")
                throw new ServiceResponseException(message == null ? "No response message." : (string)message.Element(Messages + "MessageText"));
            return message;
        }
    }

    public sealed class Folder
    {
        private Folder(string id) { Id = id; }

        public string Id { get; private set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            var response = service.Execute(new XElement(ExchangeService.Messages + "GetFolder",
                new XElement(ExchangeService.Messages + "FolderShape", new XElement(ExchangeService.Types + "BaseShape", "IdOnly")),
                new XElement(ExchangeService.Messages + "FolderIds",
                    new XElement(ExchangeService.Types + "DistinguishedFolderId", new XAttribute("Id", FolderId(name))))));
            var id = response.Descendants(ExchangeService.Types + "FolderId").FirstOrDefault();
            return id == null ? null : new Folder((string)id.Attribute("Id"));
        }

        internal static string FolderId(WellKnownFolderName name) { return name == WellKnownFolderName.Inbox ? "inbox" : "sentitems"; }
    }

    public sealed class MessageBody
    {
        public MessageBody(BodyType bodyType, string text) { BodyType = bodyType; Text = text; }

        public BodyType BodyType { get; set; }

        public string Text { get; set; }
    }

    public sealed class EmailAddress
    {
        public EmailAddress(string address) { Address = address; }

        public string Address { get; set; }

        public static implicit operator EmailAddress(string address) { return new EmailAddress(address); }
    }

    public sealed class EmailAddressCollection : List<EmailAddress>
    {
        public void Add(string address) { Add(new EmailAddress(address)); }
    }

    public sealed class FileAttachment
    {
        public string Name { get; set; }

        public byte[] Content { get; set; }
    }

    public sealed class AttachmentCollection : List<FileAttachment>
    {
        public FileAttachment AddFileAttachment(string name, Stream contentStream)
        {
            var buffer = new MemoryStream();
            // The stream is read once, here. The managed API keeps the stream and reads it only
            // when the item is saved. Here the caller may dispose the stream as soon as this
            // returns, and later writes to it are not sent.
            contentStream.CopyTo(buffer);
            var attachment = new FileAttachment { Name = name, Content = buffer.ToArray() };
            Add(attachment);
            return attachment;
        }
    }

    public sealed class EmailMessage
    {
        private readonly ExchangeService _service;

        public EmailMessage(ExchangeService service)
        {
            _service = service;
            ToRecipients = new EmailAddressCollection();
            CcRecipients = new EmailAddressCollection();
            BccRecipients = new EmailAddressCollection();
            Attachments = new AttachmentCollection();
        }

        public string Subject { get; set; }

        public MessageBody Body { get; set; }

        public EmailAddress From { get; set; }

        public EmailAddressCollection ToRecipients { get; private set; }

        public EmailAddressCollection CcRecipients { get; private set; }

        public EmailAddressCollection BccRecipients { get; private set; }

        public AttachmentCollection Attachments { get; private set; }

        public bool IsDeliveryReceiptRequested { get; set; }

        public bool IsReadReceiptRequested { get; set; }

        public void SendAndSaveCopy(WellKnownFolderName destinationFolderName)
        {
            XNamespace t = ExchangeService.Types, m = ExchangeService.Messages;
            Func<string, EmailAddressCollection, XElement> recipients = (name, list) => list.Count == 0 ? null :
                new XElement(t + name, list.Select(a => new XElement(t + "Mailbox", new XElement(t + "EmailAddress", a.Address))));
            var message = new XElement(t + "Message",
                new XElement(t + "Subject", Subject),
                Body == null ? null : new XElement(t + "Body", new XAttribute("BodyType", Body.BodyType), Body.Text),
                Attachments.Count == 0 ? null : new XElement(t + "Attachments", Attachments.Select(a => new XElement(t + "FileAttachment",
                    new XElement(t + "Name", a.Name), new XElement(t + "Content", Convert.ToBase64String(a.Content))))),
                recipients("ToRecipients", ToRecipients), recipients("CcRecipients", CcRecipients), recipients("BccRecipients", BccRecipients),
                new XElement(t + "IsReadReceiptRequested", IsReadReceiptRequested ? "true" : "false"),
                new XElement(t + "IsDeliveryReceiptRequested", IsDeliveryReceiptRequested ? "true" : "false"),
                From == null ? null : new XElement(t + "From", new XElement(t + "Mailbox", new XElement(t + "EmailAddress", From.Address))));
            // Everything, attachments included, goes in one CreateItem call. For a message with
            // attachments, the managed API instead saves a draft, adds the attachments and then
            // sends it.
            _service.Execute(new XElement(m + "CreateItem", new XAttribute("MessageDisposition", "SendAndSaveCopy"),
                new XElement(m + "SavedItemFolderId", new XElement(t + "DistinguishedFolderId", new XAttribute("Id", Folder.FolderId(destinationFolderName)))),
                new XElement(m + "Items", message)));
        }
    }
}
