/*
 * Describes a phone call request: the record to call, a template, a record to copy from with its
 * field group, and the phone number. Apply reads these from a UrlAction, and ToAction writes them
 * back. The two record ids are held as nullable RecordUid values, parsed from strings and turned
 * back into strings. Absent or empty arguments leave the ids null and the text values empty, and
 * empty values are not written out again.
 */
namespace update.Mobile.Models.Call
{
    using System.Collections.Generic;

    using update.Crm.Contracts;
    using update.Mobile.Extensions;

    public class CallOptions
    {
        public CallOptions()
        {
        }

        public CallOptions(CallOptions options)
        {
            Uid = options.Uid;
            TemplateName = options.TemplateName;
            PhoneNumber = options.PhoneNumber;
        }

        public CallOptions(UrlAction action)
            : this()
        {
            Apply(action);
        }

        public RecordUid? Uid { get; set; }
        public string TemplateName { get; set; }
        public RecordUid? CopyUid { get; set; }
        public string CopyFieldGroupName { get; set; }
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Overwrites all five properties; text values default to an empty string rather than null.
        /// </summary>
        public void Apply(UrlAction action)
        {
            IList<UrlActionArgument> args = action.Arguments;
            Uid = GetRecordUidOrNull(args, "uid");
            CopyUid = GetRecordUidOrNull(args, "copyUid");
            TemplateName = args.GetValueOrDefault<string>("templateName", string.Empty);
            PhoneNumber = args.GetValueOrDefault<string>("phoneNumber", string.Empty);
            CopyFieldGroupName = args.GetValueOrDefault<string>("copyFieldGroupName", string.Empty);
        }

        public UrlAction ToAction(string href = null)
        {
            var action = new UrlAction(href ?? "action://call");
            AddActionArguments(action.Arguments);
            return action;
        }

        private void AddActionArguments(IList<UrlActionArgument> arguments)
        {
            // Record ids are written in their string form, the form GetRecordUidOrNull parses
            // back.
            if (Uid.HasValue)
            {
                arguments.Add("uid", Uid.Value.ToString());
            }

            if (CopyUid.HasValue)
            {
                arguments.Add("copyUid", CopyUid.Value.ToString());
            }

            arguments.AddIfNotNullOrEmpty("templateName", TemplateName);
            arguments.AddIfNotNullOrEmpty("phoneNumber", PhoneNumber);
            arguments.AddIfNotNullOrEmpty("copyFieldGroupName", CopyFieldGroupName);
        }

        /// <summary>
        /// An absent or empty argument yields null without parsing; any other text is handed to
        /// RecordUid.Parse as it stands.
        /// </summary>
        private static RecordUid? GetRecordUidOrNull(IList<UrlActionArgument> arguments, string argumentName)
        {
            string uidString = arguments.GetValueOrDefault<string>(argumentName, null);
            if (string.IsNullOrEmpty(uidString))
            {
                return null;
            }

            return RecordUid.Parse(uidString);
        }
    }
}
