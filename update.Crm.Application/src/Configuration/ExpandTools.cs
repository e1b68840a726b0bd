using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Filter = update.Crm.Filters.Filter;
using FieldRights = update.Crm.Core.Contracts.RightsFlags;

namespace update.Crm.Configuration
{
    /// <summary>
    /// Provides methods for operants on <see cref="Expand"/> configurations.
    /// </summary>
    public static class ExpandTools
    {
        /// <summary>
        /// Gets the expand configuration. Throws an exception if no configuration could be found.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="uid">The uid of the entity the configuration is needed for.</param>
        /// <param name="expandName">Name of the expand config if defined. Can be "content ids" which equates to several config names.</param>
        /// <param name="values">All filled entity values.</param>
        /// <returns></returns>
        [NotNull]
        public static Expand GetExpandConfiguration([NotNull] IServiceLocator services, RecordUid uid, string expandName = null, IBusinessObject values = null)
        {
            return GetExpandConfiguration(services, uid, expandName, values, UnitLookupOptions.ConfigurationHierarchy);
        }

        /// <summary>
        /// Gets the expand configuration. Throws an exception if no configuration could be found.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="uid">The uid of the entity the configuration is needed for.</param>
        /// <param name="expandName">Name of the expand config if defined. Can be "content ids" which equates to several config names.</param>
        /// <param name="values">All filled entity values.</param>
        /// <param name="unitLookupOptions">Determines which configuration to search</param>
        /// <returns></returns>
        [NotNull]
        public static Expand GetExpandConfiguration([NotNull] IServiceLocator services, RecordUid uid, string expandName, IBusinessObject values, UnitLookupOptions unitLookupOptions)
        {
            var names = UnitTools.GetUnitNames(services, uid, expandName);
            // Only this path builds a fallback from a field group of the same name. The Try
            // variants return null instead.
            var config = TryGetExpandConfiguration(services, uid, names, values, unitLookupOptions, buildFallback: true);
            if (config == null)
            {
                throw new ConfigurationUnitNotFoundException(string.Format(CultureInfo.InvariantCulture, "Failed to get expand configuration! Tried the following names '{0}'.", names.Join(',')));
            }
            return config;
        }

        /// <summary>
        /// Gets the expand configuration. Returns <c>null</c> if no configuration was found.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="uid">The uid of the entity the configuration is needed for.</param>
        /// <param name="expandName">Name of the expand config if defined. Can be "content ids" which equates to several config names.</param>
        /// <param name="values">All filled entity values.</param>
        /// <returns></returns>
        [CanBeNull]
        public static Expand TryGetExpandConfiguration([NotNull] IServiceLocator services, RecordUid uid, string expandName = null, IBusinessObject values = null)
        {
            var names = UnitTools.GetUnitNames(services, uid, expandName);
            return TryGetExpandConfiguration(services, uid, names, values, UnitLookupOptions.ConfigurationHierarchy, buildFallback: false);
        }

        /// <summary>
        /// Gets the expand configuration. Returns <c>null</c> if no configuration was found.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="uid">The uid of the entity the configuration is needed for.</param>
        /// <param name="expandName">Name of the expand config if defined. Can be "content ids" which equates to several config names.</param>
        /// <param name="values">All filled entity values.</param>
        /// <param name="unitLookupOptions">Determines which configuration to search</param>
        /// <returns></returns>
        [CanBeNull]
        public static Expand TryGetExpandConfiguration([NotNull] IServiceLocator services, RecordUid uid, string expandName, IBusinessObject values, UnitLookupOptions unitLookupOptions)
        {
            var names = UnitTools.GetUnitNames(services, uid, expandName);
            return TryGetExpandConfiguration(services, uid, names, values, unitLookupOptions, buildFallback: false);
        }

        /// <summary>
        /// Gets the expand configuration. Returns <c>null</c> if no configuration was found.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="uid">The uid of the entity the configuration is needed for.</param>
        /// <param name="expandNames">List of names for expand config to search in order. Wild cards are not not replaced. All names not found are skipped. </param>
        /// <returns></returns>
        [CanBeNull]
        public static Expand TryGetExpandConfiguration([NotNull] IServiceLocator services, RecordUid uid, [NotNull] IList<string> expandNames)
        {
            // This overload takes the names literally, unlike the others, which expand them
            // through UnitTools.GetUnitNames.
            if (expandNames == null)
            {
                throw new ArgumentNullException("expandNames");
            }

            return TryGetExpandConfiguration(services, uid, expandNames, null, UnitLookupOptions.ConfigurationHierarchy, buildFallback: false);
        }

