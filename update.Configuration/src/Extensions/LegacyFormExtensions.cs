/*
 * Collects the Func names of every cell with FieldType 5 or 12 across all tabs, rows and cells,
 * without duplicates and in first-seen order.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    public static class LegacyFormExtensions
    {
        internal static IList<string> GetChildFormNames(this LegacyForm form)
        {
            if (form.Tabs == null)
                return null;

            // The list is created only on the first match, so a form without matching cells
            // returns null, not an empty list.
            IList<string> result = null;

            foreach (LegacyFormTab tab in form.Tabs)
            {
                if (tab.Rows != null)
                    foreach (LegacyFormRow row in tab.Rows)
                    {
                        if (row.Cells != null)
                            foreach (LegacyFormCell cell in row.Cells)
                            {
                                if ((cell.FieldType == 5 || cell.FieldType == 12) && !string.IsNullOrEmpty(cell.Func))
                                {
                                    // Contains performs a linear search, which keeps each name
                                    // once.
                                    if (result == null) 
                                        result = new List<string> { cell.Func };
                                    else if (!result.Contains(cell.Func)) 
                                        result.Add(cell.Func);
                                }
                            }
                    }
            }

            return result;
        }
    }
}
