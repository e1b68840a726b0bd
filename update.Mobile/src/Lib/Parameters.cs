using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Configuration;

namespace update.Mobile.Lib
{
    /// <summary>
    /// Helper class for parameter initialization.
    /// </summary>
    public static class Parameters
    {
        /// <summary>
        /// Creates an empty dictionary for parameter values.
        /// </summary>
        [NotNull]
        public static IDictionary<string, ParameterValue> Create()
        {
            // Keys are compared ordinal-ignore-case, so "$parStart" and "$parstart" resolve to the
            // same entry.
            return new Dictionary<string, ParameterValue>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Creates a dictionary for parameter values with initial values.
        /// </summary>
        /// <param name="services">Service locator. Must not be null.</param>
        /// <param name="copyUid">Record uid which is used for parameter initialization.</param>
        /// <param name="copyFieldGroupName">Name of the list control which is used for parameter initialization.</param>
        [NotNull]
        public static IDictionary<string, ParameterValue> Create([NotNull] IServiceLocator services, RecordUid copyUid, string copyFieldGroupName)
        {
            FieldControl copyListControl = null;
            if (!string.IsNullOrEmpty(copyFieldGroupName))
            {
                // Only list field controls are used as the source of parameters.
                copyListControl = services.Get<IUnitFactory>().GetFieldControl(copyFieldGroupName, FieldControlType.List);
            }
            return Create(services, copyUid, copyListControl);
        }

        /// <summary>
        /// Creates a dictionary for parameter values with initial values.
        /// </summary>
        /// <param name="services">Service locator. Must not be null.</param>
        /// <param name="copyUid">Record uid which is used for parameter initialization.</param>
        /// <param name="copyListControl">List control which is used for parameter initialization.</param>
        [NotNull]
        public static IDictionary<string, ParameterValue> Create([NotNull] IServiceLocator services, RecordUid copyUid, FieldControl copyListControl)
        {
            IDictionary<string, ParameterValue> result = Create();
            if (copyListControl == null)
            {
                return result;
            }

            // Only fields with a non-negative id and a function name become parameters. The
            // function name is the parameter key.
            var fieldInfos = copyListControl.GetFieldInfos().Where(f => f.FieldId >= 0 && !string.IsNullOrEmpty(f.Function)).ToList();

            IDictionary<string, IBusinessObject> businessObjectByAlias;
            if (copyUid.IsValid)
            {
                var businessObject = new BusinessObject(services, copyUid);
                // Catalog values are read as field values, which keeps the raw form that
                // ToComparisonValue compares against.
                businessObject.CatalogValueEncoding = CatalogValueEncoding.FieldValue;
                businessObjectByAlias = BusinessObjects.ReadRequiredFields(fieldInfos, businessObject);
            }
            else
            {
                // With no valid record, every parameter is still created, with a null value.
                // Placeholders are then known but resolve to null.
                businessObjectByAlias = new Dictionary<string, IBusinessObject>();
            }
            foreach (var fieldInfo in fieldInfos)
            {
                string functionName = fieldInfo.Function;
                object value = null;
                IBusinessObject businessObject;
                if (businessObjectByAlias.TryGetValue(fieldInfo.Alias, out businessObject))
                {
                    // When the alias's record could not be read, the parameter is left out
                    // entirely rather than set to null.
                    if (businessObject == null)
                    {
                        continue;
                    }
                    value = businessObject.GetObject(fieldInfo.FieldId);
                }
                // A later field with the same function name, compared ignoring case, overwrites
                // the earlier one.
                result[functionName] = new ParameterValue
                                       {
                                           Field = FieldUid.From(fieldInfo.InfoAreaId, fieldInfo.FieldId),
                                           Value = value
                                       };
            }
            return result;
        }
    }
}
