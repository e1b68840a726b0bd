/*
 * Identifies what an expand page shows: the record uid, up to two links and a view name. It also
 * holds a record to copy from with its name and filter, an action to run after saving, and lists
 * of default fields and values. Apply reads all of these from a UrlAction's arguments, and
 * ToAction writes the set values back under the same names, so the options can travel between
 * pages inside URLs. The default lists travel as single comma-separated strings, split by
 * CommaSeparated.SplitValues and joined by JoinValues.
 */
namespace update.Mobile.Models.Expand
{
    using System.Collections.Generic;

    using update.Crm.Contracts;
    using static update.Lib.Csv;
    using update.Mobile.Extensions;

    public class ExpandOptions
    {
        public ExpandOptions()
        {
        }

        /// <summary>
        /// Copies references, so the DefaultFields and DefaultValues arrays are shared with the
        /// source instance.
        /// </summary>
        public ExpandOptions(ExpandOptions options)
        {
            Uid = options.Uid;
            Link = options.Link;
            Link2 = options.Link2;
            Name = options.Name;
            CopyUid = options.CopyUid;
            CopyName = options.CopyName;
            CopyFilter = options.CopyFilter;
            ActionAfterSave = options.ActionAfterSave;
            DefaultFields = options.DefaultFields;
            DefaultValues = options.DefaultValues;
        }

        public ExpandOptions(UrlAction action)
        {
            Apply(action);
        }

        public RecordUid? Uid { get; set; }
        public LinkRecordUid Link { get; set; }
        public LinkRecordUid Link2 { get; set; }
        public string Name { get; set; }
        public RecordUid? CopyUid { get; set; }
        public string CopyName { get; set; }
        public string CopyFilter { get; set; }
        public string ActionAfterSave { get; set; }

        public string[] DefaultFields { get; set; }
        public string[] DefaultValues { get; set; }

        /// <summary>
        /// Name, Uid, CopyName, CopyFilter, CopyUid, ActionAfterSave and both default lists are
        /// always overwritten. Link and Link2 change only when their argument parses, so earlier
        /// link values survive an absent or invalid link argument.
        /// </summary>
        public ExpandOptions Apply(UrlAction action)
        {
            IList<UrlActionArgument> args = action.Arguments;

            Name = args.GetValueOrDefault<string>("name", null);

            var uidArgument = args.GetValueOrDefault<string>("uid", null);
            // An absent or empty uid clears Uid; any other text must be accepted by
            // RecordUid.Parse.
            if (string.IsNullOrEmpty(uidArgument))
            {
                Uid = null;
            }
            else
            {
                Uid = RecordUid.Parse(uidArgument);
            }

            LinkRecordUid link;
            // TryParse keeps a bad link from throwing; when parsing fails, the property is left as
            // it was.
            if (LinkRecordUid.TryParse(args.GetValueOrDefault<string>("link", null), out link))
            {
                Link = link;
            }

            LinkRecordUid link2;
            if (LinkRecordUid.TryParse(args.GetValueOrDefault<string>("link2", null), out link2))
            {
                Link2 = link2;
            }

            CopyName = args.GetValueOrDefault<string>("copyName", null);
            CopyFilter = args.GetValueOrDefault<string>("copyFilter", null);

            var copyUidArgument = args.GetValueOrDefault<string>("copyUid", null);
            if (string.IsNullOrEmpty(copyUidArgument))
            {
                CopyUid = null;
            }
            else
            {
                CopyUid = RecordUid.Parse(copyUidArgument);
            }

            ActionAfterSave = args.GetValueOrDefault<string>("actionAfterSave", null);

            // Each list is split independently, so DefaultFields and DefaultValues can end up with
            // different lengths.
            DefaultFields = CommaSeparated.SplitValues(
                args.GetValueOrDefault<string>("defaultFields", null));
            DefaultValues = CommaSeparated.SplitValues(
                args.GetValueOrDefault<string>("defaultValues", null));

            return this;
        }

        /// <summary>
        /// The default route is a parameter default, so passing null explicitly yields a null Url
        /// instead of falling back to expand.
        /// </summary>
        public virtual UrlAction ToAction(string href = "expand")
        {
            var action = new UrlAction
            {
                Url = href
            };

            IList<UrlActionArgument> args = action.Arguments;

            // Arguments are added only when set. Name is skipped when empty, but CopyName,
            // CopyFilter and ActionAfterSave are written even when empty, because only null is
            // checked for them.
            if (Uid.HasValue)
            {
                args.Add("uid", Uid);
            }

            if (!string.IsNullOrEmpty(Name))
            {
                args.Add("name", Name);
            }

            if (Link != null)
            {
                args.Add("link", Link);
            }

            if (Link2 != null)
            {
                args.Add("link2", Link2);
            }

            if (CopyUid.HasValue)
            {
                args.Add("copyUid", CopyUid);
            }

            if (CopyName != null)
            {
                args.Add("copyName", CopyName);
            }

            if (CopyFilter != null)
            {
                args.Add("copyFilter", CopyFilter);
            }

            if (ActionAfterSave != null)
            {
                args.Add("actionAfterSave", ActionAfterSave);
            }

            // Each array is joined back into one comma-separated string, the form Apply splits.
            if (DefaultFields != null)
            {
                args.Add("defaultFields", CommaSeparated.JoinValues(DefaultFields));
            }

            if (DefaultValues != null)
            {
                args.Add("defaultValues", CommaSeparated.JoinValues(DefaultValues));
            }

            return action;
        }
    }
}
