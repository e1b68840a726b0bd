/*
 * Builds a legacy form cell from a cell type and an options dictionary. The enum value is stored
 * as the integer FieldType, and when options are given, the label, value name and attributes are
 * read from its "Text", "ValueName" and "Attributes" keys.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Lib.Extensions;
using update.Lib.Collections;

namespace update.Mobile.Services.Synchronization.Form
{
    internal class FormCell : LegacyFormCell
    {
        /// <summary>
        /// With null options only FieldType is set, and Label, ValueName and Attributes keep
        /// whatever the base constructor leaves in them.
        /// </summary>
        internal FormCell(FormCell.FormCellType cellType, IDictionary<string, object> options)
            : base()
        {
            FieldType = (int)cellType;
            if (options != null)
            {
                Label = GetLabel(options);
                ValueName = GetValue(options);
                Attributes = GetAttributes(options);
            }
        }

        protected static string GetValue(IDictionary<string, object> options)
        {
            return options.GetAsString("ValueName", string.Empty);
        }

        /// <summary>
        /// Returns null rather than an empty entry when the "Text" key is absent, so a missing
        /// label can be told apart from an empty one.
        /// </summary>
        protected static TextEntry GetLabel(IDictionary<string, object> options)
        {
            if (options.ContainsKey("Text"))
                return new TextEntry { Text = options.GetAsString("Text", string.Empty) };
            else
                return null;
        }

        protected static string GetAttributes(IDictionary<string, object> options)
        {
            return options.GetAsString("Attributes", string.Empty);
        }

        internal enum FormCellType
        {
            RecordList = 1001,
            Query = 1002,
            Map = 1003,
            Html = 1004,
            CoreReport = 1006,
            ClientReport = 1007,
            InsightBoard = 1008,
            DatePicker = 1009,
            Details = 1010,
            ActionForm = 1011,
            TriggerExecution = 1012,
            Analysis = 1020,

            Default = 0
        }
    }
}
