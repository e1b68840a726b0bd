/*
 * Builds legacy form units from their entities as a tree of tabs, rows and cells. Labels are
 * resolved through TextTools, the attribute list through AttributeListService and each cell's
 * control class through FormControlService. Rows are shown, hidden or dropped according to their
 * process state. When a form is fetched as a unit, every form reachable through its child names is
 * also built, one generation at a time, and flattened into its Children. GetDependentUnits walks
 * that built tree and collects the names of the texts, controls, fields, queries, analyses, menus,
 * attribute list and child forms it refers to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.Units;

namespace update.Configuration.UnitServices
{
    [UnitService(typeof(ILegacyFormService), typeof(Contracts.LegacyForm), UnitType.Form)]
    sealed class LegacyFormService : UnitServiceBase<Contracts.LegacyForm>, ILegacyFormService
    {
        #region Construction

        public LegacyFormService()
            : base(UnitType.Form)
        {
        }

        #endregion

        #region UnitServiceBase Members

        public override IEnumerable<IUnitUid> GetUnitUids(UnitLookupOptions lookupOptions)
        {
            var forms = EntityHierarchy.GetEntities<Entities.LegacyForm>(Configuration, lookupOptions.ToEntityLookupOptions<Entities.LegacyForm>());

            // The query is lazy, so forms are read only when the caller enumerates the uids.
            return NamesToUids(from entity in forms
                               select entity.Name);
        }

        public override Contracts.LegacyForm GetUnit(IUnitName unitName, UnitLookupOptions scope)
        {
            // Units fetched here include their children. The child forms built inside
            // BuildChildren are built without their own children.
            return BuildForm(unitName.UnitName, scope, true);
        }

        public override IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
        {
            // Anything that is not already a LegacyForm is looked up through the configuration
            // hierarchy. Null is returned when no form can be found.
            var form = unit as Contracts.LegacyForm ?? GetUnit(unit, UnitLookupOptions.ConfigurationHierarchy);
            if (form == null)
                return null;

            var dependentUnits = new Units.UnitNameCollection();

            if (!String.IsNullOrEmpty(form.AttributeListName))
                UnitServiceTools.AddDependentAttributeList(dependentUnits, form.AttributeListName);

            // Children holds every descendant that BuildChildren found, not only direct children,
            // so grandchildren are added here as well.
            if (form.Children != null)
            {
                foreach (Contracts.LegacyForm child in form.Children)
                {
                    UnitServiceTools.AddDependentUnit(dependentUnits, UnitType.Form, child.Name);
                }
            }

            if (form.Tabs != null)
            {
                var config = Configuration;

                foreach (Contracts.LegacyFormTab tab in form.Tabs)
                {
                    if (tab.Rows == null)
                        continue;

                    foreach (Contracts.LegacyFormRow row in tab.Rows)
                    {
                        if (row.Cells == null)
                            continue;

                        foreach (Contracts.LegacyFormCell cell in row.Cells)
                        {
                            // Every cell contributes its label text and its control class name,
                            // whatever its field type. Only the types in the switch add more.
                            UnitServiceTools.AddDependentText(config, dependentUnits, cell.Label);
                            UnitServiceTools.AddDependentUnit(dependentUnits, UnitType.FormControl, cell.ControlClassName);

                            // Types 11 to 13, and any type not listed, add nothing further. The
                            // combobox types parse the cell function for a field. The link types
                            // take the first function part as the name of a query, an analysis or
                            // a menu.
                            switch (cell.FieldType)
                            {
                                case 11: // ctypAddedfield
                                case 12: // ctypAddFunc,
                                case 13: // ctypText
                                    break;

                                case 2: // ctypCombobox
                                case 9: // ctypTreeFolderCombobox
                                case 10: // ctypTreeWrapCombobox
                                    AddComboDependencies(dependentUnits, cell);
                                    break;

                                case 14: // ctypQueryLink
                                    AddQueryDependencies(dependentUnits, cell);
                                    break;
                                    
                                case 15: // ctypAnalysisGrid
                                    AddAnalysisDependencies(dependentUnits, cell);
                                    break;

                                case 16: // ctypMenuLink
                                    AddMenuLinkDependencies(dependentUnits, cell);
                                    break;
                            }
                        }
                    }
                }
            }

            return dependentUnits;
        }

        #endregion

        #region Implementation helpers

        /// <summary>
        /// Requires at least three semicolon-separated parts and a first part of CAT. For example,
        /// a Func of CAT;Company;4 adds field Company with number 4, while CAT;Company adds
        /// nothing. The number is parsed with the current culture, and a non-numeric third part
        /// makes Convert.ToInt32 throw a FormatException.
        /// </summary>
        static void AddComboDependencies(Units.UnitNameCollection dependentUnits, Contracts.LegacyFormCell cell)
        {
            if (String.IsNullOrEmpty(cell.Func))
                return;

            string[] splitFunc = cell.Func.Split(';');
            if (splitFunc.Length < 3)
                return;

            if (splitFunc[0] == "CAT")
            {
                UnitServiceTools.AddDependentField(dependentUnits, splitFunc[1], Convert.ToInt32(splitFunc[2], CultureInfo.CurrentCulture));
            }
        }

        static void AddQueryDependencies(Units.UnitNameCollection dependentUnits, Contracts.LegacyFormCell cell)
        {
            if (String.IsNullOrEmpty(cell.Func))
                return;

            string[] splits = cell.Func.Split(';');
            // Split always yields at least one part, so the test that matters is the empty first
            // part. A Func of ;abc therefore adds no query.
            if (splits.Length >= 1 && !String.IsNullOrEmpty(splits[0]))
            {
                UnitServiceTools.AddDependentQuery(dependentUnits, splits[0]);
            }
        }

        static void AddAnalysisDependencies(Units.UnitNameCollection dependentUnits, Contracts.LegacyFormCell cell)
        {
            if (String.IsNullOrEmpty(cell.Func))
                return;

            string[] splits = cell.Func.Split(';');
            // Follows the same rule as queries: the first part names the analysis, and an empty
            // first part adds nothing.
            if (splits.Length >= 1 && !String.IsNullOrEmpty(splits[0]))
            {
                UnitServiceTools.AddDependentAnalysis(dependentUnits, splits[0]);
            }
        }

        static void AddMenuLinkDependencies(Units.UnitNameCollection dependentUnits, Contracts.LegacyFormCell cell)
        {
            if (String.IsNullOrEmpty(cell.Func))
                return;

            string[] splits = cell.Func.Split(';');
            // The first part names the menu, and an empty first part is skipped.
            if (splits.Length >= 1 && !String.IsNullOrEmpty(splits[0]))
            {
                UnitServiceTools.AddDependentMenu(dependentUnits, splits[0]);
            }
        }

        /// <summary>
        /// Works breadth-first over generations. Each pass builds the forms named in the current
        /// list, without their own children, and gathers their child names into the next list. The
        /// loop ends when a pass yields no names. The map of built forms, the list of missing names
        /// and the skip of the root's own name make each name be looked up at most once. A cycle
        /// such as A to B to A therefore ends after two passes.
        /// </summary>
        ICollection<Contracts.LegacyForm> BuildChildren(Contracts.LegacyForm form, EntityLookupOptions<Entities.LegacyForm> childLookupOptions)
        {
            var map = new Dictionary<string, Contracts.LegacyForm>();
            var missingChildren = new List<string>();

            IList<string> nextChildNames;
            for (IList<string> childNames = form.GetChildFormNames();
                 childNames != null;
                 childNames = nextChildNames)
            {
                var scannedForms = new List<string>();

                foreach (string childName in childNames)
                {
                    // Only the part before the first semicolon names the form, so Detail;x looks
                    // up Detail. A name without a semicolon is used whole.
                    string[] splits = childName.Split(';');
                    string trimmedName = (splits.Length > 1) ? splits[0] : childName;

                    if (trimmedName == form.Name || map.ContainsKey(trimmedName) || missingChildren.Contains(trimmedName))
                        continue;

                    Contracts.LegacyForm childForm = BuildForm(trimmedName, childLookupOptions, false);
                    if (childForm == null)
                    {
                        missingChildren.Add(trimmedName);
                    }
                    else
                    {
                        map.Add(trimmedName, childForm);

                        // Grandchild names are queued untrimmed and only once per pass. The next
                        // pass trims them and skips those already built or missing.
                        IList<string> grandChildren = childForm.GetChildFormNames();
                        if (grandChildren != null && grandChildren.Count > 0)
                        {
                            foreach (string grandChild in grandChildren)
                            {
                                if (scannedForms.Contains(grandChild))
                                    continue;
                                scannedForms.Add(grandChild);
                            }
                        }
                    }
                }

                // An empty list becomes null, which is the loop's stop condition.
                nextChildNames = scannedForms.Count > 0 ? scannedForms : null;
            }

            // Callers get null rather than an empty collection when no child form exists.
            return (map.Count > 0) ? map.Values : null;
        }

        /// <summary>
        /// childLookupOptions are used only for children, and only when includeChildren is true.
        /// </summary>
        internal Contracts.LegacyForm BuildForm(Entities.LegacyForm entity, EntityLookupOptions<Entities.LegacyForm> childLookupOptions, bool includeChildren)
        {
            var config = Configuration;

            // Build base form data
            var form = new Contracts.LegacyForm
                       {
                           FormType = entity.FormType,
                           Height = entity.Height,
                           Hook = entity.HookFunction,
                           Label = TextTools.BuildTextEntry(config, entity.LabelTextGroupId, entity.LabelTextId),
                           Width = entity.Width,
                           Name = entity.Name
                       };

            UnitTools.Init(form, config, UnitType.Form, entity);

            // Get attribute list name
            form.AttributeListName = entity.AttributeListName;
            if (!String.IsNullOrEmpty(form.AttributeListName))
            {
                form.AttributeList = AttributeListService.BuildAttributeList(config, form.AttributeListName);
            }

            // Build tabs
            var entityTabs = entity.Tabs;
            if (entityTabs != null && entityTabs.Count > 0)
            {
                // Tabs map one to one onto entity tabs, so a fixed-size array fits. Rows use a
                // list instead because some entity rows are dropped.
                form.Tabs = new Contracts.LegacyFormTab[entityTabs.Count];
                for (int i = 0; i < form.Tabs.Length; ++i)
                {
                    var entityTab = entityTabs[i];
                    var tab = new Contracts.LegacyFormTab
                        {
                            Attributes = entityTab.Attributes,
                            Options = entityTab.Options,
                            Label = TextTools.BuildTextEntry(config, entityTab.LabelTextGroupId, entityTab.LabelTextId),
                            TabId = entityTab.FormTabId
                        };

                    // Build rows
                    var entityRows = entityTab.Rows;
                    if (entityRows != null && entityRows.Count > 0)
                    {
                        var rowList = new List<Contracts.LegacyFormRow>();
                        foreach (var entityRow in entityRows)
                        {
                            // Get the process state and set the visibility accordingly
                            var isHidden = false;
                            // Rows outside any process, those with a negative ProcessId, are
                            // always shown with state Queued.
                            var mode = ProcessState.Queued;
                            // Inside a process, the state comes from the entity and the hide
                            // option is read. If the invert option is set, ProcessTools.Not flips
                            // the state before the switch decides.
                            if (entityRow.ProcessId >= 0)
                            {
                                mode = entityRow.GetEntityState(Services);
                                isHidden = (entityRow.ProcessOptions & Entities.LegacyFormRow.ProcessOptionHide) != 0;
                                if ((entityRow.ProcessOptions & Entities.LegacyFormRow.ProcessOptionInvert) != 0)
                                {
                                    mode = ProcessTools.Not(mode);
                                }

                                // Pending removal drops the row unless the hide option is set, in
                                // which case the row is kept but hidden. Queued or pending
                                // addition shows the row and clears the hide option. Any other
                                // state keeps the row with the hide option as read. The continue
                                // applies to the enclosing foreach, not the switch. For example, a
                                // row pending removal with the hide option is kept with IsHidden
                                // true, while the same row without it is left out.
                                switch (mode)
                                {
                                    case ProcessState.PendingForRemove:
                                        if (isHidden)
                                            break; // Include entry if hidden, but set hidden attribute
                                        continue;

                                    case ProcessState.Queued:
                                    case ProcessState.PendingForAdd:
                                        isHidden = false;
                                        break;

                                    default:
                                        break; // Include entry
                                }
                            }

                            // State holds the possibly inverted mode, which is the one that
                            // decided visibility.
                            var row = new Contracts.LegacyFormRow
                                      {
                                          Attributes = entityRow.Attributes,
                                          RowId = entityRow.FormRowId,
                                          State = mode,
                                          IsHidden = isHidden
                                      };

                            // Build cells
                            var entityCells = entityRow.Cells;
                            if (entityCells != null && entityCells.Count > 0)
                            {
                                row.Cells = new Contracts.LegacyFormCell[entityCells.Count];
                                for (int n = 0; n < row.Cells.Length; ++n)
                                {
                                    var entityCell = entityCells[n];
                                    var cell = new Contracts.LegacyFormCell
                                               {
                                                   AddInfo1 = entityCell.AdditionalInfo1,
                                                   AddInfo2 = entityCell.AdditionalInfo2,
                                                   Attributes = entityCell.Attributes,
                                                   CellId = entityCell.FieldId,
                                                   ColSpan = entityCell.ColSpan,
                                                   ControlClassName = entityCell.FormControlName,
                                                   FieldType = entityCell.FieldType,
                                                   Flags = entityCell.Flags,
                                                   Func = entityCell.Function,
                                                   Hook = entityCell.HookFunction,
                                                   ItemAttributes = entityCell.ItemAttributes,
                                                   Label = TextTools.BuildTextEntry(config, entityCell.LabelTextGroupId, entityCell.LabelTextId),
                                                   QueryString = entityCell.UriArgument,
                                                   ValueName = entityCell.ValueName
                                               };

                                    // Control classes are resolved through the configuration
                                    // hierarchy, whatever scope the form itself was looked up in.
                                    // A cell without a class name gets a null ControlClass.
                                    cell.ControlClass = !String.IsNullOrEmpty(cell.ControlClassName)
                                                        ? FormControlService.BuildFormControl(config, cell.ControlClassName, UnitLookupOptions.ConfigurationHierarchy)
                                                        : null;

                                    row.Cells[n] = cell;
                                }
                            }

                            rowList.Add(row);
                        }

                        tab.Rows = rowList.ToArray();
                    }

                    form.Tabs[i] = tab;
                }
            }

            // Build children
            if (includeChildren)
            {
                ICollection<Contracts.LegacyForm> children = BuildChildren(form, childLookupOptions);
                // Both a null and an empty result leave Children null, so an empty array never
                // appears.
                if (children != null && children.Count > 0)
                {
                    form.Children = children.ToArray();
                }
                else
                {
                    form.Children = null;
                }
            }
            else
            {
                form.Children = null;
            }

            return form;
        }

        Contracts.LegacyForm BuildForm(string formName, UnitLookupOptions scope, bool includeChildren)
        {
            // The converted options serve both for this form and for the lookup of its children.
            return BuildForm(formName, scope.ToEntityLookupOptions<Entities.LegacyForm>(), includeChildren);
        }

        Contracts.LegacyForm BuildForm(string formName, EntityLookupOptions<Entities.LegacyForm> scope, bool includeChildren)
        {
            Entities.LegacyForm entity;
            // Returns null both when the lookup fails and when it succeeds without an entity.
            if (!EntityHierarchy.TryGetByName(Configuration, formName, scope, out entity))
                return null;

            return (entity != null) ? BuildForm(entity, scope, includeChildren) : null;
        }

        #endregion
    }
}
