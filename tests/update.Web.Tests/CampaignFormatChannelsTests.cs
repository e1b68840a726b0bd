/*
 * Drives the campaign management and formats routes of a logged-in WebHost and reads single answer
 * members with Value. It checks how an activity format is written and attached, which mandatory
 * XPaths and expand fields a format's channels name, and how the activity mail merge joins a
 * control file with a template. The helpers only build request bodies or read back results: Format
 * produces the escaped XML string that Write sends as its first argument. Paths and
 * ActivityFormats then show what a write changed. Each test opens its own host and logs in before
 * it posts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The activity format calls of the campaign management channel on update.Crm.Application's ActivityFormatInfoService and
    /// ActivityFormatXmlHandler, and its activity mail merge, after a login as SU/crm on the core stand-in's sample data:
    /// the executions of AK 1 "Invitation letter" (AD 1) and AK 3 "Fair invitation" (AD 2) name the activity format
    /// "Letter" (FT type 257: channel Letter active with its document, channel Email with order 1 and no body); AD 2 names
    /// the template document A1-3 and has the control file A1-130 linked; AK 2 "Follow-up call" has no execution.
    /// </summary>
    public class CampaignFormatChannelsTests
    {
        /// <summary>
        /// Uid JSON objects that are spliced into argument arrays. The AK uids name activities and
        /// FairExecution names an AD execution record; routes that expect one of these refuse the
        /// other.
        /// </summary>
        private const string Invitation = "{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000001\"}";
        /// <summary>
        /// The activity of this uid has no execution, so it has no format and no template, which
        /// the fallback and refusal tests rely on.
        /// </summary>
        private const string FollowUpCall = "{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000002\"}";
        private const string FairInvitation = "{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000003\"}";
        private const string FairExecution = "{\"infoAreaId\":\"AD\",\"recordId\":\"x0000000100000002\"}";
        private const string LetterDocument = "Mailing/Channels/Channel[@name='Letter']/Document";

        /// <summary>A public activity format (type 257) whose body is the channels given, as a JSON string.</summary>
        private static string Format(string channels, int type = 257, string body = "Mailing") =>
            ("\"<FormatDefinition id='0' type='" + type + "' name='" + body + "'><Version /><FormatHeader type='" + type + "' attr='0'><Name /><User /></FormatHeader><" + body
             + "><Channels>" + channels + "</Channels></" + body + "></FormatDefinition>\"").Replace("'", "\\\"");

        /// <summary>
        /// Posts the activity uid as the only element of the argument array and turns the answered
        /// paths array into strings in answer order.
        /// </summary>
        private static string[] Paths(WebHost host, string activity) =>
            ((object[])Value(host.Post("campaign-management/get-format-channel-mandatory-x-paths-definition", "[" + activity + "]"), "paths")).Cast<string>().ToArray();

        /// <summary>
        /// Lists the names of the type 257 formats, public ones included, up to 10 rows; the tests
        /// compare this list in order, so the answer's order is part of what they check.
        /// </summary>
        private static string[] ActivityFormats(WebHost host) =>
            ((object[])Value(host.Post("formats/find", "[{\"FormatType\":257,\"MaxRows\":10,\"IncludePublicFormats\":true}]"), "formats")).Select(f => (string)Value(f, "name")).ToArray();

        /// <summary>
        /// The argument array is [format XML, name, owner], and a null owner is sent as JSON null.
        /// formatXml is inserted without quoting, so it must already be a JSON string literal as
        /// Format returns it. Format writes the XML with single quotes and then replaces each one
        /// with an escaped double quote, so the server receives double-quoted attributes.
        /// </summary>
        private static Dictionary<string, object> Write(WebHost host, string formatXml, string name, string owner) =>
            host.Post("campaign-management/write-activity-execution-format-xml",
                "[" + formatXml + ",\"" + name + "\"," + (owner == null ? "null" : "{\"FormatOwnerUid\":" + owner + ",\"FormatOwnerAlias\":\"Mailing\"}") + "]");

        [Fact]
        public void WriteActivityExecutionFormatXmlWritesTheFormatAndAttachesIt()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Writes an Email-only format named "Fair email" and gives the FairInvitation
                // activity as its owner.
                var reply = Write(host, Format("<Channel name='Email' order='1' active='true'><Subject>Fair</Subject><Body>Welcome</Body></Channel>"), "Fair email", FairInvitation);

                Assert.Equal("Success", Value(reply, "result"));
                // The reply names the execution the format was attached to, which is the AD record
                // x0000000100000002, the same one FairExecution names.
                Assert.Equal("x0000000100000002", Value(reply, "activityExecutionUid", "recordId"));
                // Once the format is attached, the activity's default format name is the new name
                // and no longer Letter.
                Assert.Equal("Fair email", Value(host.Post("campaign-management/get-activity-execution-format-info", "[" + FairInvitation + "]"), "defaultFormatName"));
                // The written format also joins the public activity formats and is listed before
                // Letter.
                Assert.Equal(new[] { "Fair email", "Letter" }, ActivityFormats(host));
            }
        }

        [Fact]
        public void WriteActivityExecutionFormatXmlUpdatesAFormatOfThatNameAndRefusesOtherFormats()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Writing under an existing name with no owner replaces that format's body and
                // adds no new format.
                Assert.Equal("Success", Value(Write(host, Format("<Channel name='FaxOut' active='true'><Document>A1-3</Document></Channel>"), "Letter", null), "result"));
                Assert.Equal(new[] { "Letter" }, ActivityFormats(host));
                // The mandatory paths now come only from the FaxOut channel of the rewritten body;
                // the Letter path is gone.
                Assert.Equal(new[] { "Mailing/Channels/Channel[@name='FaxOut']/Document" }, Paths(host, Invitation));

                // An empty name is answered with a result code rather than with an error object.
                Assert.Equal("FormatNameEmpty", Value(Write(host, Format(""), "", FairInvitation), "result"));
                // A format of another type and body element is refused with an ArgumentException.
                Assert.Equal("ArgumentException", Value(Write(host, Format("", 19, "DefaultValues"), "Values", null), "error", "type"));
                // An owner uid outside the AK info area is refused in the same way.
                Assert.Equal("ArgumentException", Value(Write(host, Format(""), "Other", "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000001\"}"), "error", "type"));
            }
        }

        [Fact]
        public void GetFormatChannelMandatoryXPathsDefinitionNamesTheActiveChannelsPaths()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // Exactly one path is answered, the Letter channel's document, although the sample
                // format also has an Email channel.
                Assert.Equal(new[] { LetterDocument }, Paths(host, FairInvitation));
            }
        }

        [Fact]
        public void MandatoryXPathsWithoutAFormatAreThoseOfEveryChannel()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // With no execution there is no format, so the answer holds the paths of every
                // channel: five in all, among them the Letter document and the Email body.
                var all = Paths(host, FollowUpCall);
                Assert.Equal(5, all.Length);
                Assert.Contains(LetterDocument, all);
                Assert.Contains("Mailing/Channels/Channel[@name='Email']/Body", all);

                // An execution uid is refused, because this route takes the activity and not its
                // execution.
                Assert.Equal("ArgumentException", Value(host.Post("campaign-management/get-format-channel-mandatory-x-paths-definition", "[" + FairExecution + "]"), "error", "type"));
                // An AK uid of a record that does not exist is refused with
                // RecordNotFoundException and not with an argument error.
                Assert.Equal("RecordNotFoundException", Value(host.Post("campaign-management/get-format-channel-mandatory-x-paths-definition", "[{\"infoAreaId\":\"AK\",\"recordId\":\"x0000000100000077\"}]"), "error", "type"));
            }
        }

        [Fact]
        public void GetFormatChannelMandatoryExpandFieldsDefinitionNamesTheChannelsFields()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The arguments are the channel name and the execution uid, unlike the XPath
                // route, which takes the activity.
                var definition = host.Post("campaign-management/get-format-channel-mandatory-expand-fields-definition", "[\"Letter\"," + FairExecution + "]");

                Assert.Equal("Letter", Value(definition, "channel"));
                // The fields are compared as infoAreaId.fieldId pairs in answer order; all of them
                // belong to FI.
                Assert.Equal(new[] { "FI.10", "FI.7", "FI.8" }, ((object[])Value(definition, "fields")).Select(f => Value(f, "infoAreaId") + "." + Value(f, "fieldId")));
            }
        }

        [Fact]
        public void ExpandFieldsOfAChannelThatTheFormatLacksAreNoneAndOfAnUnknownChannelRefused()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // SMS is a channel the Letter format does not contain, so it yields an empty field
                // list. Fax is not a channel at all and is refused.
                Assert.Empty((object[])Value(host.Post("campaign-management/get-format-channel-mandatory-expand-fields-definition", "[\"SMS\"," + FairExecution + "]"), "fields"));
                Assert.Equal("ArgumentException", Value(host.Post("campaign-management/get-format-channel-mandatory-expand-fields-definition", "[\"Fax\"," + FairExecution + "]"), "error", "type"));
            }
        }

        [Fact]
        public void MailMergeActivityAnswersTheControlFileAndTheTemplate()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The options object names the activity in ActivityRecordUid; the execution of
                // this activity has both a template document and a control file.
                var merge = Value(host.Post("campaign-management/mail-merge-activity", "[{\"ActivityRecordUid\":" + FairInvitation + "}]"), "mailMerge");

                // mergeDataText is the control file's text: a semicolon-separated header row and
                // then one row per company, each line ending in a newline.
                Assert.Equal("Company;City\nAcme Trading;Vienna\nNordwind Logistics;Hamburg\n", Value(merge, "mergeDataText"));
                // Only the end of the template file name is fixed, namely the template's document
                // key with a .txt ending.
                Assert.EndsWith("A1-3.txt", (string)Value(merge, "templateFileName"));
            }
        }

        [Fact]
        public void MailMergeActivityNeedsAnExecutionWithATemplateAndATextControlFile()
        {
            // The host takes a callback that edits the sample data XML before use. It sets field
            // 31 of record D1 1-130, the control file, to a PDF media type. Single throws if that
            // record or value is missing or occurs twice.
            using (var host = new WebHost(data => data.Root.Element("records").Elements("record")
                .Single(r => (string)r.Attribute("area") == "D1" && (string)r.Attribute("id") == "1-130")
                .Elements("value").Single(v => (string)v.Attribute("field") == "31").Value = "application/pdf"))
            {
                host.Login();
                // One activity has no execution and the other has an execution without a template
                // document; both are refused with InvalidOperationException.
                Assert.Equal("InvalidOperationException", Value(host.Post("campaign-management/mail-merge-activity", "[{\"ActivityRecordUid\":" + FollowUpCall + "}]"), "error", "type"));
                Assert.Equal("InvalidOperationException", Value(host.Post("campaign-management/mail-merge-activity", "[{\"ActivityRecordUid\":" + Invitation + "}]"), "error", "type"));
                // This activity has both a template and a control file, but the control file's
                // type is now PDF, which gives NotSupportedException.
                Assert.Equal("NotSupportedException", Value(host.Post("campaign-management/mail-merge-activity", "[{\"ActivityRecordUid\":" + FairInvitation + "}]"), "error", "type"));
            }
        }
    }
}
