/*
 * Builds a fixed catalog that describes each configuration unit type, and deletes lists of units
 * through DAOs. A static constructor fills one array of UnitInfo entries. Each entry names a unit
 * type's table, its id and name columns, and any text references. UnitTypes hands that array out
 * as a list. DeleteUnits opens one connection and sends each unit to DeleteUnit, which picks a DAO
 * by unit type. DeleteUnits gathers every failure and throws them together after the loop.
 * HasSubName is a separate string check on unit type names that uses no catalog state.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Designer.Lib;

namespace update.Configuration.Designer {
    /// <summary>
    /// A static holder for the unit catalog and the delete helpers. All state is created once in
    /// the static constructor and is never reassigned after that.
    /// </summary>
    internal static class Units {
        /// <summary>
        /// One shared instance is placed in the TextRefs arrays of several entries. Any change to
        /// its properties therefore shows up in every unit that references it, so build a new
        /// UnitTextReference if one unit needs different columns.
        /// </summary>
        private static readonly UnitTextReference _standardText;
        /// <summary>
        /// Holds the catalog in the order it is declared. That order is the order callers see
        /// through UnitTypes.
        /// </summary>
        private static readonly UnitInfo[] _unitTypes;

        /// <summary>
        /// Runs once, before the first access to UnitTypes or any other static member. The two
        /// assignments below must stay in this order: the array initializer reads _standardText,
        /// and it would hold null in every entry that uses it if the array were built first.
        /// </summary>
        static Units() {
            // This reference has only the text group and text id column names, with no Label,
            // Table or Link. Entries that use it take those two columns from their own main table.
            _standardText = new UnitTextReference { TextGroupId = "textgroupid", TextId = "textid" };
            // Each entry sets Table, IdCol and usually NameCol through an object initializer.
            // Properties left out keep their defaults: FieldControl, Header, LinkName, QuickSearch
            // and Text set no NameCol, and Filter sets none of them.
            _unitTypes = new[] {
                new UnitInfo(UnitType.ActionTemplate, false, "Action Template", true, true) {
                    // HasVertical is set only where it is written. Entries such as Analysis
                    // Function, Chart Type and Image leave it at its default.
                    Table = "portal_page", NameCol = "pagename", IdCol = "pageid", HasVertical = true
                },
                new UnitInfo(UnitType.Analysis, false, "Analysis", true, true) {
                    Table = "portal_stat", NameCol = "name", IdCol = "statid", HasVertical = true
                },
                new UnitInfo(UnitType.AnalysisCategory, false, "Analysis Category", true, true) {
                    Table = "portal_stat_category", NameCol = "name", IdCol = "statcategoryid", HasVertical = true,
                    TextRefs = new[] {
                        _standardText,
                        new UnitTextReference { Label = "AnalysisCategory(OtherText)", TextGroupId = "othertextgroupid", TextId = "othertextid" },
                        new UnitTextReference { Label = "AnalysisCategory(Value)", Table = "portal_stat_category_value", TextGroupId = "textgroupid", TextId = "textid" }
                    }
                },
                new UnitInfo(UnitType.AnalysisChartType, false, "Chart Type", true, true) {
                    Table = "portal_stat_charttype", NameCol = "name", IdCol = "statcharttypeid",
                    TextRefs = new[] { _standardText }
                },
                new UnitInfo(UnitType.AnalysisFunction, false, "Analysis Function", true, true) {
                    Table = "portal_stat_function", NameCol = "name", IdCol = "statfunctionid"
                },
                new UnitInfo(UnitType.Button, false, "Button", true, true) {
                    Table = "portal_directbuttons", NameCol = "name", IdCol = "directbuttonid", HasVertical = true,
                    TextRefs = new[] { _standardText }
                },
                new UnitInfo(UnitType.Expand, false, "Expand", true, true) {
                    Table = "portal_tableconfig", NameCol = "expandname", IdCol = "expandid", HasVertical = true
                },
                new UnitInfo(UnitType.FieldControl, true, "Field Control", true, true) {
                    Table = "portal_fieldgroup_control", IdCol = "fieldconfigid", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference {
                            // The label text sits in a different table from the unit's own table.
                            // Link holds four strings that alternate a column name with a table
                            // name: fieldconfigid to portal_fieldgroup_control, then groupid to
                            // portal_fieldgroup. This chains the entry table back through the
                            // control table to the group table.
                            Label = "FieldControl(Label)", Table = "portal_fieldgroup_entry",
                            Link = new[] { "fieldconfigid", "portal_fieldgroup_control", "groupid", "portal_fieldgroup" },
                            TextGroupId = "labeltextgroupid", TextId = "labeltextid"
                        },
                        new UnitTextReference { Label = "FieldControl(Tabs)", Table = "portal_tabs", TextGroupId = "textgroupid", TextId = "textid" }
                    }
                },
                new UnitInfo(UnitType.FieldGroup, false, "Field Group", true, true) {
                    Table = "portal_fieldgroup", NameCol = "name", IdCol = "groupid", HasVertical = true
                },
                new UnitInfo(UnitType.FieldLabel, false, "Field Label", true, true) {
                    Table = "portal_field_label", NameCol = "tableid", IdCol = "tableid", HasVertical = true,
                    TextRefs = new[] { _standardText }
                },
                new UnitInfo(UnitType.Filter, true, "Filter", true, true),
                new UnitInfo(UnitType.Form, false, "Form", true, true) {
                    Table = "PORTAL_FORM", NameCol = "form_name", IdCol = "form_id", HasVertical = true
                },
                new UnitInfo(UnitType.Header, true, "Header", true, true) {
                    Table = "portal_header", IdCol = "headerid", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference { TextGroupId = "textgroupid", TextId = "textid" },
                        new UnitTextReference { Label = "Header(Infoareas)", Table = "portal_header_infoareas", TextGroupId = "textgroupid", TextId = "textid" },
                        new UnitTextReference { Label = "Header(Links)", Table = "portal_header_links", TextGroupId = "textgroupid", TextId = "textid" }
                    }
                },
                new UnitInfo(UnitType.HeaderGroup, false, "Header Group", true, true) {
                    Table = "portal_headergroup", NameCol = "name", IdCol = "headergroupid", HasVertical = true
                },
                new UnitInfo(UnitType.Image, false, "Image", true, true) {
                    Table = "portal_images", NameCol = "name", IdCol = "imageid",
                    TextRefs = new[] { _standardText }
                },
                new UnitInfo(UnitType.InfoAreaName, false, "Info Area Label", true, true) {
                    Table = "portal_infoareas", NameCol = "tableid", IdCol = "tableid", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference { Label = "InfoAreaName(Single)", TextGroupId = "singulartextgroupid", TextId = "singulartextid" },
                        new UnitTextReference { Label = "InfoAreaName(Plural)", TextGroupId = "pluraltextgroupid", TextId = "pluraltextid" }
                    }
                },
                new UnitInfo(UnitType.Mask, false, "Legacy Form", true, false) {
                    Table = "portal_mask", NameCol = "maskname", IdCol = "maskid", HasVertical = true,
                    TextRefs = new[] {
                        _standardText,
                        new UnitTextReference { Label = "Form(Cell)", Table = "portal_mask_cell", TextGroupId = "textgroupid", TextId = "textid" },
                        new UnitTextReference { Label = "Form(Tab)", Table = "portal_mask_tab", TextGroupId = "labeltextgroupid", TextId = "labeltextid" }
                    }
                },
                new UnitInfo(UnitType.LinkName, false, "Link Name", false, true) {
                    Table = "portal_relationnames", IdCol = "relationnameid", HasVertical = true,
                    TextRefs = new[] { _standardText }
                },
                new UnitInfo(UnitType.MenuItem, false, "Menu Item", true, true) {
                    Table = "portal_menuitem", NameCol = "label", IdCol = "menuid", HasVertical = true,
                    TextRefs = new[] {
                        _standardText,
                        new UnitTextReference { Label = "Menu(Headline)", Table = "portal_menu", TextGroupId = "headline_textgroupid", TextId = "headline_textid" }
                    }
                },
                new UnitInfo(UnitType.Process, true, "Process", true, true) {
                    Table = "portal_proc", NameCol = "name", IdCol = "proc_id", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference { Label = "Process.HelpText", TextGroupId = "helptextgroupid", TextId = "helptextid" }
                    }
                },
                new UnitInfo(UnitType.ProcessAsk, false, "Process Ask", true, true) {
                    Table = "portal_wizardask", NameCol = "wizardaskname", IdCol = "wizardaskid", HasVertical = true
                },
                new UnitInfo(UnitType.ProcessStep, false, "Process Step", true, true) {
                    Table = "portal_proc_step", NameCol = "name", IdCol = "proc_step_id", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference { Label = "ProcessStep.HelpText", TextGroupId = "helptextgroupid", TextId = "helptextid" }
                    }
                },
                new UnitInfo(UnitType.Query, false, "Query", true, true) {
                    Table = "portal_query", NameCol = "name", IdCol = "queryid", HasVertical = true
                },
                new UnitInfo(UnitType.QuickSearch, false, "Quick Search", true, false) {
                    Table = "portal_quicksearch", IdCol = "quicksearchid", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference { Table = "portal_quicksearch_entry", TextGroupId = "textgroupid", TextId = "textid" }
                    }
                },
                new UnitInfo(UnitType.SearchAndList, false, "Search & List", true, true) {
                    Table = "portal_searchandlist", NameCol = "name", IdCol = "searchandlistid", HasVertical = true
                },
                new UnitInfo(UnitType.TableCaption, false, "Table Caption", true, true) {
                    Table = "portal_table_caption", NameCol = "tablecaptionname", IdCol = "tablecaptionid", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference { Label = "TableCaption(Prefix)", TextGroupId = "prefixtextgroupid", TextId = "prefixtextid" },
                        new UnitTextReference { Label = "TableCaption(Format)", TextGroupId = "formattextgroupid", TextId = "formattextid" },
                        new UnitTextReference { Label = "TableCaption(Special)", Table = "portal_tc_special", TextGroupId = "formattextgroupid", TextId = "formattextid" }
                    }
                },
                new UnitInfo(UnitType.TreeView, false, "Tree View", true, true) {
                    Table = "portal_treeview", NameCol = "treeviewname", IdCol = "treeviewid", HasVertical = true
                },
                new UnitInfo(UnitType.TextGroup, false, "Textgroup", true, false) {
                    Table = "portal_textgroup", NameCol = "name", IdCol = "textgroupid", HasVertical = true
                },
                new UnitInfo(UnitType.Text, true, "Text", true, false) {
                    Table = "portal_text", IdCol = "textid", HasVertical = true
                },
                new UnitInfo(UnitType.Timeline, false, "Timeline", true, true) {
                    Table = "portal_timeline", NameCol = "name", IdCol = "timelineid", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference { Table = "portal_timeline_infoarea", TextGroupId = "textgroupid", TextId = "textid" }
                    }
                },
                new UnitInfo(UnitType.WebconfigLayout, false, "Web Configuration Layout", true, true) {
                    Table = "portal_webconfig_layout", NameCol = "name", IdCol = "webconfiglayoutid", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference { Table = "portal_webconfig_tab", TextGroupId = "textgroupid", TextId = "textid" }
                    }
                },
                new UnitInfo(UnitType.WebConfigurationParameter, false, "Web Configuration Parameter", true, true) {
                    Table = "portal_webconfig", NameCol = "name", IdCol = "webconfigid", HasVertical = true,
                    TextRefs = new[] {
                        _standardText,
                        new UnitTextReference { Label = "WebConfigParameter(Option)", Table = "portal_webconfig_option", TextGroupId = "textgroupid", TextId = "textid" }
                    }
                },
                new UnitInfo(UnitType.WebConfigurationValue, false, "Web Configuration Value", true, true) {
                    Table = "portal_webconfig_value", NameCol = "name", IdCol = "webconfigvalueid", HasVertical = true
                },
                new UnitInfo(UnitType.Script, false, "Script", true, true) {
                    Table = "portal_controllerscripts", NameCol = "scriptname", IdCol = "controllerscriptid", HasVertical = true
                },
                new UnitInfo(UnitType.Documents, false, "Documents", true, true) {
                    Table = "portal_docs_group", NameCol = "name", IdCol = "docgroupid", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference {
                            // The texts are read from portal_docs rather than from the group
                            // table. The two-element Link pairs the column docgroupid with the
                            // table portal_docs_group, the table this Documents entry names as its
                            // own.
                            Table = "portal_docs",
                            Link = new[] { "docgroupid", "portal_docs_group" },
                            TextGroupId = "textgroupid", TextId = "textid"
                        }
                    }
                },
                new UnitInfo(UnitType.GenericControl, false, "Legacy Form Control", true, true) {
                    Table = "portal_generic_control", NameCol = "controlname", IdCol = "genericcontrolid", HasVertical = true
                },
                new UnitInfo(UnitType.Wizard, false, "Legacy Wizard", true, true) {
                    Table = "portal_wizard", NameCol = "name", IdCol = "wizardid", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference { TextGroupId = "headlinetextgroupid", TextId = "headlinetextid" }
                    }
                },
                new UnitInfo(UnitType.WizardStep, false, "Legacy Wizard Step", true, true) {
                    Table = "portal_wizardstep", NameCol = "name", IdCol = "wizardstepid", HasVertical = true,
                    TextRefs = new[] {
                        new UnitTextReference { Label = "WizardStep(DisplayText)", TextGroupId = "displaytextgroupid", TextId = "displaytextid" },
                        new UnitTextReference { Label = "WizardStep(Result)", Table = "portal_wizardevent", TextGroupId = "resulttextgroupid", TextId = "resulttextid" }
                    }
                },
                new UnitInfo(UnitType.ProcessContinue, false, "Legacy Process Continue", true, true) {
                    Table = "portal_wizcont", NameCol = "name", IdCol = "wizardcontinueid", HasVertical = true,
                    TextRefs = new[] {
                        _standardText,
                        new UnitTextReference { Label = "ProcessContinue(Option)", Table = "portal_wizcont_options", TextGroupId = "textgroupid", TextId = "textid" }
                    }
                },
                new UnitInfo(UnitType.AttributeList, false, "Legacy Attribute List", true, true) {
                    Table = "portal_attributelist", NameCol = "name", IdCol = "attributeid", HasVertical = true
                }
            };
        }

        /// <summary>
        /// Exposes the backing array itself through IList. Indexed assignment changes the shared
        /// catalog for every caller, while Add, Insert and Remove throw NotSupportedException
        /// because arrays have a fixed size.
        /// </summary>
        public static IList<UnitInfo> UnitTypes => _unitTypes;

        /// <summary>
        /// Deletes each unit on one shared connection and keeps going after a failure, so one bad
        /// unit does not stop the rest. Units deleted before a failure stay deleted; this method
        /// does not undo them. An empty sequence opens and disposes the connection and throws
        /// nothing.
        /// </summary>
        public static void DeleteUnits(IEnumerable<ConfigUnit> entities) {
            // Every DeleteUnit call reuses this connection. The using block disposes it on normal
            // exit and while the collected exception propagates.
            using (var con = Database.OpenConnection()) {
                // Stays null until the first failure. A run with no errors therefore never throws.
                ConfigurationException ex = null;
                // Holds pairs of objects for each failure: the exception text, then the unit that
                // failed. For example, if the second and fifth units fail, the list ends up as
                // [error2, unit2, error5, unit5].
                var failedUnits = new List<object>();
                // A null element reaches the try block and fails there with a
                // NullReferenceException. That is recorded like any other failure, with null as
                // the unit.
                foreach (var unit in entities) {
                    // The try covers both parsing the type name and the delete. A bad type name is
                    // reported the same way as a failed delete.
                    try {
                        // Enum.Parse is case-sensitive here. It throws ArgumentException for an
                        // unknown name and ArgumentNullException for null, and it also accepts
                        // numeric strings. DeleteUnit takes the id, vertical and config values in
                        // that order, which differs from the order some DAOs expect.
                        DeleteUnit(con, (UnitType)Enum.Parse(typeof(UnitType), unit.UnitType), unit.OriginId,
                            unit.VerticalId, unit.ConfigId);
                    }
                    catch (Exception e) {
                        // The exception is created lazily on the first failure. The list is
                        // attached by reference, so failures added later in the loop still appear
                        // in the same property.
                        if (ex == null) {
                            ex = new ConfigurationDatabaseException();
                            // The key "DeleteUnits" is what callers read to find the failure list.
                            // Renaming it breaks every consumer that looks it up.
                            ex.Properties.Add("DeleteUnits", failedUnits);
                        }
                        // ToString includes the exception type, message, stack trace and inner
                        // exceptions. This keeps DAO details that a plain message would lose.
                        failedUnits.Add(e.ToString());
                        failedUnits.Add(unit);
                    }
                }
                // Thrown only after every unit has been tried. It carries all the collected
                // failures in one exception instead of the first error alone.
                if (ex != null)
                    throw ex;
            }
        }

        /// <summary>
        /// Creates the matching DAO on the caller's connection and deletes one unit. Most types
        /// need only the id. InfoAreaName, FieldLabel and MenuItem also use configId and
        /// verticalId. Catalog types with no case here, such as Text, TextGroup, Mask, QuickSearch
        /// or Wizard, reach the default and throw NotSupportedException, which DeleteUnits records
        /// as a failure.
        /// </summary>
        private static void DeleteUnit(IDatabaseConnection con, UnitType unitType, int id, int verticalId, int configId) {
            switch (unitType) {
                case UnitType.FieldGroup:
                    DaoTools.CreateDao<FieldGroupDao>(con).Delete(id);
                    break;
                case UnitType.FieldControl:
                    DaoTools.CreateDao<FieldControlDao>(con).Delete(id);
                    break;
                case UnitType.HeaderGroup:
                    DaoTools.CreateDao<HeaderGroupDao>(con).Delete(id);
                    break;
                case UnitType.Query:
                    DaoTools.CreateDao<QueryDao>(con).Delete(id);
                    break;
                case UnitType.Filter:
                    DaoTools.CreateDao<FilterDao>(con).Delete(id);
                    break;
                case UnitType.SearchAndList:
                    DaoTools.CreateDao<SearchAndListDao>(con).Delete(id);
                    break;
                case UnitType.Expand:
                    DaoTools.CreateDao<ExpandDao>(con).Delete(id);
                    break;
                case UnitType.TreeView:
                    DaoTools.CreateDao<TreeViewDao>(con).Delete(id);
                    break;
                case UnitType.TableCaption:
                    DaoTools.CreateDao<TableCaptionDao>(con).Delete(id);
                    break;
                case UnitType.Image:
                    DaoTools.CreateDao<ImageDao>(con).Delete(id);
                    break;
                case UnitType.Button:
                    DaoTools.CreateDao<ButtonDao>(con).Delete(id);
                    break;
                case UnitType.Header:
                    DaoTools.CreateDao<HeaderDao>(con).Delete(id);
                    break;
                case UnitType.InfoAreaName:
                    // This delete is scoped: the DAO receives the config and vertical ids along
                    // with the id, in that order, not in the order of this method's parameters.
                    DaoTools.CreateDao<InfoAreaDao>(con).Delete(id, configId, verticalId);
                    break;
                case UnitType.FieldLabel:
                    // The id packs two numbers: the quotient and remainder by 1000000 go as the
                    // first two arguments. For example, 12003456 gives 12 and 3456. With a
                    // negative id, C# truncates toward zero, so -12003456 gives -12 and -3456.
                    DaoTools.CreateDao<FieldLabelDao>(con).Delete(id / 1000000, id % 1000000, configId, verticalId);
                    break;
                case UnitType.Script:
                    DaoTools.CreateDao<ScriptDao>(con).Delete(id);
                    break;
                case UnitType.ActionTemplate:
                    DaoTools.CreateDao<ActionTemplateDao>(con).Delete(id);
                    break;
                case UnitType.MenuItem:
                    // The menu DAO needs a hierarchy rather than the raw config and vertical ids.
                    // That hierarchy is looked up here for each menu item being deleted.
                    var hierarchy = ConfigurationTools.GetHierarchy(configId, verticalId);
                    DaoTools.CreateDao<MenuItemDao>(con).Delete(hierarchy, id);
                    break;
                case UnitType.Analysis:
                    DaoTools.CreateDao<AnalysisDao>(con).Delete(id);
                    break;
                case UnitType.AnalysisCategory:
                    DaoTools.CreateDao<AnalysisCategoryDao>(con).Delete(id);
                    break;
                case UnitType.AnalysisFunction:
                    DaoTools.CreateDao<AnalysisFunctionDao>(con).Delete(id);
                    break;
                case UnitType.AnalysisChartType:
                    DaoTools.CreateDao<AnalysisChartTypeDao>(con).Delete(id);
                    break;
                case UnitType.WebConfigurationParameter:
                    DaoTools.CreateDao<WebConfigParameterDao>(con).Delete(id);
                    break;
                case UnitType.WebconfigLayout:
                    DaoTools.CreateDao<WebConfigLayoutDao>(con).Delete(id);
                    break;
                case UnitType.WebConfigurationValue:
                    DaoTools.CreateDao<WebConfigParameterValueDao>(con).Delete(id);
                    break;
                case UnitType.ProcessAsk:
                    DaoTools.CreateDao<ProcessAskDao>(con).Delete(id);
                    break;
                case UnitType.Timeline:
                    DaoTools.CreateDao<TimelineDao>(con).Delete(id);
                    break;
                case UnitType.LinkName:
                    DaoTools.CreateDao<LinkDao>(con).Delete(id);
                    break;
                case UnitType.ProcessStep:
                    DaoTools.CreateDao<ProcessStepDao>(con).Delete(id);
                    break;
                case UnitType.Form:
                    DaoTools.CreateDao<FormDao>(con).Delete(id);
                    break;
                case UnitType.Process:
                    DaoTools.CreateDao<ProcessDao>(con).Delete(id);
                    break;
                default:
                    // Any value without an explicit case ends up here, including values that
                    // Enum.Parse produced from a numeric string.
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Compares the given string with the names of seven enum values using ordinary
        /// case-sensitive string equality. A null, a different casing or a numeric string returns
        /// false. This list is maintained separately from the catalog entries and from DeleteUnit.
        /// </summary>
        public static bool HasSubName(string unitType) {
            // ToString on an enum value yields its declared name. This check therefore follows the
            // enum member names and breaks silently if a member is renamed.
            return unitType == UnitType.FieldControl.ToString() ||
                unitType == UnitType.FieldLabel.ToString() ||
                unitType == UnitType.Filter.ToString() ||
                unitType == UnitType.Header.ToString() ||
                unitType == UnitType.Text.ToString() ||
                unitType == UnitType.AttributeList.ToString() ||
                unitType == UnitType.LinkName.ToString();
        }
    }
}