        [CanBeNull]
        private static Expand TryGetExpandConfiguration(IServiceLocator services, RecordUid uid, IList<string> expandNames, IBusinessObject values, UnitLookupOptions unitLookupOptions, bool buildFallback)
        {
            var session = services.Get<IConfigurationSession>();
            var expand = session.GetFirstUnit<Expand>(expandNames, unitLookupOptions);
            if (expand == null)
            {
                if (!buildFallback)
                {
                    return null;
                }

                // fallback 1 : find fieldgroup for name and create expand config
                var fieldGroup = session.GetFirstUnit<FieldGroup>(expandNames, unitLookupOptions);
                if (fieldGroup == null)
                {
                    return null;
                }

                // The fallback reuses the field group name for the expand, field group and menu,
                // and it carries no conditions, so alternates are not applied.
                return new Expand { Name = fieldGroup.Name, FieldGroupName = fieldGroup.Name, MenuName = fieldGroup.Name };
            }

            // try to get fieldgroup from the expand name before the expand name found
            // needed for view-only expand configs
            var name = expand.Name;
            // Only the names ahead of the found expand are searched, so a field group that is
            // listed later in priority never overrides it. For example, with names A,B,C and an
            // expand found under B, only A is checked for a field group.
            var names = expandNames.TakeWhile(s => s != name);
            var fieldGroup2 = session.GetFirstUnit<FieldGroup>(names, unitLookupOptions);
            if (fieldGroup2 != null)
            {
                expand.FieldGroupName = fieldGroup2.Name;
            }

            return GetAlternates(services, uid, expand, values, unitLookupOptions);
        }

        [CanBeNull]
        private static Expand GetAlternates([NotNull] IServiceLocator services, RecordUid uid, Expand expand, IBusinessObject values, UnitLookupOptions unitLookupOptions)
        {
            if (expand == null)
            {
                return null;
            }

            var session = services.Get<IConfigurationSession>();
            var configNameTried = new Dictionary<string, Expand>
            {
                { expand.Name, expand }
            };

            // Each pass can switch to an alternate config whose own conditions lead further on. A
            // name already in the dictionary ends the loop, so a cycle such as A to B to A stops
            // at the second A and returns it.
            while (expand.Conditions != null && expand.Conditions.Length > 0)
            {
                // The record is read once, limited to the fields of the first config's conditions.
                // Alternates reached later only get their condition fields filled through
                // ReadNotSet when values were supplied by the caller.
                if (values == null && uid.IsValid)
                {
                    var conditionFields = expand.Conditions.Select(c => c.FieldId);
                    values = services.From(uid).Select(conditionFields).Execute();
                }
                else if (values != null && uid.IsValid)
                {
                    // apply the fieldvalue changed in memory as the fields in the filter might be the changed ones that are not saved yet
                    values.ReadNotSet(expand.Conditions.Select(c => c.FieldId));
                }

                // With no values and no valid uid the conditions cannot be evaluated, so the
                // current config is returned unchanged.
                if (values == null)
                {
                    return expand;
                }

                string expandName = ExpandTools.GetAlternateExpandName(services, values, expand);
                if (expandName == null)
                {
                    break;
                }

                Expand newExpand = session.GetUnit<Expand>(expandName, unitLookupOptions);
                if (newExpand == null)
                {
                    break;
                }

                // The expand is replaced before the repeat check, so a repeated name still returns
                // the newly loaded instance rather than the one stored earlier.
                expand = newExpand;

                // keep track of expand configs tried.
                // no need to try the ones tried already again.
                if (configNameTried.ContainsKey(newExpand.Name))
                {
                    break;
                }

                configNameTried.Add(newExpand.Name, newExpand);
            }

            return expand;
        }

