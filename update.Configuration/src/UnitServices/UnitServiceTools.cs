/*
 * Extension helpers add the names of the units another unit depends on to a UnitNameCollection.
 * Each helper picks a UnitType and builds a one- or two-part UnitName through AddDependentUnit,
 * which skips empty names, so callers can pass optional values without checking them. Texts are
 * resolved to their text group's name first, and query tables and filter conditions are walked
 * recursively so that every info area and field they use is collected.
 */
namespace update.Configuration.UnitServices
{
    using System;
    using update.Configuration.Contracts;
    using update.Configuration.Entities;
    using update.Configuration.Lib;
    using update.Configuration.Units;
    using TextGroup = update.Configuration.Entities.TextGroup;

    /// <summary>
    /// Helper methods to collect the units a unit depends on.
    /// </summary>
    internal static class UnitServiceTools
    {
        /// <summary>
        /// Shared by every AddDependentText call: text groups are looked up in the given
        /// configuration or its parents.
        /// </summary>
        private static readonly EntityLookupOptions<TextGroup> _defaultTextGroupEntityLookupOptions = new EntityLookupOptions<TextGroup>(EntityLookupScope.ThisOrParentConfiguration);

        public static void AddDependentQuery(this UnitNameCollection units, string queryName)
        {
            AddDependentUnit(units, UnitType.Query, queryName);
        }

        public static void AddDependentAnalysis(this UnitNameCollection units, string analysisName)
        {
            AddDependentUnit(units, UnitType.Analysis, analysisName);
        }

        public static void AddDependentFilter(this UnitNameCollection units, string filterName)
        {
            AddDependentUnit(units, UnitType.Filter, filterName);
        }

        public static void AddDependentField(this UnitNameCollection units, string infoAreaId, int fieldId)
        {
            // Negative field ids are skipped without adding anything.
            if (fieldId < 0)
            {
                return;
            }
            // The field becomes a two-part name, for example info area "FI" with field 12 gives
            // the parts "FI" and "12".
            AddDependentUnit(units, UnitType.Field, infoAreaId, fieldId.ToString());
        }

        public static void AddDependentText(IConfiguration config, UnitNameCollection units, TextEntry textEntry)
        {
            if (textEntry == null) return;

            TextGroup textGroup;
            // The entry stores only the text group id, so the group is looked up to get its name.
            // If no group is found, nothing is added. The text id becomes the second part of the
            // name.
            if (!EntityHierarchy.TryGetById<TextGroup>(config, textEntry.TextUid.TextGroupId, _defaultTextGroupEntityLookupOptions, out textGroup))
            {
                return;
            }
            AddDependentUnit(units, UnitType.Text, textGroup.Name, textEntry.TextUid.TextId.ToString());
        }

        public static void AddDependentMenu(this UnitNameCollection units, string menuLabel)
        {
            if (!String.IsNullOrEmpty(menuLabel))
            {
                AddDependentUnit(units, UnitType.Menu, menuLabel);
            }
        }

        public static void AddDependentAttributeList(this UnitNameCollection units, string name, string infoAreaId = null)
        {
            // Without an info area the name has one part; with one, the info area id becomes the
            // second part.
            if (String.IsNullOrEmpty(infoAreaId))
            {
                AddDependentUnit(units, UnitType.AttributeList, name);
                return;
            }
            AddDependentUnit(units, UnitType.AttributeList, name, infoAreaId);
         }

        public static void AddDependentImage(this UnitNameCollection units, update.Configuration.Contracts.Image image)
        {
            if (image == null)
            {
                return;
            }
            AddDependentUnit(units, UnitType.Image, image.Name);
        }

        public static void AddDependentInfoArea(this UnitNameCollection units, string infoAreaId)
        {
            AddDependentUnit(units, UnitType.InfoArea, infoAreaId);
        }

        public static void AddDependentFormat(this UnitNameCollection units, string formatType, string formatName)
        {
            // Both parts are required; an empty format type or name adds nothing.
            AddDependentUnit(units, UnitType.Format, formatType, formatName);
        }

        public static void AddDependentHeaderGroup(this UnitNameCollection units, string headerGroupName)
        {
            AddDependentUnit(units, UnitType.HeaderGroup, headerGroupName);
        }

        public static void AddDependentFieldGroup(this UnitNameCollection units, string fieldGroupName)
        {
            AddDependentUnit(units, UnitType.FieldGroup, fieldGroupName);
        }

        public static void AddDependentTableCaption(this UnitNameCollection units, string tableCaptionName)
        {
            AddDependentUnit(units, UnitType.TableCaption, tableCaptionName);
        }

        public static void AddDependentAction(this UnitNameCollection units, update.Configuration.Contracts.Action action)
        {
            if (action == null) return;
            // The action is recorded by its template name.
            AddDependentUnit(units, UnitType.Action, action.TemplateName);
        }

        public static void AddDependentUnit(this UnitNameCollection units, UnitType unitType, string name)
        {
            // Null or empty names are skipped, so optional references add nothing.
            if (String.IsNullOrEmpty(name)) return;
            units.Add(UnitName.Create(unitType, name));
        }

        public static void AddDependentUnit(this UnitNameCollection units, UnitType unitType, string name, string subName)
        {
            if (String.IsNullOrEmpty(name)) return;
            // Both parts must be non-empty, otherwise nothing is added.
            if (String.IsNullOrEmpty(subName)) return;
            units.Add(UnitName.Create(unitType, name, subName));
        }

        public static void AddDependentObjectsFromCondition(String infoArea, FilterNode filterNode, UnitNameCollection units, IConfiguration config)
        {
            // Expression nodes add their field, link nodes recurse into each child and negation
            // nodes recurse into their single child. Any other node type, including null, adds
            // nothing. All fields are resolved against the same info area.
            FilterExpressionNode conditionTree = filterNode as FilterExpressionNode;
            if (conditionTree != null)
            {
                if (conditionTree.FieldId >= 0)
                {
                    AddDependentField(units, infoArea, conditionTree.FieldId);
                }
            }
            else
            {
                FilterLinkNode filterJunction = filterNode as FilterLinkNode;
                if (filterJunction != null)
                {
                    foreach (FilterNode filterChildNode in filterJunction.Children)
                    {
                        AddDependentObjectsFromCondition(infoArea, filterChildNode, units, config);
                    }
                }
                else
                {
                    FilterNegationNode filterNegationNode = filterNode as FilterNegationNode;
                    if (filterNegationNode != null)
                    {
                        AddDependentObjectsFromCondition(infoArea, filterNegationNode.ChildFilter, units, config);
                    }
                }
            }
        }

        public static void AddDependentObjectsFromQueryTable(QueryNode queryNode, UnitNameCollection units, IConfiguration config)
        {
            // Each node adds its own info area, then its children are walked depth first, so a
            // nested table adds its info area as well.
            AddDependentInfoArea(units, queryNode.InfoAreaId);
            if (queryNode.Children != null && queryNode.Children.Length > 0)
            {
                foreach (QueryNode ichild in queryNode.Children)
                {
                    AddDependentObjectsFromQueryTable(ichild, units, config);
                }
            }
            // The filter's fields are attributed to this node's info area, not the parent's.
            if (queryNode.Filter != null)
            {
                AddDependentObjectsFromCondition(queryNode.InfoAreaId, queryNode.Filter, units, config);
            }
        }
    }
}
