/*
 * Rebuilds a form mask's layout from a posted designer form inside one transaction. It deletes the
 * mask's cells, rows and tabs, updates the mask record, and then inserts the tabs, rows and cells
 * again from the form. The form names tabs, rows and cells through ';'-separated id lists
 * ("tabids", "tabrowids_<tab>", "cellids_<tab>_<row>"), and each id is joined into later field
 * names. The database gets zero-based positions as the tab, row and field numbers. Text references
 * arrive as "textGroupId;textId" pairs and become nulls when they are negative or absent.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using update.Configuration.Dao;
using update.Configuration.Data;

namespace update.Configuration.Designer.Lib
{
    public static class LegacyFormTools
    {
        /// <summary>
        /// Nothing is committed until every delete, update and insert has run, so an exception
        /// leaves the commit unreached.
        /// </summary>
        public static void Save(NameValueCollection form, int verticalId)
        {
            int maskId = form.GetInt32("id");
            string[] tabIds = new string[0];
            int numberOfColumns = 0;
            using (IDatabaseConnection db = Database.OpenConnection())
            {
                using (IDatabaseTransaction tx = db.BeginTransaction())
                {

                    // Delete all mask rows in the current mask.
                    db.ExecuteStatement("DELETE FROM portal_mask_cell WHERE maskid = ?", maskId);
                    // Rows and then tabs are removed after their cells, children before parents.
                    db.ExecuteStatement("DELETE FROM portal_mask_row WHERE maskid = ?", maskId);
                    db.ExecuteStatement("DELETE FROM portal_mask_tab WHERE maskid = ?", maskId);

                    // Count the tab pages.
                    int numberOfTabs;
                    if (!string.IsNullOrEmpty(form.GetString("tabids")))
                    {
                        tabIds = form.GetString("tabids", string.Empty).Split(';');
                        // Splitting an empty string returns one empty element, which counts as
                        // zero tabs rather than one.
                        if (tabIds.Length == 1 & string.IsNullOrEmpty(tabIds[0]))
                        {
                            numberOfTabs = 0;
                        }
                        else
                        {
                            numberOfTabs = tabIds.Length;
                        }
                    }
                    else
                    {
                        numberOfTabs = 0;
                    }

                    // "text_Mask_" holds the mask label as a "group;id" pair, and GetTextArray
                    // returns two nulls when it is empty.
                    var maskText = GetTextArray(form.GetString("text_Mask_", string.Empty));
                    string description = form.GetString("description");
                    string hook = form.GetString("Hook");
                    string textGroupName = form.GetString("DefaultTextgroup");
                    string width = form.GetString("Width");
                    string height = form.GetString("Height");
                    db.ExecuteStatement("UPDATE portal_mask SET tabcount = ?, masktype = ?, description = ?, textgroupid = ?, textid = ?, hook = ?, textgroupname = ?, width = ?, height = ? WHERE maskid = ?",
                        numberOfTabs, form.GetInt32("MaskType"), description, maskText[0], maskText[1], hook, textGroupName, width, height, maskId);

                    string tabAttr;
                    if (numberOfTabs > 0)
                    {
                        // Create mask rows.
                        for (int tabNr = 0; tabNr < numberOfTabs; tabNr++)
                        {
                            // Form keys use the tab id from "tabids", but the stored tabid is the
                            // position tabNr. For a "tabids" of "7;3", rows come from
                            // "tabrowids_7" and "tabrowids_3" and are saved under tabs 0 and 1.
                            string[] rowIds = form.GetString("tabrowids_" + tabIds[tabNr], string.Empty).Split(';');
                            int numberOfRows;
                            if (rowIds.Length == 1 & string.IsNullOrEmpty(rowIds[0]))
                            {
                                numberOfRows = 0;
                            }
                            else
                            {
                                numberOfRows = rowIds.Length;
                            }
                            // "tabattr_" and "taboptions_" are keyed by the position tabNr, unlike
                            // the other tab fields, which use the tab id.
                            tabAttr = form.GetString("tabattr_" + tabNr);
                            var tabText = GetTextArray(form.GetString("text_Tab_" + (tabIds[tabNr]), string.Empty));
                            string tabOptions = form.GetString("taboptions_" + tabNr);
                            db.ExecuteStatement("INSERT INTO portal_mask_tab (maskid, tabid, labeltextgroupid, labeltextid, row_count, attributes,options) VALUES (?,?,?,?,?,?,?)",
                                maskId, tabNr, tabText[0], tabText[1], rowIds.Length + 1, tabAttr, tabOptions);
                            // Create mask cells.
                            if (numberOfRows > 0)
                            {
                                for (int rowNr = 0; rowNr < numberOfRows; rowNr++)
                                {
                                    // Row and cell keys chain the ids: for tab 7, row 2 and cell
                                    // 4, the code reads "cellids_7_2" and then fields such as
                                    // "valuename_7_2_4".
                                    string rowKey = tabIds[tabNr] + "_" + (rowIds[rowNr]);
                                    string[] colIds = form.GetString("cellids_" + rowKey, string.Empty).Split(';');
                                    if (colIds.Length == 1 & string.IsNullOrEmpty(colIds[0]))
                                    {
                                        numberOfColumns = 0;
                                    }
                                    else
                                    {
                                        numberOfColumns = colIds.Length;
                                    }

                                    string rowAttr = form.GetString("rowattr_" + rowKey);
                                    // The process is looked up from the posted "proc_<key>" value,
                                    // for execute rights on a mask row. Process options are read
                                    // only when a process id was found; otherwise int.MinValue
                                    // goes to Sql.NullIfMin.
                                    int processId = CrmProcessDao.GetProcessRoleId(db, form.GetString("proc_" + rowKey, string.Empty), "MaskRow", (int)AccessModelRights.Execute, verticalId);
                                    int processOptions = processId < 0 ? int.MinValue : form.GetInt32("procopt_" + rowKey);
                                    db.ExecuteStatement("INSERT INTO portal_mask_row (maskid, tabid, rownr, attributes, processid, processoptions) VALUES (?,?,?,?,?,?)",
                                        maskId, tabNr, rowNr, rowAttr, Sql.CrmProcessId(processId), Sql.NullIfMin(processOptions));

                                    if (numberOfColumns > 0)
                                    {
                                        for (int colNr = 0; colNr < numberOfColumns; colNr++)
                                        {
                                            string cellKey = rowKey + "_" + colIds[colNr];
                                            string valueName = form.GetTrimmedString("valuename_" + cellKey);
                                            string portalFunction = form.GetTrimmedString("func_" + cellKey);
                                            int colSpan = form.GetInt32("colspan_" + cellKey, 1);
                                            string cellHook = form.GetTrimmedString("hook_" + cellKey);
                                            string queryStringArgument = form.GetTrimmedString("querystring_" + cellKey);
                                            var cellText = GetTextArray(form.GetString("text_Cell_" + cellKey, string.Empty));
                                            int cellFlags = form.GetInt32("flags_" + cellKey, 0);
                                            int fieldType = form.GetInt32("fieldtype_" + cellKey);
                                            // rowAttr, tabAttr and tabOptions are reused here for
                                            // the cell's "cellattr_", "itemattr_" and "addinfo1_"
                                            // values, which the INSERT writes to attributes,
                                            // itemattributes and addinfo1.
                                            rowAttr = form.GetTrimmedString("cellattr_" + cellKey);
                                            tabAttr = form.GetTrimmedString("itemattr_" + cellKey);
                                            tabOptions = form.GetTrimmedString("addinfo1_" + cellKey);
                                            string addInfo2 = form.GetTrimmedString("addinfo2_" + cellKey);
                                            // Only table image, table data and table search cells
                                            // keep a control name; other field types store null.
                                            string controlName = IsSpecialFieldType(fieldType)
                                                ? form.GetTrimmedString("controlname_" + cellKey)
                                                : null;
                                            // The column position colNr is stored as fieldid.
                                            db.ExecuteStatement("INSERT INTO portal_mask_cell (maskid, tabid, rownr, fieldid, textgroupid, textid, func, valuename, colspan, hook, fieldtype, flags, attributes, querystringarg, itemattributes, addinfo1, addinfo2, controlname) " +
                                                "VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)",
                                                maskId, tabNr, rowNr, colNr, cellText[0], cellText[1], portalFunction, valueName, colSpan, cellHook, fieldType, cellFlags, rowAttr, queryStringArgument, tabAttr, tabOptions,
                                                addInfo2, controlName);
                                        }
                                    }
                                }
                            }
                            // numberOfColumns is declared outside the loops, so the value written
                            // here is the one from the last row processed.
                            db.ExecuteStatement("UPDATE portal_mask_tab SET col_count = ? WHERE maskid = ? AND tabid = ?", numberOfColumns, maskId, tabNr);
                        }
                    }
                    tx.Commit();
                }
            }
        }

        public static bool IsSpecialFieldType(int fieldType)
        {
            return
                fieldType == (int)MaskTab.FieldType.TableImage ||
                fieldType == (int)MaskTab.FieldType.TableData ||
                fieldType == (int)MaskTab.FieldType.TableSearch;
        }

        /// <summary>
        /// Splits a "group;id" text reference and sets any negative part to null. "12;34" gives
        /// {"12","34"}, "-1;34" gives {null,"34"}, and an empty string gives two nulls. A non-empty
        /// value needs two numeric parts, or Convert.ToInt32 or the index throws.
        /// </summary>
        private static string[] GetTextArray(string text)
        {
            string[] textIds;
            if (!string.IsNullOrEmpty(text))
            {
                textIds = text.Split(';');
                if (Convert.ToInt32(textIds[0], CultureInfo.CurrentCulture) < 0)
                {
                    textIds[0] = null;
                }
                if (Convert.ToInt32(textIds[1], CultureInfo.CurrentCulture) < 0)
                {
                    textIds[1] = null;
                }
            }
            else
            {
                textIds = new string[2];
            }
            return textIds;
        }
    }
}
