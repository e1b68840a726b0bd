/*
 * Converts a configuration Form into the legacy tab, row and cell structure used in mobile
 * communication. GetLegacyForm indexes the form's widget items by ItemId and starts from the item
 * with id "root". A root TablePanel yields a single tab whose grid is filled by
 * TablePanel2FormControl, while a root TabPanel yields one tab per entry, each built by
 * GenerateRowsFromWidget. Single widgets become cells through FormControlFromWidget, which looks
 * up the widget type in a static table of converter functions. The widget dictionary and
 * configuration session are handed down through every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using update.Configuration.Contracts;
using update.Lib.Collections;
using update.Lib.Extensions;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using FormContract = update.Configuration.Contracts.LegacyForm;

namespace update.Mobile.Services.Synchronization.Form
{
    internal static class FormControlConverter
    {
        /// <summary>
        /// Table keys are this prefix plus a widget name, and a widget Type must equal a whole key,
        /// e.g. "crmPad Query" selects FormControlQuery.GetQueryControl.
        /// </summary>
        private const string WidgetPrefix = "crmPad ";

        // converts the Form class to the simpler form classes we use in the mobile communication
        internal static FormContract GetLegacyForm(Configuration.Contracts.Form form, IConfigurationSession configurationSession)
        {
            // The form name is always copied; with no root widget, or a root whose type is neither
            // TablePanel nor TabPanel, the form comes back with only its name set.
            var mobileForm = new FormContract() { Name = form.Name };
            var widgetDictionary = CreateWidgetDictionary(form);
            if (widgetDictionary != null)
            {
                if (widgetDictionary.ContainsKey("root"))
                {
                    var formItem = widgetDictionary["root"];
                    switch (formItem.Type)
                    {
                        case "TablePanel":  // there is a TablePanel in the form root level -> we have only one tab that holds the cells
                            var formTab = new LegacyFormTab();
                            mobileForm.Tabs = new[] { formTab };
                            TablePanel2FormControl(formTab, formItem, widgetDictionary, configurationSession);
                            break;

                        case "TabPanel":
                            TabPanel2FormControl(mobileForm, formItem, widgetDictionary, configurationSession);
                            break;
                    }
                }
            }
            return mobileForm;
        }

        /// <summary>
        /// Returns null for a null form or item list, which GetLegacyForm treats as a form without
        /// content; ToDictionary throws if two widget items share an ItemId.
        /// </summary>
        private static Dictionary<string, FormItem> CreateWidgetDictionary(Configuration.Contracts.Form form)
        {
            if ((form == null) || (form.Items == null))
                return null;

            return form.Items.Where(item => item.ItemType == FormItemType.Widget).ToDictionary(item => item.ItemId);
        }

        /// <summary>
        /// Maps full widget type names to converter functions; a type not listed here produces no
        /// control, so its cell stays empty or null.
        /// </summary>
        private static readonly Dictionary<string, WidgetConvert> _widgetConvertDictionary = new Dictionary<string, WidgetConvert>
        {
            {WidgetPrefix + "RecordList", FormControlRecordList.GetRecordControl},
            {WidgetPrefix + "Query", FormControlQuery.GetQueryControl},
            {WidgetPrefix + "MapView", FormControlMap.GetMapControl},
            {WidgetPrefix + "Label", FormControl.GetLabelControl},
            {WidgetPrefix + "DatePicker", FormControlDatePicker.GetDatePicker},
            {WidgetPrefix + "Analysis", FormControl.GetAnalysisControl},
            {WidgetPrefix + "WebContent", FormControlHtml.GetWebContentControl},
            {WidgetPrefix + "TriggerExecution", FormControl.GetTriggerExecutionControl},
            {WidgetPrefix + "ActionForm", FormControl.GetActionControl},
            {WidgetPrefix + "Details", FormControlDetails.GetDetailControl},
            {WidgetPrefix + "CoreReport", FormControlCoreReport.GetCoreReportControl},
            {WidgetPrefix + "InsightBoard", FormControlInsightBoard.GetInsightBoard}
        };

        /// <summary>
        /// Signature shared by all converters in the table: a widget item and the configuration
        /// session in, a FormControl out.
        /// </summary>
        private delegate FormControl WidgetConvert(FormItem formItem, IConfigurationSession configurationSession);

        /// <summary>
        /// Sizes the grid from the lengths of the "rows" and "columns" option lists and then places
        /// each item that names a widget at its row and column. Example: two rows and three columns
        /// give six empty cells, and an item with widget "w1", row 1 and column 2 replaces the last
        /// cell of the second row with the converted control's cell. Without an "items" option,
        /// tab.Rows is set to null.
        /// </summary>
        private static void TablePanel2FormControl(LegacyFormTab tab, FormItem formItem, Dictionary<string, FormItem> widgetDictionary, IConfigurationSession configurationSession)
        {
            LegacyFormRow[] rows = null;
            var options = FormControl.ParseOptions(formItem, configurationSession);
            if (options.ContainsKey("items"))
            {
                var rowCount = 0;
                var columnCount = 0;
                var rowDictionary = options["rows"] as IList<object>;
                if (rowDictionary != null)
                    rowCount = rowDictionary.Count;
                var columnDictionary = options["columns"] as IList<object>;
                if (columnDictionary != null)
                    columnCount = columnDictionary.Count;

                // Every slot is prefilled with an empty LegacyFormCell, so positions with no
                // widget, or with a widget that has no converter, are still present in the grid.
                rows = new LegacyFormRow[rowCount];
                for (var i = 0; i < rows.Length; i++)
                {
                    rows[i] = new LegacyFormRow()
                    {
                        Cells = new LegacyFormCell[columnCount]
                    };

                    for (var j = 0; j < columnCount; j++)
                        rows[i].Cells[j] = new LegacyFormCell();
                }
                // put all cells to there position within the matrix
                var itemsDictionary = options["items"] as IList<object>;
                if (itemsDictionary != null)
                {
                    foreach (var item in itemsDictionary)
                    {
                        var itemDictionary = item as Dictionary<string, object>;
                        if (itemDictionary != null && itemDictionary.ContainsKey("widget"))
                        {
                            // Row and column are used as zero-based indexes into the grid;
                            // Convert.ToInt32 accepts the various numeric types a parsed JSON
                            // value may have.
                            var row = Convert.ToInt32(itemDictionary["row"]);
                            var column = Convert.ToInt32(itemDictionary["column"]);
                            var itemOptions = string.Empty;
                            // The item's "attr" value is serialized back to JSON and assigned to
                            // the converted cell after conversion; when "attr" is missing or null,
                            // the cell's Attributes become an empty string, replacing anything the
                            // converter set.
                            if (itemDictionary.ContainsKey("attr") && (itemDictionary["attr"] != null))
                            {
                                itemOptions = ObjectToJson(itemDictionary["attr"]);
                            }
                            var widgetName = itemDictionary.GetAsString("widget", string.Empty);

                            var formControl = FormControlFromWidget(widgetDictionary[widgetName], configurationSession);
                            if (formControl != null)
                            {
                                formControl.Cell.Attributes = itemOptions;
                                rows[row].Cells[column] = formControl.Cell;
                            }
                        }
                    }
                }
            }
            tab.Rows = rows;
        }

        /// <summary>
        /// Serializes an arbitrary value to a JSON string and keeps property names as they are
        /// instead of camel-casing them.
        /// </summary>
        private static string ObjectToJson(object value)
        {
            var serializer = new JsonSerializer();
            using (var sw = new StringWriter())
            {
                var jw = new JsonWriter(sw) { CamelCasePropertiesNames = false };
                serializer.Serialize(jw, value);

                return sw.ToString();
            }
        }

        /// <summary>
        /// Creates one tab per dictionary entry of the "items" list, in list order, each with an
        /// optional label from "text". Entries that are not dictionaries are skipped. Entries with
        /// a missing or unknown widget name still add a tab, but one without rows. If "items" is
        /// absent or not a list, Tabs is left unset.
        /// </summary>
        private static void TabPanel2FormControl(FormContract legacyForm, FormItem formItem, Dictionary<string, FormItem> widgetDictionary, IConfigurationSession configurationSession)
        {
            var options = FormControl.ParseOptions(formItem, configurationSession);
            if (options.ContainsKey("items"))
            {
                var itemDictionary = options["items"] as IList<object>;
                if (itemDictionary != null)
                {
                    var tabList = new List<LegacyFormTab>();
                    foreach (var item in itemDictionary)
                    {
                        var tab = item as IDictionary<string, object>;
                        if (tab != null)
                        {
                            var formTab = new LegacyFormTab();
                            if (tab.ContainsKey("text"))
                            {
                                formTab.Label = new TextEntry { Text = tab.GetAsString("text", string.Empty) };
                            }
                            // The widget name is checked against the dictionary before the lookup,
                            // so a tab that names an unknown widget is added with no rows.
                            if (tab.ContainsKey("widget") && widgetDictionary.ContainsKey(tab.GetAsString("widget", string.Empty)))
                                GenerateRowsFromWidget(formTab, widgetDictionary[tab.GetAsString("widget", string.Empty)], widgetDictionary, configurationSession);
                            tabList.Add(formTab);
                        }
                    }
                    legacyForm.Tabs = tabList.ToArray();
                }
            }
        }

        /// <summary>
        /// A nested TablePanel fills the tab as a grid; any other widget becomes a single row with
        /// one cell, and that cell is null when the widget has no converter, because this array is
        /// not prefilled.
        /// </summary>
        private static void GenerateRowsFromWidget(LegacyFormTab formTab, FormItem formItem, Dictionary<string, FormItem> widgetDictionary, IConfigurationSession configurationSession)
        {
            if (formTab == null)
                throw new ArgumentNullException("formTab");

            var widgetName = formItem.Type;
            if (widgetName == "TablePanel")
            {
                TablePanel2FormControl(formTab, formItem, widgetDictionary, configurationSession);
                return;
            }
            var formRow = new LegacyFormRow { Cells = new LegacyFormCell[1] };
            var formControl = FormControlFromWidget(formItem, configurationSession);
            if (formControl != null)
                formRow.Cells[0] = formControl.Cell;
            formTab.Rows = new[] { formRow };
        }

        /// <summary>
        /// Returns null for non-widget items and for types not in the converter table, so callers
        /// check the result before touching its Cell.
        /// </summary>
        private static FormControl FormControlFromWidget(FormItem formItem, IConfigurationSession configurationSession)
        {
            if (formItem.ItemType != FormItemType.Widget)
                return null;
            FormControl control = null;
            if (_widgetConvertDictionary.ContainsKey(formItem.Type))
            {
                control = _widgetConvertDictionary[formItem.Type](formItem, configurationSession);
            }
            return control;
        }
    }
}
