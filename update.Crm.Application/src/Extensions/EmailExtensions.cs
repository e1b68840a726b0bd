/*
 * Fills email objects from CRM data. Read copies the size, name, content type and document class
 * of a stored document onto an attachment. It returns false when there is no key, no documents
 * service or no such document. ReadLinkedPersonOrCompany returns the person or company record
 * linked to a rep participant.
 */
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Services;
using update.Lib;
using update.Lib.Extensions;
using update.Lib.Contracts.Services;
using System;
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Extensions
{
    public static class EmailExtensions
    {
        public static bool Read(this EmailMessageAttachment attachment, IServiceLocator services)
        {
            if (String.IsNullOrEmpty(attachment.DocumentKeyOrFileName))
                return false;

            // TryGet is used so that a missing documents service gives false instead of an
            // exception.
            var documentsProvider = services.TryGet<IDocumentsService>();
            if (documentsProvider == null)
                return false;

            var documentInfo = documentsProvider.GetDocumentInfo(attachment.DocumentKeyOrFileName);
            if (documentInfo == null)
                return false;

            attachment.SizeInBytes  = documentInfo.SizeInBytes;
            attachment.Name         = documentInfo.DocumentName;
            // The content type is derived from the document name rather than read from the stored
            // document info.
            attachment.ContentType  = MimeTypes.GetMimeType(documentInfo.DocumentName);
            attachment.DocumentClass = documentInfo.DocumentClass;
            return true;
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public static IBusinessObject ReadLinkedPersonOrCompany(this EmailRepParticipant participant, IServiceLocator services)
        {
            // An invalid rep id returns null before any query runs.
            if (participant.RecordId.IsInvalid)
                return null;

            // Query the person/contact for the first record which is linked to the rep entity.
            // Try the person contact first else search the company contact.
            var namer        = RecordUid.From("ID", participant.RecordId);
            // The rep's record id is wrapped as an "ID" record UID and turned into a link, so each
            // FindFirst looks for the first record of its info area linked to that rep.
            var query        = namer.AsLink();
            var person       = services.GetInfoAreaService("KP").FindFirst(query);
            if (person != null)
                return person;

            // This runs only when no linked "KP" record exists. The method yields null when
            // neither info area has a linked record.
            var company      = services.GetInfoAreaService("FI").FindFirst(query);
            return company;
        }

    }
}
