using System;
using System.Collections.Specialized;
using System.Globalization;
using update.Configuration.Dao;
using update.Configuration.Data;

namespace update.Configuration.Designer.Lib
{
    public static class LegacyFormTools
    {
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
                    db.ExecuteStatement("DELETE FROM portal_mask_row WHERE maskid = ?", maskId);
                    db.ExecuteStatement("DELETE FROM portal_mask_tab WHERE maskid = ?", maskId);

                    // Count the tab pages.
                    int numberOfTabs;
                    if (!string.IsNullOrEmpty(form.GetString("tabids")))
                    {
                        tabIds = form.GetString("tabids", string.Empty).Split(';');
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

                    var tmpStr = GetTextArray(form.GetString("text_Mask_", string.Empty));
                    string description = form.GetString("description");
                    string hook = form.GetString("Hook");
                    string textGroupName = form.GetString("DefaultTextgroup");
                    string width = form.GetString("Width");
                    string height = form.GetString("Height");
                    db.ExecuteStatement("UPDATE portal_mask SET tabcount = ?, masktype = ?, description = ?, textgroupid = ?, textid = ?, hook = ?, textgroupname = ?, width = ?, height = ? WHERE maskid = ?",
                        numberOfTabs, form.GetInt32("MaskType"), description, tmpStr[0], tmpStr[1], hook, textGroupName, width, height, maskId);

                    string tabAttr;
                    if (numberOfTabs > 0)
                    {
                        // Create mask rows.
                        for (int tabNr = 0; tabNr < numberOfTabs; tabNr++)
                        {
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
                            tabAttr = form.GetString("tabattr_" + tabNr);
                            var tmpStr2 = GetTextArray(form.GetString("text_Tab_" + (tabIds[tabNr]), string.Empty));
                            string tabOptions = form.GetString("taboptions_" + tabNr);
                            db.ExecuteStatement("INSERT INTO portal_mask_tab (maskid, tabid, labeltextgroupid, labeltextid, row_count, attributes,options) VALUES (?,?,?,?,?,?,?)",
                                maskId, tabNr, tmpStr2[0], tmpStr2[1], rowIds.Length + 1, tabAttr, tabOptions);
                            // Create mask cells.
                            if (numberOfRows > 0)
                            {
                                for (int rowNr = 0; rowNr < numberOfRows; rowNr++)
                                {
                                    string s1 = tabIds[tabNr] + "_" + (rowIds[rowNr]);
                                    string[] colIds = form.GetString("cellids_" + s1, string.Empty).Split(';');
                                    if (colIds.Length == 1 & string.IsNullOrEmpty(colIds[0]))
                                    {
                                        numberOfColumns = 0;
                                    }
                                    else
                                    {
                                        numberOfColumns = colIds.Length;
                                    }

                                    string rowAttr = form.GetString("rowattr_" + s1);
                                    int processId = CrmProcessDao.GetProcessRoleId(db, form.GetString("proc_" + s1, string.Empty), "MaskRow", (int)AccessModelRights.Execute, verticalId);
                                    int processOptions = processId < 0 ? int.MinValue : form.GetInt32("procopt_" + s1);
                                    db.ExecuteStatement("INSERT INTO portal_mask_row (maskid, tabid, rownr, attributes, processid, processoptions) VALUES (?,?,?,?,?,?)",
                                        maskId, tabNr, rowNr, rowAttr, Sql.CrmProcessId(processId), Sql.NullIfMin(processOptions));

                                    if (numberOfColumns > 0)
                                    {
                                        for (int colNr = 0; colNr < numberOfColumns; colNr++)
                                        {
                                            string s3 = s1 + "_" + colIds[colNr];
                                            string valueName = form.GetTrimmedString("valuename_" + s3);
                                            string portalFunction = form.GetTrimmedString("func_" + s3);
                                            int colSpan = form.GetInt32("colspan_" + s3, 1);
                                            string cellHook = form.GetTrimmedString("hook_" + s3);
                                            string queryStringArgument = form.GetTrimmedString("querystring_" + s3);
                                            var tmpStr3 = GetTextArray(form.GetString("text_Cell_" + s3, string.Empty));
                                            int cellFlags = form.GetInt32("flags_" + s3, 0);
                                            int fieldType = form.GetInt32("fieldtype_" + s3);
                                            rowAttr = form.GetTrimmedString("cellattr_" + s3);
                                            tabAttr = form.GetTrimmedString("itemattr_" + s3);
                                            tabOptions = form.GetTrimmedString("addinfo1_" + s3);
                                            string addInfo2 = form.GetTrimmedString("addinfo2_" + s3);
                                            string controlName = IsSpecialFieldType(fieldType)
                                                ? form.GetTrimmedString("controlname_" + s3)
                                                : null;
                                            db.ExecuteStatement("INSERT INTO portal_mask_cell (maskid, tabid, rownr, fieldid, textgroupid, textid, func, valuename, colspan, hook, fieldtype, flags, attributes, querystringarg, itemattributes, addinfo1, addinfo2, controlname) " +
                                                "VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)",
                                                maskId, tabNr, rowNr, colNr, tmpStr3[0], tmpStr3[1], portalFunction, valueName, colSpan, cellHook, fieldType, cellFlags, rowAttr, queryStringArgument, tabAttr, tabOptions,
                                                addInfo2, controlName);
                                        }
                                    }
                                }
                            }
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

        private static string[] GetTextArray(string text)
        {
            string[] tmpTxt;
            if (!string.IsNullOrEmpty(text))
            {
                tmpTxt = text.Split(';');
                if (Convert.ToInt32(tmpTxt[0], CultureInfo.CurrentCulture) < 0)
                {
                    tmpTxt[0] = null;
                }
                if (Convert.ToInt32(tmpTxt[1], CultureInfo.CurrentCulture) < 0)
                {
                    tmpTxt[1] = null;
                }
            }
            else
            {
                tmpTxt = new string[2];
            }
            return tmpTxt;
        }
    }
}