        /// <summary>
        /// Gets a prioritized enumerable of names to use for an expand control.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="uid">The uid.</param>
        /// <param name="expandName">Name of the expand.</param>
        /// <returns></returns>
        [NotNull]
        public static IEnumerable<string> GetExpandNames([NotNull] IServiceLocator services, RecordUid uid, string expandName)
        {
            // A uid that is neither valid nor new carries no usable info area, and every fallback
            // name below depends on it.
            if (!uid.IsValid && !uid.IsNew)
            {
                throw new ArgumentException("At least property InfoAreaId must be set.", "uid");
            }

            var names = new List<string>();
            var baseInfoAreaId = uid.InfoAreaId.ToBaseInfoAreaId();
            var sameInfoArea = baseInfoAreaId == uid.InfoAreaId;
            string infoAreaId = null;
            if (uid.IsValid)
            {
                if (sameInfoArea)
                {
                    // if fromInfoAreadId is a base infoarea, check if we are dealing with a virtual instance
                    IBusinessObject bo = services.From(uid).UseInfoAreaReadMode(VirtualInfoAreaReadMode.StrongCheck).Execute();
                    if (bo != null)
                    {
                        if (bo.Uid.InfoAreaId != baseInfoAreaId)
                        {
                            infoAreaId = bo.Uid.InfoAreaId;
                        }
                    }
                }
                else
                {
                    infoAreaId = uid.InfoAreaId;
                }
            }
            else if (baseInfoAreaId != uid.InfoAreaId)
            {
                infoAreaId = uid.InfoAreaId;
            }

            if (!string.IsNullOrEmpty(expandName))
            {
                // Both ',' and ';' separate names. Each name keeps its position, so the earlier
                // names win in GetFirstUnit.
                foreach (string name in expandName.Split(new[] { ',', ';' }))
                {
                    // allow backwards % as escape
                    var n = name.Replace("$$", "%%");

                    // The virtual-id variant is added before the base-id variant, so a
                    // virtual-specific config takes priority over the base one.
                    if (n.Contains("%%"))
                    {
                        // insert virtual name if used with wildcard
                        if (infoAreaId != null)
                        {
                            names.Add(n.Replace("%%", infoAreaId));
                        }

                        // insert expand config without replacing wildcard
                        names.Add(n.Replace("%%", baseInfoAreaId));
                    }
                    else
                    {
                        // no wildcard used so insert without replacing
                        names.Add(name);
                    }
                }
            }

            if (infoAreaId != null)
            {
                names.Add(infoAreaId);
            }

            names.Add(baseInfoAreaId);

            // Empty entries from doubled separators are removed. Distinct keeps the first
            // occurrence, so the order of priority is preserved.
            return names.Where(n => !string.IsNullOrEmpty(n)).Distinct();
        }

        /// <summary>
        /// Builds a field control for all fields defined in the given infoarea.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="infoAreaId">The info area id.</param>
        /// <returns></returns>
        [NotNull]
        public static FieldControl BuildAllFieldsControl([NotNull] IServiceLocator services, string infoAreaId)
        {
            IInfoAreaSchema schema = services.Get<ICrmBaseSession>().DatabaseSchema[infoAreaId];
            var fieldInfos = new List<FieldInfo>();
            // Virtual fields are hidden unless the web config value Query.ShowVirtualFields is set
            // to true.
            bool skipVirtualFields = !services.Get<IConfigurationSession>().Configuration.GetWebConfigValue("Query.ShowVirtualFields", false);

            foreach (IFieldSchema field in schema.Fields)
            {
                if (skipVirtualFields && field.Category == FieldCategory.Virtual)
                {
                    continue;
                }

                if (field.Category == FieldCategory.RowType)
                {
                    continue;
                }

                if ((field.Rights & FieldRights.ReadAccess) == 0)
                {
                    // skip fields without query access
                    continue;
                }

                var fieldInfo = new FieldInfo
                {
                    Alias = "Root",
                    InfoAreaId = infoAreaId,
                    FieldId = field.FieldId,
                    PanelId = 0,
                    Label = new TextEntry { Text = field.Label },
                    Attributes = new[] { new FieldAttribute(FieldAttributeId.ExpandSuppressAutoConfig, bool.TrueString, EditModes.All) },
                };
                fieldInfos.Add(fieldInfo);
            }

            var control = new FieldControl
            {
                ControlType = FieldControlType.Details,
                InfoAreaId = infoAreaId,
                Panels = new[]
                {
                        new FieldPanel
                        {
                            Id = 0,
                            Fields = fieldInfos.OrderBy(fi => fi.Label.Text).ToArray()
                        }
                    }
            };
            return control;
        }

