using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Lib.Collections;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Web.Css;

namespace update.Configuration.UnitServices.LegacyFormConversion
{
    /// <summary>
    /// Provides <see cref="NewForm"/> conversion from LegacyForm (configuration database, menu functions etc.)
    /// </summary>
    /// <remarks>
    /// Expects unit tests.
    /// </remarks>
    [GeneratedCode("u8","8")]
    internal class LegacyFormConverter
    {
        /// <summary>
        /// Defines a name for the component declaration that represents legacy <see cref="data.TSP1FRM"/> container in <see cref="NewForm"/>.
        /// </summary>
        /// <remarks>
        /// With this name for single component the implementation can find it easily to add mapping settings or to bind fields.
        /// </remarks>
        private const string DefaultComponentName = "$context";
        /// <summary>
        /// Defines a name for a single data source component in the <see cref="NewForm"/>.
        /// </summary>
        private const string DefaultDataSourceName = "$ds";
        /// <summary>
        /// Gets a <see cref="Regex"/> to detect invalid numbers in a function part.
        /// </summary>
        /// <remarks>
        /// Would be nice if this could be used in <see cref="bindSelectItems"/>.
        /// </remarks>
        private static readonly Regex _rexNumber = new Regex(@"^-?[0-9]+(\.[0-9]*)?%?$", RegexOptions.Compiled);

        private static readonly Regex _rexOption = new Regex(@"^([^(]+)\(([^)]*)\)$", RegexOptions.Compiled);

        /// <summary>
        /// Gets a runtime environment for converstion.
        /// </summary>
        private readonly IConfigurationSession _configurationSession;

        private readonly IDictionary<string, RadioGroup> _radioGroups = new Dictionary<string, RadioGroup>();

        /// <summary>
        /// Gets whether the new form requires an XML mapping entry.
        /// </summary>
        private bool _needXmlMapping;

        /// <summary>
        /// Prevents from creating an instance without <see cref="LegacyForm"/> and <see cref="NewForm"/> set.
        /// </summary>
        /// <param name="configurationSession">The configuration session that is in effect.</param>
        private LegacyFormConverter(IConfigurationSession configurationSession)
        {
            _configurationSession = configurationSession;
            this.ValueNamePrefix = String.Empty;
            this.XmlPathPrefix = String.Empty;
            this.RecurseSubForms = false;
        }

        /// <summary>
        /// Prepares conversion of a <see cref="data.TSP1FRM"/>.
        /// </summary>
        /// <param name="configurationSession">The configuration session that is in effect.</param>
        /// <param name="legacyForm">The <see cref="data.TSP1FRM"/> to convert.</param>
        /// <seealso cref="Convert"/>
        public LegacyFormConverter(IConfigurationSession configurationSession, LegacyForm legacyForm)
            : this(configurationSession)
        {
            this.LegacyForm = legacyForm;
            this.NewForm = new NewForm(legacyForm.Name);
        }

        /// <summary>
        /// Gets or sets a value whether sub-forms shall be converted as well.
        /// </summary>
        /// <remarks>
        /// Obviously sub-form values should be before or after the same XML element in the resulting JSON.
        /// </remarks>
        public Boolean RecurseSubForms { get; set; }

        /// <summary>
        /// Gets the converted <see cref="data.TSP1FRM"/>.
        /// </summary>
        public LegacyForm LegacyForm { get; private set; }

        /// <summary>
        /// Gets the <see cref="Form"/> into which to convert the <see cref="data.TSP1FRM"/>.
        /// </summary>
        public NewForm NewForm { get; private set; }

        /// <summary>
        /// Gets the string to prepend to a generated value name.
        /// </summary>
        /// <remarks>
        /// Set to a non-empty value for recursively converted sub forms with no value handling.
        /// </remarks>
        internal String ValueNamePrefix { get; private set; }

        /// <summary>
        /// Gets the string to prepend to a generated XML path.
        /// </summary>
        /// <remarks>
        /// Set to a non-empty value for recursively converted sub forms with no value handling.
        /// </remarks>
        internal String XmlPathPrefix { get; private set; }

        /// <summary>
        /// Gets the converted <see cref="NewForm"/> instance.
        /// </summary>
        public Form Convert()
        {
            int index;
            if (Int32.TryParse(LegacyForm.Width, out index))
                NewForm.Css["width"] = index + "px";
            if (Int32.TryParse(LegacyForm.Height, out index))
                NewForm.Css["height"] = index + "px";
            NewForm.DomElementAttributes["class"] = "u8-legacy-form";

            var legacyContext = new NewFormItem(DefaultComponentName, FormItemType.Component, "Model");
            NewForm.Items.Add(legacyContext);

            CreateTabs("root", LegacyForm.Tabs);

            CreateXmlMapping();

            var hook = LegacyForm.Hook;
            if (!String.IsNullOrEmpty(hook))
            {
                if (hook.StartsWith("u8:"))
                {
                    NewForm.Events.Add(CreateEvent("onCreate", hook.Substring("u8:".Length)));
                }
                else
                {
                    NewForm.Events.Add(new FormEvent(
                        "onPreCreate", FormEventHandlerType.JavaScript,
                        String.Format("u8.Crm.Legacy.Form.onPreCreate(sender, args, '{0}')", hook.ToJavaScript()))
                    );
                    NewForm.Events.Add(CreateEventForHook("onCreate", hook, LegacyFormMessages.Initialized));
                    NewForm.Events.Add(CreateEventForHook("onDispose", hook, LegacyFormMessages.Disposed));
                }
            }

            return NewForm.ToForm();
        }

        /// <summary>
        /// Converts a single <see cref="data.TSP1FRM"/> tab or the root form into a widget of a <see cref="Form"/> being converted.
        /// </summary>
        /// <remarks>
        /// This method is used for converting sub-forms that embed a tab group or a single tab into a single widget.
        /// </remarks>
        /// <param name="widgetId">The ID to use for the widget that represents the given tab.</param>
        /// <param name="tabIndex">The zero-based index of the tab to convert. May be <see langword="null"/> to convert all tabs.</param>
        /// <returns>The created widget.</returns>
        public NewFormItem ConvertSubForm(String widgetId, Int32? tabIndex)
        {
            NewFormItem result;

            if (tabIndex != null)
                result = CreateTab(widgetId, LegacyForm.Tabs[tabIndex.Value]);
            else
                result = CreateTabs(widgetId, LegacyForm.Tabs);

            CreateXmlMapping();

            return result;
        }

        /// <summary>
        /// If a xml mapping is needed, create it and fill it and modify the legacy context.
        /// </summary>
        private void CreateXmlMapping()
        {
            if (!_needXmlMapping) return;

            var xmlMapping = (IDictionary<String, Object>)AssertXmlDataSource().Options["mapping"];

            foreach (var rg in _radioGroups.Values)
            {
                var radios = rg.Mappings;
                if (radios.Count == 0) continue;

                // What xpath for the mapping, if multiple?
                var firstXPath = radios[0].XPath;
                var allEqual = radios.All(mapping => mapping.XPath == firstXPath);

                // This group provides a single value.
                if (allEqual)
                {
                    xmlMapping[rg.ValueName] = XmlPathPrefix + firstXPath;

                    foreach (var radio in radios)
                    {
                        // This radio is activated by it's own radio value.
                        radio.RadioWidget.Options["value"] = radio.ActiveValue;
                    }
                }
                else
                {
                    // This group has a value for each radio in the same order.
                    xmlMapping[rg.ValueName] = new List<Object>();
                    IList<Object> list = (IList<Object>)xmlMapping[rg.ValueName];
                    foreach (var radio in radios)
                    {
                        Dictionary<string, Object> mapping = new Dictionary<string, Object>
                        {
                            {"value",radio.Value},
                            {"xpath",XmlPathPrefix + radio.XPath},
                            {"activeValue",radio.ActiveValue},
                            {"inactiveValue", radio.InactiveValue}
                        };
                        list.Add(mapping);
                        // This radio is activated by it's own argument value.
                        radio.RadioWidget.Options["value"] = radio.Value;
                    }
                }
            }
        }

