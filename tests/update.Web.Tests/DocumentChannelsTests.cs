/*
 * Exercises the document, mail merge, analysis, statistics, watch list, e-mail and contacts
 * synchronization routes of a logged-in WebHost with JSON argument arrays. Answers are read by
 * path with Value, and refusals are compared as whole strings with what Error returns, so message
 * wording is under test. Some tests chain calls. The lock test locks, lists, unlocks and lists
 * again. The link test creates a document link and then finds it both as a usage of the document
 * and as an attachment of the company's e-mail.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The document, mail merge, analysis, statistics, watch list, e-mail and contacts synchronization channels on the
    /// sample configuration and data, after a login as SU/crm: the document austria.png (D1 1-1, 70 bytes), the mailing
    /// format "Letter" of SU (FT 1-1) whose template document (D1 1-3) a document link (D3) names, the document group
    /// "Letters" of companies, the analysis "CompaniesByCountry", the exchange rates of USD and GBP, the templates
    /// "Persons" and "Companies" of the contacts synchronization, rep SU with address and signature.
    /// </summary>
    public class DocumentChannelsTests
    {
        /// <summary>
        /// The uid of the document record whose key is A1-1; to-record-uid maps that key back to
        /// this record id.
        /// </summary>
        private const string Austria = "{\"infoAreaId\":\"D1\",\"recordId\":\"x0000000100000001\"}";
        private const string AcmeTrading = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}";

        [Fact]
        public void ADocumentIsDescribedLockedListedAndUnlocked()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var info = host.Post("documents/get-document-info", "[{\"uid\":" + Austria + "}]");
                Assert.Equal("A1-1", Value(info, "document", "documentKey"));
                Assert.Equal("austria.png", Value(info, "document", "documentName"));
                Assert.Equal(70, Value(info, "document", "sizeInBytes"));
                // to-record-uid turns a document key into a uid, the reverse of the info call.
                Assert.Equal("x0000000100000001", Value(host.Post("documents/to-record-uid", "[\"A1-1\"]"), "uid", "recordId"));
                Assert.Equal("png", Value(host.Post("documents/get-document-image-data", "[" + Austria + "]"), "imageData", "format"));
                Assert.Equal(true, host.Post("documents/get-is-multiple-allowed", "{}")["multipleAllowed"]);

                // The lock is a process tracking record of the user, which the locked documents list.
                Assert.Equal("SU", Value(host.Post("documents/lock-document", "[" + Austria + ",false]"), "lock", "user"));
                // Once locked, the document appears in the locked list by its key.
                Assert.Equal("A1-1", Value(host.Post("documents/get-locked-documents", "{}"), "lockedDocuments", 0, "documentKey"));
                // Unlocking with a null argument answers the uids of the released locks, which are
                // in info area T3.
                Assert.Equal("T3", Value(host.Post("documents/unlock-documents", "[null]"), "lockUids", 0, "infoAreaId"));
                // After the unlock the list is empty, and get-document-lock answers null for the
                // document.
                Assert.Empty((object[])host.Post("documents/get-locked-documents", "{}")["lockedDocuments"]);
                Assert.Null(host.Post("documents/get-document-lock", "[" + Austria + "]"));
            }
        }

        [Fact]
        public void ADocumentLinkedToACompanyIsItsUsage()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The arguments are the parent record and the document's record id; the new link
                // is a D3 record.
                var link = host.Post("documents/create-document-link", "[" + AcmeTrading + ",\"x0000000100000001\"]");
                Assert.Equal("D3", Value(link, "uid", "infoAreaId"));
                // The parent route takes only the link's record id and answers the company's uid,
                // which the test rebuilds into JSON to compare it with AcmeTrading.
                Assert.Equal(AcmeTrading, "{\"infoAreaId\":\"FI\",\"recordId\":\"" + Value(host.Post("documents/get-document-link-parent-uid", "[\"" + Value(link, "uid", "recordId") + "\"]"), "uid", "recordId") + "\"}");

                // includeUsages adds the records that link to the document, so the link just
                // created makes the company its first usage.
                var info = host.Post("documents/get-document-info", "[{\"uid\":" + Austria + ",\"includeUsages\":true}]");
                Assert.Equal("FI", Value(info, "document", "usages", "items", 0, "uid", "infoAreaId"));
                // The company's e-mail attaches the document linked to it.
                Assert.Equal("austria.png", Value(host.Post("email/get-message", "[" + AcmeTrading + ",{}]"), "emailMessage", "attachments", 0, "name"));
            }
        }

        [Fact]
        public void DocumentsOfNoDocumentRecordOrWithoutAKeyAreRefused()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Each refusal is an argument error that names its parameter. lock-document needs
                // a document uid, get-document-info needs either Uid or DocumentKey, and
                // to-record-uid rejects a key it cannot read.
                Assert.Equal("Argument 'uid' must refer to a document record.\nParameter name: uid", Error(host.Post("documents/lock-document", "[" + AcmeTrading + ",false]")));
                Assert.Equal("Either property 'Uid' or property 'DocumentKey' must be set.\nParameter name: options", Error(host.Post("documents/get-document-info", "[{}]")));
                Assert.Equal("The specified document key 'Z9' is not valid.\nParameter name: documentKey", Error(host.Post("documents/to-record-uid", "[\"Z9\"]")));
            }
        }

        [Fact]
        public void MailMergeOptionsComeFromTheDocumentGroup()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The arguments are the document group name and a document within it. The options
                // name the info area and the field ids the group merges.
                var options = host.Post("mail-merge/get-options", "[\"Letters\",\"1\"]");
                Assert.Equal("FI", Value(options, "mailMergeOptions", "infoAreaId"));
                Assert.Equal(new object[] { 2, 8 }, Value(options, "mailMergeOptions", "fieldIds"));
                // A missing document, document group or mailing format each produce their own
                // message.
                Assert.Equal("Document '7' not found in document group 'Letters'", Error(host.Post("mail-merge/get-options", "[\"Letters\",\"7\"]")));
                Assert.Equal("Document Group 'Memos' could not be loaded", Error(host.Post("mail-merge/get-options", "[\"Memos\",\"1\"]")));
                Assert.Equal("Mailing format 'Memo' could not be loaded", Error(host.Post("mail-merge/execute", "[" + AcmeTrading + ",{\"formatName\":\"Memo\"}]")));

                // The mailing format's template document is the one its document link names.
                var state = host.Post("mail-merge/get-document-cache-state", "{}");
                // The cache state lists A1-3, the template's key, as its first item.
                Assert.Equal("A1-3", Value(state, "documentCacheState", "items", 0, "documentKey"));
            }
        }

        [Fact]
        public void AnalysesExchangeRatesAndTheirSettingsAreRead()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var settings = host.Post("analysis/get-settings", "{}");
                // The chart types are answered in this order.
                Assert.Equal(new[] { "Bar", "Pie" }, ((object[])Value(settings, "settings", "chartTypes")).Select(t => (string)Value(t, "name")));
                // The analyses come as rows of cells, and the first cell of the first row holds
                // the analysis name.
                Assert.Equal("CompaniesByCountry", Value(host.Post("analysis/get-analyses", "[{\"includePrivate\":true,\"includePublic\":true}]"), "analyses", "rows", 0, 0));
                // The analysis is looked up by name in ConfigurationHierarchy; its query and first
                // table field come from the sample configuration.
                var analysis = host.Post("analysis/get-analysis", "[\"CompaniesByCountry\",\"ConfigurationHierarchy\",0]");
                Assert.Equal("Companies", Value(analysis, "analysis", "queryName"));
                Assert.Equal(5, Value(analysis, "analysis", "tables", 0, "fields", 0, "fieldId"));
                var rates = (object[])host.Post("analysis/get-exchange-rates", "{}")["exchangeRates"];
                // Each factor is turned into a decimal so that the comparison does not depend on
                // which number type the parser answers.
                Assert.Equal(new[] { 1.08m, 0.85m }, rates.Select(r => System.Convert.ToDecimal(Value(r, "convFactor"))));

                // The sample configuration is read from its XML file, which no save can change (ReadOnlyFile).
                Assert.Equal("update.Configuration:2008", Value(host.Post("analysis/save-analysis", "[{\"name\":\"Mine\",\"queryName\":\"Companies\"},\"Private\"]"), "error", "errorUid"));
            }
        }

        [Fact]
        public void StatisticsAreComputedForAnExistingRecordOnly()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // compute answers success with a message for an existing record. A record that
                // does not exist is refused with a message that names it in a form other than its
                // uid.
                var computed = host.Post("statistics/compute", "[" + AcmeTrading + "]");
                Assert.Equal(true, computed["success"]);
                Assert.Equal("The statistics have been computed.", Value(computed, "messages", 0, "text"));
                Assert.Equal("Record 1-119 of info area AK does not exist.", Error(host.Post("statistics/compute", "[{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000077\"}]")));
            }
        }

        [Fact]
        public void TheWatchListIsAJobOfTheEnterpriseEditionOnly()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Both watch list routes answer the same licence message; the second one passes
                // only nulls and still gets it.
                Assert.Equal("Notifications engine enabled only in enterprise license version.", Error(host.Post("watch-list/get-business-object-name", "[" + AcmeTrading + "]")));
                Assert.Equal("Notifications engine enabled only in enterprise license version.", Error(host.Post("watch-list/add-item-to-watch-list", "[null,null]")));
            }
        }

        [Fact]
        public void AnEmailIsBuiltForARecordAndValidated()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // With empty options, the e-mail for a record takes its subject from the company's
                // name and city and its recipient from the company's address. It also gets a web
                // link to the record's expand view.
                var message = host.Post("email/get-message", "[" + AcmeTrading + ",{}]");
                Assert.Equal("Acme Trading, Vienna", Value(message, "emailMessage", "subject"));
                Assert.Equal("info@acme.example", Value(message, "emailMessage", "recipients", 0, "emailAddress"));
                Assert.EndsWith("/crm/expand?uid=FI.x0000000100000001", (string)Value(message, "urls", "webUrl"));
                // The signature is answered under the key Signature with a capital S.
                Assert.Equal("Best regards, Super User", host.Post("email/get-signature", "{}")["Signature"]);

                // Each participant chooses its kind with __type. A recipient with an empty address
                // is reported as invalid with the reason ParticipantMissingEmailAddress.
                var validated = host.Post("email/validate", "[{\"subject\":\"Hi\",\"body\":\"x\",\"from\":{\"__type\":\"EmailUserParticipant\",\"emailAddress\":\"su@crm.example\"}," +
                    "\"recipients\":[{\"__type\":\"EmailParticipantBase\",\"emailAddress\":\"\"}]}]");
                // The send that follows passes validate true in its options and is answered with
                // an error.
                Assert.Equal("ParticipantMissingEmailAddress", Value(validated, "emailMessageValidationReport", "invalidRecipients", 0, "reasons", 0, "reason"));

                // Without a mail server the message is not sent.
                Assert.Equal("Failed to send email.", Error(host.Post("email/send", "[{\"subject\":\"Hi\",\"body\":\"x\",\"from\":{\"__type\":\"EmailUserParticipant\",\"emailAddress\":\"su@crm.example\"}," +
                    "\"recipients\":[{\"__type\":\"EmailParticipantBase\",\"emailAddress\":\"info@acme.example\"}]},{\"validate\":true}]")));
            }
        }

        [Fact]
        public void TheContactsSynchronizationOffersItsValidTemplates()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // new-task reports whether the configuration is valid, names the default template
                // and lists the templates in order.
                var task = host.Post("contacts-synchronization/new-task", "{}");
                Assert.Equal(true, task["configurationIsValid"]);
                Assert.Equal("Persons", task["defaultTemplateName"]);
                Assert.Equal(new[] { "Persons", "Companies" }, ((object[])task["templates"]).Select(t => (string)Value(t, "name")));
                // get-template matches names without regard to case, so "companies" finds
                // Companies, whose first mapping is checked.
                Assert.Equal("CompanyName", Value(host.Post("contacts-synchronization/get-template", "[\"companies\"]"), "infoAreaConfigurations", 0, "mappings", 0, "exchangeField", "name"));
                // A template name that is not configured is an argument error that names
                // templateName.
                Assert.Equal("The contacts synchronization template 'Tasks' is not configured.\nParameter name: templateName", Error(host.Post("contacts-synchronization/get-template", "[\"Tasks\"]")));
            }
        }
    }
}