        /// <summary>
        /// Gets the value name of the configuration to use, based on conditions and the given values.
        /// The conditions are evaluated in order and the first match is returned.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="values">The values evaluated with expression.</param>
        /// <param name="expandConfig">The expand configuration containing conditions.</param>
        [CanBeNull]
        public static string GetAlternateExpandName([NotNull] IServiceLocator services, IBusinessObject values, Expand expandConfig)
        {
            if (expandConfig.Conditions == null || expandConfig.Conditions.Length == 0)
            {
                return null;
            }

            if (values == null)
            {
                return null;
            }

            foreach (var nameAndFilter in ExpandConditionsToFilters(services, expandConfig.Conditions))
            {
                if (BusinessObjectFilter.IsMatch(nameAndFilter.Value, values))
                {
                    return nameAndFilter.Key;
                }
            }

            return null;
        }

        /// <summary>
        /// Converts conditions into ordered pairs of alternate name and filter. Callers take the
        /// first pair that matches, so the order matters.
        /// </summary>
        [NotNull]
        public static IEnumerable<KeyValuePair<string, IFilterNode>> ExpandConditionsToFilters([NotNull] IServiceLocator services, IEnumerable<ExpandCondition> conditions)
        {
            if (conditions == null)
            {
                yield break;
            }

            // Conditions whose AlternateName is "." do not produce a result of their own. Their
            // filter is AND-ed into the following condition, so the pairs ".",X followed by
            // "Alt",Y yield ("Alt", X and Y).
            IFilterNode filter = null;
            foreach (ExpandCondition condition in conditions)
            {
                if(filter != null)
                {
                    filter = Filter.And(filter, CreateFilter(services, condition));
                }
                else
                {
                    filter = CreateFilter(services, condition);
                }

                if (condition.AlternateName == ".")
                {
                    continue;
                }

                yield return new KeyValuePair<string, IFilterNode>(condition.AlternateName, filter);
                // Resetting here keeps each yielded filter limited to its own group of chained
                // conditions. Trailing "." conditions with no named condition after them are
                // dropped.
                filter = null;
            }
        }

        private static IFilterNode CreateFilter([NotNull] IServiceLocator services, [NotNull] ExpandCondition condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            // create filter for this condition
            var filterValues = new List<object>();

            // field value can be an expression
            string value = condition.FieldValue;
            if (Expressions.GetExpressionType(value) != ExpressionType.None)
            {
                IExpressionsService expressionsService = services.Get<IExpressionsService>();
                IExpressionEvaluationResult evalResult = expressionsService.EvaluateExpression(services, value, ExpressionEvaluationPolicies.All);
                // A null or missing evaluation result still adds one null value, so the condition
                // compares the field against null instead of being dropped.
                if (evalResult != null && evalResult.Value != null)
                {
                    var collection = evalResult.Value as System.Collections.ICollection;
                    if (collection != null)
                    {
                        filterValues.AddRange(collection.Cast<object>());
                    }
                    else
                    {
                        filterValues.Add(evalResult.Value);
                    }
                }
                else
                {
                    filterValues.Add(null);
                }
            }
            else
            {
                filterValues.Add(value);
            }

            ComparisonOperator compareOperator = Filter.ParseComparisonOperator(condition.Compare);
            IEnumerable<FilterLeafNode> filterNodes = filterValues.Select(v => Filter.Create(condition.FieldId, compareOperator, Filter.Value(v)));
            // A single value becomes a plain leaf. This includes a null result from an expression
            // that gave nothing.
            if (filterValues.Count == 1)
            {
                return filterNodes.Single();
            }
            // Several values from a collection expression mean "any of" for the equal
            // operator. Every other operator must hold for all values.
            if (compareOperator == ComparisonOperator.EqualTo)
            {
                // combine with "or" as mulitple values are specified
                return Filter.Or(filterNodes);
            }

            // all other operators combine the values with "and"
            return Filter.And(filterNodes);
        }
    }
}