        #region Collection of helper methods that depend on instance state.

        /// <summary>
        /// Checks whether the given <paramref name="id"/> has already been used and retruns a unique one otherwise.
        /// </summary>
        /// <param name="id">The ID to check.</param>
        private string MakeUniqueId(string id)
        {
            if (NewForm.GetItem(id) == null) return id;
            int count = 0;
            while (NewForm.GetItem(String.Format("{0}{1}", id, count)) != null) ++count;
            return String.Format("{0}{1}", id, count);
        }

        private static FormEvent CreateEventForHook(String eventName, String hook, LegacyFormMessages message)
        {
            return new FormEvent(eventName, FormEventHandlerType.JavaScript,
                String.Format("u8.Crm.Legacy.Form.callFormHook(sender, args, '{0}', {1})", hook.ToJavaScript(),(int) message)
            );
        }

        private static FormEvent CreateEvent(String eventName, String function)
        {
            return new FormEvent(eventName, FormEventHandlerType.JavaScript,
                String.Format(CultureInfo.InvariantCulture, "{0}(sender, args)", function)
            );
        }

        #endregion

        #region Collection of helpers that convert 'controls' (widgets).

        /// <summary>
        /// Creates a control for each <see cref="data.TSP1BF4"/> in the <see cref="data.TSP1FRM"/>'s <see cref="data.TSP1BF3"/>s.
        /// </summary>
        /// <remarks>
        /// The FormItem's hierarchy fits the hierarchy of the <paramref name="formTabs"/>.
        /// </remarks>
        private NewFormItem CreateTabs(string widgetId, LegacyFormTab[] formTabs)
        {
            if (formTabs.Length > 1)
            {
                var tabPanelItem = new NewFormItem(widgetId, FormItemType.Visual, "TabPanel")
                {
                };
                NewForm.Items.Add(tabPanelItem);
                var tabs = new List<Object>();
                tabPanelItem.Options["items"] = tabs;
                tabPanelItem.Options["createOnDemand"] = false;

                int tabIndex = 0;
                String tabWidth = null;
                foreach (var formTab in formTabs)
                {
                    var id = (widgetId == "root" ? String.Empty : widgetId) + "_t" + formTab.TabId;
                    var tabItem = new Dictionary<string, Object> {{"widget", id}};
                    AddTextProperty(tabItem, "text", formTab.Label);
                    if (!String.IsNullOrEmpty(formTab.Options))
                    {
                        var options = ParseOptions(formTab.Options);
                        if (options.ContainsKey("tabwidth"))
                        {
                            var tabCssWidth = options["tabwidth"];
                            tabItem["width"] = tabCssWidth;
                            tabWidth = tabIndex == 0 ? tabCssWidth : null;
                        }
                    }
                    tabs.Add(tabItem);
                    CreateTab(id, formTab);
                    tabIndex++;
                }
                if (tabWidth != null)
                {
                    tabPanelItem.DomElementAttributes["itemWidth"] = tabWidth;
                }
                return tabPanelItem;
            }
            return CreateTab(widgetId, formTabs[0]);
        }

        /// <summary>
        /// Creates widgets for the <paramref name="formTab"/>.
        /// </summary>
        private NewFormItem CreateTab(string widgetId, LegacyFormTab formTab)
        {
            return CreateTable(widgetId, formTab, formTab.Rows, formTab.Attributes);
        }

        /// <summary>
        /// Creates widgets for a given <see cref="data.TSP1BF3"/>.
        /// </summary>
        private NewFormItem CreateTable(string widgetId, LegacyFormTab formTab, LegacyFormRow[] formRows, string attributes)
        {
            int rowIndex = 0;
            return CreateTable(widgetId, formTab, formRows, attributes, ref rowIndex, formRows.Length);
        }

        /// <summary>
        /// Creates widgets for a given <see cref="data.TSP1BF3"/>.
        /// </summary>
        /// <remarks>
        /// In particular the TablePanel serves as the logical 'replacement' for a <see cref="data.TSP1BF3"/>.
        /// </remarks>
        private NewFormItem CreateTable(string widgetId, LegacyFormTab formTab, LegacyFormRow[] formRows, string attributes, ref int rowIndex, int rowCount)
        {
            NewFormItem table = new NewFormItem(widgetId, FormItemType.Visual, "TablePanel");
            NewForm.Items.Add(table);
            var rows = new List<Object>();
            table.Options["rows"] = rows;
            var columns = new List<Object>();
            table.Options["columns"] = columns;
            var items = new List<Object>();
            table.Options["items"] = items;

            if (!String.IsNullOrEmpty(attributes))
            {
                IDictionary<String, String> attributeValues = null;
                try
                {
                    attributeValues = ParseAttributes(attributes);
                }
                catch (Exception ex)
                {
                    Log.Current.Warning(LogFacilities.Migration,
                        String.Format(CultureInfo.InvariantCulture, "Ignoring invalid attributes '{0}'.", attributes), ex);
                }
                if (attributeValues != null)
                {
                    String style;
                    if (attributeValues.TryGetValue("style", out style))
                    {
                        attributeValues.Remove("style");
                        table.StyleAttributes.MixIn(ParseStyleAttribute(style));
                    }
                    if (attributeValues.Count > 0)
                    {
                        table.DomElementAttributes = attributeValues;
                    }
                }
            }

            //Mapping of LegacyFormColumn index -> active row (for analog table formatting)
            Dictionary<int, int> activeCells = new Dictionary<int, int>();

            for (int rixRow = 0; rixRow < rowCount && rowIndex < formRows.Length; ++rixRow)
            {
                var formRow = formRows[rowIndex++];
                var row = new Dictionary<String, Object>();
                rows.Add(row);

                if (formRow.IsHidden)
                {
                    row["css"] = new Dictionary<String, String> { { "display", "none " } };
                }
                if (formRow.State == ProcessState.LockedByClientEventOnServer)
                {
                    row["widgetAttr"] = new Dictionary<String, Object> { { "disabled", true } };
                }
                else if (formRow.State == ProcessState.DisableByClientEventOnServer)
                {
                    row["widgetAttr"] = new Dictionary<string, object> { { "css", new Dictionary<string, string> { { "display", "none " } } } };
                }

                if (formRow.Cells != null)
                {
                    int rixCell = 0;
                    foreach (var formCell in formRow.Cells)
                    {
                        var cell = new Dictionary<String, Object>();
                        items.Add(cell);

                        int colSpan = formCell.ColSpan > 1 ? formCell.ColSpan : 1; //Default: 1 column
                        int rowSpan = 1;  //Default: 1 row

                        //Attributes are a single attribute in the 'classic' or 'asp.net' format
                        //Example: style="COLOR:#990000;WIDTH:300px" rowspan="4"
                        if (!String.IsNullOrEmpty(formCell.Attributes))
                        {
                            IDictionary<String, String> attributeValues = null;
                            try
                            {
                                attributeValues = ParseAttributes(formCell.Attributes);
                            }
                            catch (Exception ex)
                            {
                                Log.Current.Warning(LogFacilities.Migration,
                                    String.Format(CultureInfo.InvariantCulture,"Ignoring invalid attributes '{0}'.", formCell.Attributes), ex);
                            }
                            if (attributeValues != null)
                            {
                                String value;
                                if (attributeValues.TryGetValue("colspan", out value))
                                {
                                    attributeValues.Remove("colspan");
                                    int colValue;
                                    if (Int32.TryParse(value, out colValue))
                                        colSpan = colValue;
                                }
                                if (attributeValues.TryGetValue("rowspan", out value))
                                {
                                    attributeValues.Remove("rowspan");
                                    int rowValue;
                                    if (Int32.TryParse(value, out rowValue))
                                        cell["rowSpan"] = rowSpan = rowValue;
                                }
                                if (attributeValues.TryGetValue("style", out value))
                                {
                                    attributeValues.Remove("style");
                                    cell["css"] = ParseStyleAttribute(value);
                                }
                                if (attributeValues.Count > 0)
                                {
                                    cell["attr"] = attributeValues;
                                }
                            }
                        }

                        if (colSpan > 1)
                            cell["columnSpan"] = colSpan;

                        //Find a row index (index to add row to) that looks like legacy formatting (do not compress rows after widgetAttr "display:none")
                        int needCols = colSpan;
                        int atColIdx = -1;
                          // while needed columns available
                        while (needCols > 0)
                        {
                            int activeRow;
                            //If in the current col a rowspan is defined beyond the current row use the activeRow index 
                            // > else: the col is free and can be used.
                            activeCells.TryGetValue(rixCell, out activeRow);
                            if (activeRow >= rowIndex)
                                ++rixCell;
                            else
                            {
                                if (atColIdx < 0)
                                    atColIdx = rixCell;
                                --needCols;
                                activeCells[rixCell++] = rowIndex + rowSpan - 1;
                            }
                        }

                        var uniqueId = String.Format("{0}r{1}c{2}", widgetId == "root" ? "_t" + formTab.TabId : widgetId + "_",
                            formRow.RowId, formCell.CellId);
                        string childId = GetWidgetId(formCell, uniqueId);
                        cell["widget"] = childId;
                        cell["row"] = rixRow;
                        cell["column"] = atColIdx;

                        CreateCell(childId, formTab, formCell, formRows, ref rowIndex);
                    }
                }
            }

            int maxColIdx = activeCells.Count - 1;
            int maxRowIdx = items.Cast<Dictionary<String, Object>>()
                .Select(c => (int)c["row"] + (c.ContainsKey("rowSpan") ? (int)c["rowSpan"] : 1) - 1)
                .DefaultIfEmpty(-1).Max();

            // TablePanel layouting gets simpler in some cases if the column layout is defined before the rows.
            while (columns.Count <= maxColIdx)
                columns.Add(new Dictionary<string, object>());

            while (rows.Count <= maxRowIdx)
                rows.Add(new Dictionary<string, object>());

            return table;
        }

        private static Boolean IsLayoutCell(LegacyFormCell formCell)
        {
            switch ((LegacyFieldType)formCell.FieldType)
            {
                case LegacyFieldType.RowGroup:
                case LegacyFieldType.TabGroup:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Creates a widget for the given <paramref name="formCell"/>. 
        /// </summary>
        /// <param name="fallbackId">Widget id to use if there is no <see cref="LegacyFormCell.ValueName"/>.</param>
        /// <returns>Widget ID to use</returns>
        private string GetWidgetId(LegacyFormCell formCell, String fallbackId)
        {
            if (String.IsNullOrEmpty(formCell.ValueName) || IsLayoutCell(formCell)
                || formCell.FieldType == (Int32)LegacyFieldType.SubForm) //sub forms have two levels of controls with the same ValueName ;-/
            {
                return fallbackId;
            }

            string result = MakeUniqueId(ValueNamePrefix + MangleId(formCell.ValueName));
            if (formCell.FieldType == (Int32)LegacyFieldType.Radio &&
                result == (ValueNamePrefix + MangleId(formCell.ValueName)))
            {
                // The first radio button will have the same name as the group
                // Can't use -0 as a suffix since it's not a valid identifier
                result += "0";
            }
            return result;

        }
        private void CreateCell(string widgetId, LegacyFormTab formTab, LegacyFormCell formCell, LegacyFormRow[] formRows, ref int rowIndex)
        {
            switch ((LegacyFieldType)formCell.FieldType)
            {
                case LegacyFieldType.RowGroup:
                    CreateRowGroup(widgetId, formTab, formCell, formRows, ref rowIndex);
                    break;
                case LegacyFieldType.TabGroup:
                    CreateTabGroup(widgetId, formTab, formCell, formRows, ref rowIndex);
                    break;
                default:
                    CreateWidgetCell(widgetId, formCell);
                    break;
            }
        }

        /// <summary>
        /// Creates row container for the given <see cref="data.TSP1FRM"/> cell.
        /// </summary>
        private void CreateRowGroup(string widgetId, LegacyFormTab formTab, LegacyFormCell formCell, LegacyFormRow[] formRows, ref int rowIndex)
        {
            int rowCount = Int32.Parse(formCell.Func);
            CreateTable(widgetId, formTab, formRows, formCell.ItemAttributes, ref rowIndex, rowCount);
        }

        /// <summary>
        /// Creates an inner tab group for the given <see cref="data.TSP1FRM"/> cell.
        /// </summary>
        private void CreateTabGroup(string widgetId, LegacyFormTab formTab, LegacyFormCell formCell, LegacyFormRow[] formRows, ref int rowIndex)
        {
            int tabCount;
            int activeTab = 0;

            if (formCell.Func.Contains(";"))
            {
                string[] funcParts = formCell.Func.Split(';');
                tabCount = Int32.Parse(funcParts[0]);
                activeTab = Int32.Parse(funcParts[1]);
            }
            else
            {
                tabCount = Int32.Parse(formCell.Func);
            }

            NewFormItem item = new NewFormItem(widgetId, FormItemType.Visual, "TabPanel");
            NewForm.Items.Add(item);
            List<Object> tabs = new List<Object>();
            item.Options["items"] = tabs;
            item.Options["createOnDemand"] = false;
            item.Options["value"] = activeTab;

            string[] tabTitles = new string[0];
            string tabLabel = formCell.Label.GetText();
            if (!String.IsNullOrEmpty(tabLabel))
            {
                tabTitles = tabLabel.Split(';');
            }
            string[] tabWidths=null;
            if (!String.IsNullOrEmpty(formTab.Options))
            {
                var options = ParseOptions(formTab.Options);
                if (options.ContainsKey("tabwidth"))
                {
                    tabWidths = options["tabwidth"].Split(';');
                }
            }
            for (int iTab = 0; iTab < tabCount; iTab++)
            {
                String tabId = widgetId + "t" + iTab;
                String tabTitle = iTab < tabTitles.Length ? tabTitles[iTab] : "Tab-" + (iTab + 1);
                TextEntry tabHeadTextEntry = null;
                string tabWidth = tabWidths != null && iTab < tabWidths.Length ? tabWidths[iTab] : null;

                // Do we need a subform for this page?
                // Can be detected because it's only one widget with a label text for the tab header.
                LegacyFormRow row = formRows[rowIndex];
                if (row.Cells.Length == 1 && IsLayoutCell(row.Cells[0]))
                {
                    LegacyFormCell cell = row.Cells[0];
                    if (cell.FieldType == (Int32) LegacyFieldType.RowGroup && cell.Label != null)
                    {
                        tabHeadTextEntry = cell.Label;
                    }
                    rowIndex++;
                    CreateCell(tabId, formTab, cell, formRows, ref rowIndex);
                }
                else
                {
                    CreateTable(tabId, formTab, formRows, null, ref rowIndex, 1);
                }

                Dictionary<string, Object> tabOption = new Dictionary<string, Object>
                {
                    {"widget", tabId}
                };
                if (tabHeadTextEntry != null)
                {
                    AddTextProperty(tabOption, "text", tabHeadTextEntry);
                }
                else
                {
                    tabOption["text"] = tabTitle;
                }
                if (tabWidth != null)
                {
                    tabOption["width"] = tabWidth;
                }
                tabs.Add(tabOption);
            }
        }

        /// <summary>
        /// Creates a <see cref="Widget"/> that is represented by the given <paramref name="formCell"/>.
        /// </summary>
        private void CreateWidgetCell(string widgetId, LegacyFormCell formCell)
        {
            NewFormItem item;
            switch ((LegacyFieldType) formCell.FieldType)
            {
                case LegacyFieldType.Label: //Label
                    item = CreateLabel(widgetId, formCell);
                    break;
                case LegacyFieldType.Text: //Text
                    item = CreateText(widgetId, formCell);
                    break;
                case LegacyFieldType.Combo: //Combo
                    item = CreateCombo(widgetId, formCell);
                    break;
                case LegacyFieldType.Check: //Check
                    item = CreateCheck(widgetId, formCell);
                    break;
                case LegacyFieldType.Radio: //Radio
                    item = CreateRadio(widgetId, formCell);
                    break;
                case LegacyFieldType.SubForm: //SubForm
                    item = CreateSubForm(widgetId, formCell);
                    break;
                case LegacyFieldType.IFrame: //IFrame
                    item = CreateIFrameWidget(widgetId, formCell);
                    break;
                case LegacyFieldType.Button: //Button
                    item = CreateButton(widgetId, formCell);
                    break;
                case LegacyFieldType.ListBoxSingle: //ListBoxSingle
                    item = CreateListBoxSingle(widgetId, formCell);
                    break;
                case LegacyFieldType.ListBoxMulti: //ListBoxMulti
                    item = CreateListBoxMulti(widgetId, formCell);
                    break;
                case LegacyFieldType.Div: //Div
                    item = CreateDiv(widgetId, formCell);
                    break;
                case LegacyFieldType.RepForm: //RepForm
                    throw new InvalidOperationException("RepForm is not supported in Belnevo CRM web.");
                case LegacyFieldType.Date: //Date
                    item = CreateDateWidget(widgetId, formCell);
                    break;
                case LegacyFieldType.Query: //Query
                    item = CreateQueryWidget(widgetId, formCell);
                    break;
                case LegacyFieldType.Analysis: //Analysis
                    item = CreateAnalysisWidget(widgetId, formCell);
                    break;
                case LegacyFieldType.MenuLink: //MenuLink
                    item = CreateMenuLink(widgetId, formCell);
                    break;
                case LegacyFieldType.Invisible: //Invisible
                    item = CreateInvisibleWidget(widgetId, formCell);
                    break;
                case LegacyFieldType.Generic: //Generic
                    item = CreateGeneric(widgetId, formCell);
                    break;
                case LegacyFieldType.Rep: //Rep
                    item = CreateRepWidget(widgetId, formCell);
                    break;
                default:
                    //  add the 'unknown controller info'
                    item = new NewFormItem(widgetId, FormItemType.Visual, "Label");
                    NewForm.Items.Add(item);
                    item.Options["text"] = String.Format("{0}/{1}", widgetId, (LegacyFieldType)formCell.FieldType);
                    break;
            }

            if (!String.IsNullOrEmpty(formCell.ItemAttributes))
            {
                IDictionary<String, String> attributeValues = null;
                try
                {
                    attributeValues = ParseAttributes(formCell.ItemAttributes);
                }
                catch (Exception ex)
                {
                    Log.Current.Warning(LogFacilities.Migration,
                        String.Format(CultureInfo.InvariantCulture, "Ignoring invalid attributes '{0}'.", formCell.ItemAttributes), ex);
                }
                if (attributeValues != null)
                {
                    String style;
                    if (attributeValues.TryGetValue("style", out style))
                    {
                        attributeValues.Remove("style");
                        item.StyleAttributes.MixIn(ParseStyleAttribute(style));
                    }
                    if (attributeValues.Count > 0)
                    {
                        item.DomElementAttributes = attributeValues;
                    }
                }
            }

            if (!String.IsNullOrEmpty(formCell.Hook))
            {
                CreateHookEvent(item, formCell);
            }

            if ((formCell.Flags & 1) != 0)
            {
                item.StyleAttributes["font-weight"] = "bold";
            }
            if ((formCell.Flags & 2) != 0)
            {
                item.StyleAttributes["text-decoration"] = "underline";
            }
            if ((formCell.Flags & 4) != 0)
            {
                item.StyleAttributes["white-space"] = "normal";
            }
        }

        #region Collection of widget type specific helper methods.

        private NewFormItem CreateLabel(string widgetId, LegacyFormCell formCell)
        {
            var builder = ItemBuilder(widgetId, formCell).CreateWidget("Label");
            //Part of function conversion
            if (builder.FuncParts.Contains("debug", StringComparer.OrdinalIgnoreCase))
                builder.SetOption("text", widgetId); //displayText
            else
                builder.SetTextOption("html", formCell.Label); //displayText
            return builder.Item;
        }

        private NewFormItem CreateText(string widgetId, LegacyFormCell formCell)
        {
            return ItemBuilder(widgetId, formCell).CreateWidget("TextInput").CreateBinding(null, "@value").Item;
        }

        private NewFormItem CreateCheck(string widgetId, LegacyFormCell formCell)
        {
            var builder = ItemBuilder(widgetId, formCell)
                .CreateWidget("CheckBox")
                .SetTextOption("label", formCell.Label);

            //Part of function conversion
            switch (builder.FuncParts.Count)
            {
                //Options
                case 0:
                    builder.SetOption("trueValue", "true").SetOption("falseValue", "false");
                    break;
                case 1:
                    builder.SetOptionFromFunc("trueValue", 0).SetOption("falseValue", String.Empty);
                    break;
                default: //two or more options are interpreted as <TRUE>;<FALSE>;...
                    builder.SetOptionFromFunc("trueValue", 0).SetOptionFromFunc("falseValue", 1);
                    break;
            }

            builder.CreateBinding(null, "@value");

            var attributes = ParseOptions(formCell.AddInfo1);
            //If the key is specified the value is the order group name
            if (attributes.ContainsKey("order"))
            {
                string orderGroupName = attributes["order"];

                builder.SetOption("orderGroupName", orderGroupName);

                // To add the checked box to the order group, add a check widget for the order group
                string orderGroupWidgetId = "_orderGroup_" + orderGroupName;
                NewFormItem orderGroup = NewForm.GetItem(orderGroupWidgetId);
                if (orderGroup == null)
                {
                    orderGroup = new NewFormItem(orderGroupWidgetId, FormItemType.Component, "FormOrderGroup");
                    NewForm.Items.Add(orderGroup);
                    orderGroup.Options["orderGroupName"] = orderGroupName;
                }
                string fieldBinding = ValueNamePrefix + MangleId(formCell.ValueName.IfEmpty(widgetId))
                    + "_1"; // legacy check fields use 1 for the checked state
                orderGroup.Bindings.Add(new DictionaryObject
                {
                    {"sourcePath", BuildDefaultBindingPath(fieldBinding)},
                    {"targetPath", new[] {"orders", "#" + widgetId}},
                    {"converter", AssertStringToNumberConverter()},
                });
            }

            return builder.Item;
        }

        private NewFormItem CreateRadio(string widgetId, LegacyFormCell formCell)
        {
            if (String.IsNullOrEmpty(formCell.ValueName))
                throw new InvalidOperationException("A radio form widget must have a ValueName set!");

            string valueName = ValueNamePrefix + MangleId(formCell.ValueName);

            var builder = ItemBuilder(widgetId, formCell)
                .CreateWidget("RadioButton")
                .SetTextOption("label", formCell.Label)
                .SetOption("groupName", valueName);

            if (!String.IsNullOrEmpty(formCell.ItemAttributes))
            {
                try
                {
                    if (ParseAttributes(formCell.ItemAttributes).ContainsKey("checked"))
                        builder.SetOption("checked", true);
                }
                catch (Exception ex)
                {
                    Log.Current.Warning(LogFacilities.Migration,
                        String.Format(CultureInfo.InvariantCulture, "Ignoring invalid attribute '{0}'.", formCell.ItemAttributes), ex);
                }
            }

            var newFormItem = builder.Item;

            // Decide whether this is added it to the form legacy context as xpath mapping part 
            // or directly as value as the widgets path:value or to the widgets (radio button group) path.
            var radioXpathMode = !String.IsNullOrEmpty(formCell.AddInfo2);
            RadioGroup radioGroup;
            if (_radioGroups.TryGetValue(valueName, out radioGroup))
            {
                // Check whether all radios of the group needed this mapping ...
                if (radioXpathMode != radioGroup.UsedForXmlBinding)
                {
                    throw new InvalidOperationException(
                        "Either all or no radio widgets in a group must have an xml path set.");
                }
            }
            else
            {
                // ... otherwise fill the group with the first value.
                radioGroup = _radioGroups[valueName] = new RadioGroup(valueName);
                radioGroup.UsedForXmlBinding = radioXpathMode;
            }

            var groupWidgetId = valueName;
            // Create the radio button group widget
            if (NewForm.GetItem(groupWidgetId) == null)
            {
                var groupBuilder = ItemBuilder(groupWidgetId, formCell);
                groupBuilder.CreateXmlMapping = false;
                groupBuilder.CreateComponent("FormRadioGroup")
                    .SetOption("groupName", valueName)
                    .CreateBinding(null, "@value");
            }

            if (radioXpathMode)
            {
                // Retrieve an acceptable id, since it is stored in xml it must not exceed 0xFF.
                // This is everything but not that safe, so it might be better assert a limit.
                int radioId = radioGroup.LastId++;
                String[] funcParts = formCell.Func.Split(';');
                String activeValue = funcParts[0];
                //We only want to bid "checked" if that's the only active value, not all inactive values
                String inactiveValue = funcParts.Length > 1 ? funcParts[1] : String.Empty;
                radioGroup.Mappings.Add(new RadioMapping {RadioWidget = newFormItem,
                    Value = radioId,
                    XPath = formCell.AddInfo2,
                    ActiveValue = activeValue,
                    InactiveValue = inactiveValue
                });
                _needXmlMapping = true;
            }
            else
            {
                if (formCell.Func.StartsWith("$"))
                {
                    newFormItem.Bindings.Add(
                        new DictionaryObject
                        {
                            { "targetPath", "value" },
                            { "sourcePath", FuncPartToBindingPath(formCell.Func) },
                            { "targetToSource", false },
                        });
                }
                else
                {
                    newFormItem.Options["value"] = formCell.Func;
                }
            }

            return newFormItem;
        }

        private NewFormItem CreateSubForm(string widgetId, LegacyFormCell formCell)
        {
            // Possible value in "func": "5013;1" is: "10_50050;2". The index
            // is for switching form sections, i.e. tabs.
            String formName;
            int? tabIndex = null;

            int semicolonIndex = formCell.Func.IndexOf(';');
            if (semicolonIndex >= 0)
            {
                formName = formCell.Func.Substring(0, semicolonIndex);
                tabIndex = Int32.Parse(formCell.Func.Substring(semicolonIndex + 1)) - 1;
            }
            else
            {
                formName = formCell.Func;
            }

            // Decide whether to recurse and hard-code the source/target mappings.
            // The alternative would be the aggregated .aspx, but for simplicity
            // we'll go with a single client .ascx page.
            if (RecurseSubForms)
            {
                // Recursion to collect the hard-coded values. In this case we usually
                // copy the form (and their references) to get a single page with data.
                // Attention: This might lead to conflicts where different sub-views
                // provides different visual properties for the same data!! (But no other
                // way known yet to create such an aggregated page ...)
                var valueName = String.IsNullOrEmpty(formCell.ValueName)
                    ? String.Empty
                    : String.Format("{0}{1}{2}$", ValueNamePrefix,
                        String.IsNullOrEmpty(ValueNamePrefix) ? String.Empty : "_", MangleId(formCell.ValueName));

                var xmlPath = String.IsNullOrEmpty(formCell.AddInfo2)
                    ? String.Empty
                    : String.Format("{0}{1}{2}/", XmlPathPrefix,
                        String.IsNullOrEmpty(XmlPathPrefix) ? String.Empty : "/",
                        formCell.AddInfo2);

                var legacyForm = _configurationSession.GetUnitService<ILegacyFormService>().GetUnit(formName);
                if (legacyForm == null)
                    throw new ConfigurationException("No such form: " + formName);

                var subConverter = new LegacyFormConverter(_configurationSession)
                {
                    LegacyForm = legacyForm,
                    NewForm = this.NewForm, // To be discussed: Single or still stacked forms.
                    ValueNamePrefix = valueName,
                    XmlPathPrefix = xmlPath,
                };

                return subConverter.ConvertSubForm(widgetId, tabIndex);
            }

            var builder = ItemBuilder(widgetId, formCell)
                .CreateWidget("Form")
                .SetOption("formName", formName);

            // Sub forms use an xml path as context, check whether it is needed for the current sub form.
            if (!String.IsNullOrEmpty(formCell.AddInfo2))
            {
                var subContexts = (IDictionary<String, Object>)AssertXmlDataSource().Options["subContexts"];
                subContexts[widgetId] = formCell.AddInfo2;
            }

            return builder.Item;
        }

        private NewFormItem CreateIFrameWidget(string widgetId, LegacyFormCell formCell)
        {
            return ItemBuilder(widgetId, formCell).CreateWidget("FormFrame").SetOption("src", formCell.Func).Item;
        }

        private NewFormItem CreateButton(string widgetId, LegacyFormCell formCell)
        {
            var commandName = MangleId(formCell.ValueName.IfEmpty(formCell.Func, widgetId));
            var builder = ItemBuilder(widgetId, formCell)
                .CreateWidget("Button")
                .SetTextOption("text", formCell.Label)
                .SetOption("command", "Button/" + commandName);

            // Keep legacy event number (may be specified via {Func}).
            if (!String.IsNullOrEmpty(formCell.Func))
                builder.SetOption("__eventNr", formCell.Func);

            return builder.Item;
        }

        private NewFormItem CreateCombo(string widgetId, LegacyFormCell formCell)
        {
            var addInfo = ParseOptions(formCell.AddInfo1);

            // (Well known AddInfo1 special cases are 'catcombo=1' or 'catpopup=1' and
            // Func = field@CAT@10300.102 //Fixed Category and Infoarea, legacy style)
            var isCategoryCombo = addInfo.ContainsKey("catcombo") || addInfo.ContainsKey("catpopup");

            var builder = ItemBuilder(widgetId, formCell);
            // currently the user can not determine a special category, so use all categories
            if (isCategoryCombo)
            {
                // Part of legacy function conversion to interprete the function and the options.
                if (builder.FuncParts.Count != 3 || builder.FuncParts[0] != "CAT")
                    // Unknown category combo format? Use a generic combo instead!
                    isCategoryCombo = false;
            }

            NewFormItem result;
            if (isCategoryCombo)
            {
                // We have to map from the legacy catcombo to a CatalogInput here using the information from the Func
                // (since this is the only information we have - in the new system this is handeled differently because
                // a category field is defined in the developer studio)
                // see GetSpecializedFields in update.ComponentModel/UnitServices.Workflows/WorkflowConversionService.cs
                builder.CreateWidget("CatalogInput").SetOptionFromFunc("infoAreaId", 1).CreateBinding(null, "@value");

                // Consider extra parameter (field id defined by the user in modify mode) an optional constant part ({#10_10100400}).
                if (builder.FuncParts[2].StartsWith("$"))
                    builder.SetOptionFromFunc("fieldId", 2, AssertStringToNumberConverter());
                else
                    builder.SetOption("fieldId", Int32.Parse(builder.FuncParts[2]));

                result = builder.Item;
            }
            else
            {
                result = builder.CreateWidget("ComboBox").CreateBinding(null, "@value").Item;

                if (!String.IsNullOrEmpty(formCell.Func))
                    AssertItemsDataSourceAndBind(widgetId, result, formCell);
            }

            return result;
        }

        private NewFormItem CreateListBoxSingle(string widgetId, LegacyFormCell formCell)
        {
            return CreateListWidget(widgetId, formCell, "single");
        }

        private NewFormItem CreateListBoxMulti(string widgetId, LegacyFormCell formCell)
        {
            string selectionMode = "multi";
            if (formCell.AddInfo1 == "CHECKBOXES")
                selectionMode = "checkboxes";

            return CreateListWidget(widgetId, formCell, selectionMode);
        }

        private NewFormItem CreateListWidget(string widgetId, LegacyFormCell formCell, String selectionMode)
        {
            var result = ItemBuilder(widgetId, formCell)
                .CreateWidget("ListBox")
                .SetOption("selectionMode", selectionMode)
                .CreateBinding(null, "@value")
                .Item;

            AssertItemsDataSourceAndBind(widgetId, result, formCell);

            return result;
        }

        private NewFormItem CreateDiv(string widgetId, LegacyFormCell formCell)
        {
            return ItemBuilder(widgetId, formCell).CreateWidget("PlaceHolder").SetOptionFromFunc("id", 0).Item;
        }

        private NewFormItem CreateDateWidget(string widgetId, LegacyFormCell formCell)
        {
            // A date input can handle 'TODAY' and 'NULL' as value and can be edited and translated into numbers.
            return ItemBuilder(widgetId, formCell).CreateWidget("DateInput").CreateBinding(null, "@value").Item;
        }

        private NewFormItem CreateQueryWidget(string widgetId, LegacyFormCell formCell)
        {
            var addInfo = ParseOptions(formCell.AddInfo1);

            int displayMode = 4;
            if (addInfo.ContainsKey("mode"))
                displayMode = Int32.Parse(addInfo["mode"]);

            bool autoExecute = !addInfo.ContainsKey("autostart") || (addInfo["autostart"] == "1");

            var builder = ItemBuilder(widgetId, formCell)
             .CreateWidget("QueryCompactResultPresenter")
             .SetOption("displayMode", displayMode)
             .SetOption("autoExecute", autoExecute)
             .SetOptionFromFunc(new[] { "query", "name" }, 0);

            if (string.IsNullOrEmpty(formCell.Label.GetText()))
                builder.SetOption("displayText", "%1");
            else
                builder.SetTextOption("displayText", formCell.Label);

            // Runtime expects to find a root/ref by default.
            if (builder.FuncParts.Count > 1)
                builder.SetOptionFromFunc(new[] { "query", "queryLookupScope" }, 1);
            else
                builder.SetOption(new[] { "query", "queryLookupScope" }, "ConfigurationHierarchy");

            if (addInfo.ContainsKey("width"))
                builder.SetOption("dialogWidth", Int32.Parse(addInfo["width"]));

            if (addInfo.ContainsKey("height"))
                builder.SetOption("dialogHeight", Int32.Parse(addInfo["height"]));

            if (addInfo.ContainsKey("form"))
                builder.SetOption("parameterFormTemplateName", Int32.Parse(addInfo["form"]));
            
            if (addInfo.ContainsKey("record"))
                builder.SetOptionFromBinding(new[] { "query", "link" },
                    BuildComponentBindingPath(AssertBusinessObjectDataSource().ItemId, "@uid"));
            else if (builder.FuncParts.Count > 2)
                builder.SetOptionFromFunc(new[] { "query", "link" }, 2, AssertStringToUidConverter());

            // A legacy query supports defining the link line size in the AddInfo2.
            int lineBreak;
            if (!String.IsNullOrEmpty(formCell.AddInfo2) && Int32.TryParse(formCell.AddInfo2, out lineBreak))
            {
                builder.SetOption("maxRows", lineBreak);
            }

            if (addInfo.ContainsKey("queryrunmaxresults"))
                builder.SetOption("queryRunMaxRows", Int32.Parse(addInfo["queryrunmaxresults"]));

            return builder.Item;
        }

        private NewFormItem CreateAnalysisWidget(string widgetId, LegacyFormCell formCell)
        {
            var addInfo = ParseOptions(formCell.AddInfo1);

            var builder = ItemBuilder(widgetId, formCell)
                .CreateWidget("LegacyAnalysisWidget")
                .SetTextOption("displayText", formCell.Label) //Instructs converter to generate a text resource pool entry.
                .SetOptionFromFunc("definition", 0);

            if (addInfo.ContainsKey("hidden"))
                builder.SetOption("isHidden", true);

            if (addInfo.ContainsKey("nolist"))
                builder.SetOption("hasList", false);

            if (addInfo.ContainsKey("nochart"))
                builder.SetOption("hasChart", false);

            if (addInfo.ContainsKey("hidden"))
                builder.SetOption("isHidden", true);

            int autoStart;
            if(addInfo.ContainsKey("autostart") && Int32.TryParse(addInfo["autostart"], out autoStart))
                builder.SetOption("autoStart", autoStart);

            bool hasController;
            bool isControllerFixed;
            if (addInfo.ContainsKey("controllerfixed"))
                hasController = isControllerFixed = true;
            else if (addInfo.ContainsKey("nocontroller"))
                hasController = isControllerFixed = false;
            else
            {
                hasController = true;
                isControllerFixed = false;
            }

            builder.SetOption("hasController", hasController);
            builder.SetOption("isControllerFixed", isControllerFixed);

            if (addInfo.ContainsKey("svg"))
            {
                builder.SetOption("fixedChartType", "SVG");
                builder.SetOption("fixedChartParam", addInfo["svg"]);
            }

            if (addInfo.ContainsKey("type"))
            {
                // nothing more is known, so fix the chart format only.
                var parts = addInfo["type"].Split(';');
                var isFixed = parts.Length == 1 || parts[1] == "true";
                builder.SetOption("chartType", parts[0]);
                builder.SetOption("isChartFixed", isFixed);
            }

            if (addInfo.ContainsKey("record"))
            {
                builder.SetOptionFromBinding("link",
                    BuildComponentBindingPath(AssertBusinessObjectDataSource().ItemId, "@uid"));
            }
            else if (builder.FuncParts.Count > 2)
            {
                builder.SetOptionFromFunc("link", 2, AssertStringToUidConverter());
            }

            return builder.Item;
        }

        private NewFormItem CreateMenuLink(string widgetId, LegacyFormCell formCell)
        {
            return ItemBuilder(widgetId, formCell)
                .CreateWidget("Label")
                .SetTextOption("html", formCell.Label)
                .SetOption("isLink", true)
                .AddEvent("onClick", FormEventHandlerType.HyperLink, formCell.Func)
                .Item;
        }

        private NewFormItem CreateInvisibleWidget(string widgetId, LegacyFormCell formCell)
        {
            return ItemBuilder(widgetId, formCell)
                .CreateWidget("Label")
                .SetOption("text", String.Empty)
                .SetOption("isFieldLabel", false)
                .Item;
        }

        private NewFormItem CreateGeneric(string widgetId, LegacyFormCell formCell)
        {
            switch (formCell.ControlClassName)
            {
                case "SearchAndListControl":
                    return CreateSearchViewWidget(widgetId, formCell);
                case "RecordHistory":
                    return CreateRecordHistoryWidget(widgetId, formCell);
                case "Static Image":
                    return CreateImageWidget(widgetId, formCell);
                default:
                    var typeName = String.Format(CultureInfo.InvariantCulture, "Generic{0}", formCell.ControlClassName);
                    return ItemBuilder(widgetId, formCell)
                        .CreateWidget("FormGenericControlAdapter")
                        .SetOption("type", typeName)
                        .Item;
            }
        }

        private NewFormItem CreateRepWidget(string widgetId, LegacyFormCell formCell)
        {
            // A RepInput widget stores a legacy baseobject in the value, thus using number conversion.
            return ItemBuilder(widgetId, formCell).CreateWidget("RepInput")
                .CreateBinding(AssertNumberToStringConverter(), "@value").Item;
        }

        private NewFormItem CreateSearchViewWidget(string widgetId, LegacyFormCell formCell)
        {
            var builder = ItemBuilder(widgetId, formCell).CreateWidget("SearchView");

            string infoAreaName = null;
            string filter = null, searchValue = null, viewName = null;
            string relationName = null;
            int legacyId = Int32.MinValue;
            string recordId = null;
            string formName = null;

            if (formCell.Func != null)
            {
                // The most complicated control looks like this:
                // "Func": "TSP1.$Uuid;$Uuid#606;Y100~Global;;",

                String[] funcParts = formCell.Func.Split(';');
                String info = funcParts.Length > 0 ? funcParts[0] : null;
                searchValue = funcParts.Length > 1 ? funcParts[1] : null;
                filter = funcParts.Length > 2 ? funcParts[2] : null;
                viewName = funcParts.Length > 3 ? funcParts[3] : null;
                formName = funcParts.Length > 4 ? funcParts[4] : null;

                if (info != null && info != "-1")
                {
                    String[] infoParts = info.Split(".");
                    infoAreaName = infoParts[0];
                    recordId = infoParts.Length > 1 ? infoParts[1] : null;

                    if (searchValue == "#children")
                    {
                        relationName = "$Children";
                        searchValue = infoAreaName;
                    }
                    else if (searchValue == "#parent")
                    {
                        relationName = "$Parent";
                        searchValue = infoAreaName;
                    }
                    else
                    {
                        infoParts = (searchValue ?? String.Empty).Split("#");
                        if (infoParts.Length > 1)
                            Int32.TryParse(infoParts[1], out legacyId);
                        searchValue = infoAreaName;
                    }
                }

                if (filter != null)
                {
                    // If the filter is relative and the searchValue part of the func is static
                    // the path need to be adapted. The binding itself can be removed.
                    if (filter.StartsWith("."))
                    {
                        filter = filter.Substring(1);
                    }

                    filter = filter.Replace("$$", searchValue);
                    filter = filter.Replace("%%", searchValue);
                }
                else
                {
                    filter = searchValue;
                }
            }

            var newAttributes = ParseOptions(formCell.AddInfo1);

            if (newAttributes.ContainsKey("filter"))
            {
                viewName = newAttributes["filter"];
            }
            if (newAttributes.ContainsKey("inheritsfilter"))
            {
                builder.SetOption("legacy.InheritsFilter", newAttributes["inheritsfilter"]);
                Log.Current.Warning(LogFacilities.Migration, String.Format(CultureInfo.InvariantCulture, "Ignoring unsupported option 'InheritsFilter' in SearchAndList control of legacy form '{0}'", this.LegacyForm.Name));
            }
            if (newAttributes.ContainsKey("options"))
            {
                builder.SetOption("legacy.Options", newAttributes["options"]);
                Log.Current.Warning(LogFacilities.Migration, String.Format(CultureInfo.InvariantCulture, "Ignoring unsupported option 'Options' in SearchAndList control of legacy form '{0}'", this.LegacyForm.Name));
            }
            if (newAttributes.ContainsKey("listparams"))
            {
                builder.SetOption("legacy.ListParams", newAttributes["listparams"]);
                Log.Current.Warning(LogFacilities.Migration, String.Format(CultureInfo.InvariantCulture, "Ignoring unsupported option 'ListParams' in SearchAndList control of legacy form '{0}'", this.LegacyForm.Name));
            }

            //recordset
            if (filter != null)
                builder.SetOption("name", filter);

            //relation name:
            if (relationName != null)
                builder.SetOption("relationName", relationName);

            //fixed filter (static or dynamic?)
            if (viewName != null)
                builder.SetOption("form.fixedFilterName", viewName);

            //creation link:
            if (infoAreaName != null)
                builder.SetOption("link.infoAreaId", infoAreaName);

            if (recordId != null)
                builder.SetOption("link.linkRecordId", recordId);

            if (legacyId != Int32.MinValue)
                builder.SetOption("link.linkId", legacyId);

            if (formName != null)
                Log.Current.Warning(LogFacilities.Migration,
                    String.Format(CultureInfo.InvariantCulture, 
                    "Ignoring unsupported attribute form name in SearchAndList control of legacy form '{0}'", this.LegacyForm.Name));

            return builder.Item;
        }

        private NewFormItem CreateRecordHistoryWidget(string widgetId, LegacyFormCell formCell)
        {
            return ItemBuilder(widgetId, formCell)
                .CreateWidget("RecordHistory")
                .CreateDataBinding("@value", "uid", null)
                .Item;
        }

        private NewFormItem CreateImageWidget(string widgetId, LegacyFormCell formCell)
        {
            return ItemBuilder(widgetId, formCell).CreateWidget("Image").SetOption("source", formCell.Func).Item;
        }

        #endregion

        private FormItemBuilder ItemBuilder(string itemId, LegacyFormCell formCell)
        {
            return new FormItemBuilder(this, itemId, formCell);
        }

        private void CreateHookEvent(NewFormItem widget, LegacyFormCell formCell)
        {
            var eventOwner = NewForm.GetItem(DefaultComponentName);
            switch ((LegacyFieldType) formCell.FieldType)
            {
                case LegacyFieldType.Button:
                    widget.Events.Add(CreateEventForHook("onClick", formCell.Hook, LegacyFormMessages.Changed));
                    break;
                default:
                    string valueName = "#" + ValueNamePrefix + MangleId(formCell.ValueName.IfEmpty(widget.ItemId));
                    eventOwner.Events.Add(CreateEventForHook(valueName, formCell.Hook, LegacyFormMessages.Changed));
                    break;
            }
        }

        #endregion

        #region Collection of helper methods.

        internal static Object FuncPartToBindingPath(String funcPart)
        {
            return BuildDefaultBindingPath(MangleId(funcPart.TrimStart('$')));
        }

        internal void AddTextProperty(IDictionary<string, Object> options, string propertyName, TextEntry textEntry)
        {
            if (textEntry == null)
                return;
            var textId = _configurationSession.Configuration.TextEntryToTextId(textEntry);
            options[propertyName] = String.Format("{{{0}}}", textId);
        }

        /// <summary>
        /// Uses or creates an <see cref="DataSource"/> to provide items for a widget as in the legacy form version.
        /// </summary>
        //Old widget system conversion update.ComponentModel/UnitServices.Workflows/WorkflowConversionService.cs  bindSelectItems 
        //<Func Syntax="DATASET;[MEMBERFUNCTION|MEMBERFIELD];[contextkey]@[DSSELECTION]@[SLO/DSLO identifier]@parameters@">
        private void AssertItemsDataSourceAndBind(string widgetId, NewFormItem widget, LegacyFormCell formCell)
        {
            var dataSource = NewForm.GetItem(DefaultDataSourceName);
            IDictionary<String, Object> requests;

            if (dataSource == null)
            {
                dataSource = new NewFormItem(DefaultDataSourceName, FormItemType.Component, "DataSource");
                NewForm.Items.Add(dataSource);

                dataSource.Options["requests"] = requests = new Dictionary<String, Object>();
            }
            else
            {
                requests = (IDictionary<String, Object>) dataSource.Options["requests"];
            }

            requests[widgetId] = formCell.Func;

            widget.Bindings.Add(new DictionaryObject
            {
                { "sourcePath", BuildComponentBindingPath(DefaultDataSourceName, "data", "#" + widgetId) },
                { "targetPath", "items" },
                { "targetToSource", false },
            });

            // Create bindings for possible parameters.
            var funcParts = formCell.Func.Split(';');
            foreach (var part in funcParts)
            {
                if (!part.StartsWith("$")) continue;
                // $ dynamic value name
                var bindingName = part.Substring(1);
                dataSource.Bindings.Add(new DictionaryObject
                {
                    { "sourcePath", FuncPartToBindingPath(part) },
                    { "targetPath", new[]
                    {
                        "parameters",
                        "#" + widgetId + "." + bindingName
                    } },
                    { "targetToSource", false },
                });
            }
        }

        internal NewFormItem AssertXmlDataSource()
        {
            NewFormItem dataRoot = NewForm.GetItem(DefaultComponentName);
            if (dataRoot.Type == "XmlDataSource")
                return dataRoot;
            dataRoot.Type = "XmlDataSource";
            dataRoot.Options["mapping"] = new Dictionary<String, Object>();
            dataRoot.Options["subContexts"] = new Dictionary<String, Object>();
            return dataRoot;
        }

        /// <summary>
        /// Asserts that a legacy query string handling component exists.
        /// </summary>
        /// <returns>The Component defining setter/getter for the current legacy query handling.</returns>
        internal NewFormItem AssertQueryStringDataComponent()
        {
            var queryStringData = NewForm.GetItem("queryStringData");
            if (queryStringData != null)
                return queryStringData;

            queryStringData = new NewFormItem("queryStringData", FormItemType.Component, "Model");
            NewForm.Items.Add(queryStringData);
            return queryStringData;
        }

        internal NewFormItem AssertBusinessObjectDataSource()
        {
            var businessObjectDataSource = NewForm.GetItem("businessObjectDataSource");
            if (businessObjectDataSource != null)
                return businessObjectDataSource;

            businessObjectDataSource = new NewFormItem("businessObjectDataSource", FormItemType.Component, "BusinessObjectDataSource");
            NewForm.Items.Add(businessObjectDataSource);
            businessObjectDataSource.Options["fields"] = new List<Object>();
            return businessObjectDataSource;
        }

        private string AssertNumberToStringConverter()
        {
            if (NewForm.Items.Any(item => item.ItemId == "_convNum2Str"))
                return "_convNum2Str";

            var converter = new NewFormItem("_convNum2Str", FormItemType.Component, "NumberToStringConverter");
            NewForm.Items.Add(converter);
            return "_convNum2Str";
        }

        private string AssertStringToNumberConverter()
        {
            if (NewForm.Items.Any(item => item.ItemId == "_convStr2Num"))
                return "_convStr2Num";

            var converter = new NewFormItem("_convStr2Num", FormItemType.Component, "StringToNumberConverter");
            NewForm.Items.Add(converter);
            return "_convStr2Num";
        }

        private string AssertStringToUidConverter()
        {
            if (NewForm.Items.Any(item => item.ItemId == "_convStr2Uid"))
                return "_convStr2Uid";

            var converter = new NewFormItem("_convStr2Uid", FormItemType.Component, "StringToUidConverter");
            NewForm.Items.Add(converter);
            return "_convStr2Uid";
        }
        #endregion

        #region Collection of static helpers

        private static readonly Regex _rexAttribute = new Regex(@"\G\s*([A-Za-z_:][-\w:.]*)(?:\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s""'=<>`]+)))?\s*", RegexOptions.Compiled);

        /// <summary>
        /// Parses HTML attributes such as <c>style="COLOR:#990000;WIDTH:300px" rowspan="4" checked</c>
        /// into a name/value map (names case-insensitive; an attribute without value maps to "").
        /// Throws a FormatException on text that is no attribute list.
        /// </summary>
        private static IDictionary<String, String> ParseAttributes(String attributes)
        {
            var result = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);
            int position = 0;
            for (Match m = _rexAttribute.Match(attributes); m.Success && m.Length > 0; m = _rexAttribute.Match(attributes, position))
            {
                result[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
                position = m.Index + m.Length;
            }
            if (position < attributes.Length && attributes.Substring(position).Trim().Length > 0)
                throw new FormatException(String.Format(CultureInfo.InvariantCulture, "Invalid attribute text at position {0}.", position));
            return result;
        }

        internal static IDictionary<String, String> ParseStyleAttribute(String style)
        {
            if (String.IsNullOrEmpty(style))
                return null;
            try
            {
                using (var input = new StringReader(style))
                {
                    var lexer = new CssLexer(input);
                    return new CssParser()
                        .ReadStyleAttribute(lexer)
                        .ToDictionary();
                }
            }
            catch (CssException ex)
            {
                Log.Current.Warning(LogFacilities.Migration,
                    String.Format(CultureInfo.InvariantCulture, "Ignoring invalid style attribute '{0}'.", style), ex);
                return null;
            }
        }

        internal static IDictionary<String, String> ParseOptions(String options)
        {
            var result = new Dictionary<String, String>();
            if (String.IsNullOrEmpty(options))
                return result;
            foreach (var option in options.Split(";"))
            {
                var m = _rexOption.Match(option);
                if (m.Success)
                    result[m.Groups[1].Value.ToLowerInvariant()] = m.Groups[2].Value;
                else
                    result[option.ToLowerInvariant()] = null;
            }
            return result;
        }

        internal static string MangleId(string identifier)
        {
            var sb = new StringBuilder();

            foreach (var ch in identifier)
            {
                if (Char.IsLetterOrDigit(ch) || ch == '_')
                    sb.Append(ch);
                else
                    sb.Append("_" + ((int) ch).ToString("X2"));
            }

            return sb.ToString();
        }

        internal static String[] BuildDefaultBindingPath(String valueName)
        {
            return new[] { "#" + valueName };
        }

        internal static String[] BuildComponentBindingPath(params String[] pathParts)
        {
            pathParts[0] = "$component(" + pathParts[0] + ")";
            return pathParts;
        }
        #endregion

        #region  radio button helpers

        /// <summary>
        /// A backward compatible definition of radio edit fields.
        /// </summary>
        /// <remarks>
        /// Is no more present since an <see cref="RadioButtonGroup"/> is used to create output.
        /// In addition to the known <see cref="data.TSP1FRM"/> properties this implementation allows specifying
        /// a radio group's initial value as well as using a different check string value for each checkbox.
        /// </remarks>
        private class RadioGroup
        {
            public RadioGroup(String valueName)
            {
                ValueName = valueName;
                Mappings = new List<RadioMapping>();
            }

            public String ValueName { get; private set; }

            public Boolean? UsedForXmlBinding { get; set; }

            public Int32 LastId { get; set; }

            public IList<RadioMapping> Mappings { get; private set; }
        } // class: RadioGroup
        /// <summary>
        /// A single radio field description.
        /// </summary>
        private class RadioMapping
        {
            /// <summary>
            /// Gets the <see cref="NewFormItem"/> id of the radio widget.
            /// </summary>
            /// <remarks>
            /// Required to set the value in the form's <see cref="data.TSP1FRM"/> to <see cref="data.TSP1BF4.Func"/>.
            /// </remarks>
            public NewFormItem RadioWidget { get; set; }

            public Int32 Value { get; set; }

            /// <summary>
            /// Gets the string to write to <see cref="data.TSP1FRM"/> if this radio field is to be mapped.
            /// </summary>
            public String XPath { get; set; }

            public String ActiveValue { get; set; }
            public String InactiveValue { get; set; }
        } //class: RadioMapping
        #endregion
    } // class: LegacyFormConverter
} // namespace
