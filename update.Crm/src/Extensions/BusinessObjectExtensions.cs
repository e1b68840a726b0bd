using System.Reflection;
#region Using Directives



using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using update.Crm.BusinessObjects;
using update.Crm.Data;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.InfoAreaServices;
using update.Crm.Links;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Geolocation;
using update.Lib.Extensions;
using update.Crm.Filters;
using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;

#endregion

namespace update.Crm.Extensions
{
    /// <summary>
    /// Contains business object extensions. 
    /// </summary>
    public static class BusinessObjectExtensions
    {
        #region Private Fields

        private const int RepIdFieldId = 4006;
        private const int StatNoFieldId = 4007;
        private const int SeqNoFieldId = 4008;
        private const int TimestampDateFieldId = 4010;
        private const int TimestampExDateFieldId = 4011;
        private const int TimestampTimeFieldId = 4015;
        private const int TimestampExTimeFieldId = 4016;
        private const int RepIdFieldAttributeMask = 0x0E000000;

        private static readonly BusinessObjectPrettyPrinter _defaultPrettyPrinter = new BusinessObjectPrettyPrinter();

        #endregion // Private Fields

        #region As Extension

        /// <summary>
        /// Tries to cast the specified business object to the specified type. An exception is thrown if the cast is not
        /// possible.
        /// </summary>
        /// <typeparam name="T">The business object type to cast to.</typeparam>
        /// <param name="bo">The business object.</param>
        /// <returns>A business object of type <typeparamref name="T"/>.</returns>
        public static T As<T>(this IBusinessObject bo) where T : IBusinessObject
        {
            if (bo == null)
            {
                return default(T);
            }

            if (bo is T)
            {
                return (T)bo;
            }

            // When the object is not already of type T, a new T is built by the factory from it.
            return BusinessObjectFactory.CreateBusinessObject<T>(bo);
        }

        #endregion // As Extension

        #region Is Extension

        /// <summary>
        /// Returns a value that indicates whether the info area id of the specified business object is equal to the
        /// specified info area id.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="infoAreaId">The info area id.</param>
        /// <returns><code>true</code> if the info area ids are equal; otherwise <code>false</code>.</returns>
        public static bool Is(this IBusinessObject bo, string infoAreaId)
        {
            if (bo == null)
            {
                return false;
            }

            return bo.InfoArea.InfoAreaId == infoAreaId;
        }

        #endregion // Is Extension

        #region IsEmpty Extension

        /// <summary>
        /// Returns a value indicating whether the field with the specified field id in the business object's info area
        /// is empty (i.e. not set).
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>
        /// <code>true</code> if the field is empty; otherwise <code>false</code>.
        /// </returns>
        public static bool IsEmpty(this IBusinessObject bo, int fieldId)
        {
            if (bo == null)
            {
                return true;
            }

            var infoArea = bo.InfoArea;
            var value = bo.Get(fieldId);
            // A field counts as empty when its value equals an empty string under the field's type
            // rules. A null object counts as empty.
            return BusinessObjectTools.EqualsValue(infoArea.Services, infoArea.Schema[fieldId], value, string.Empty);
        }

        #endregion // IsEmpty Extension

        #region ReadReferenceString Extension

        /// <summary>
        /// Gets the string displayed to the user when he opens the referenced record (i.e. the personal number for a person, the customer number for a customer, ...). For example, the reference string for a person may be "Mustermann, Max". This method may return an error message instead of the reference string if no proper reference string could be obtained, e.g. because the record no longer exists.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns>The reference string of the referenced record (e.g. person, company, address, ...).</returns>
        public static string ReadReferenceString(this IBusinessObject bo)
        {
            return bo.InfoArea.ReadReferenceString(bo.RecordId);
        }

        #endregion // ReadReferenceString Extension

        #region GetLinkedBusinessObject(s) Methods

        /// <summary>
        /// Gets the business object linked by the link with the specified link name. If the link is not set, null is
        /// returned.
        /// </summary>
        /// <param name="bo">The source business object.</param>
        /// <param name="linkName">The name of the link.</param>
        /// <returns>
        /// The destination business object or <code>null</code> if no object is linked.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="bo"/> is <code>null</code>.</exception>
        /// <exception cref="InvalidOperationException">The source bo must have a valid record id.</exception>
        public static IBusinessObject GetLinkedBusinessObject(this IBusinessObject bo, string linkName)
        {
            if (bo == null)
            {
                throw new ArgumentNullException("bo");
            }

            if (!bo.Uid.IsValid)
            {
                throw new InvalidOperationException(
                    "The business object must have a valid record id in order to get a linked business object.");
            }

            // The link name is resolved on the server from the source record's id, so a valid uid
            // is required before this call.
            RecordUid destinationUid = bo.InfoArea.GetLinkedRecord(bo.Uid.RecordId, linkName);
            if (destinationUid.IsValid)
            {
                // NOTE: We don't need to read the destination business object
                //       because we are following a logical link to the destination
                //       business object and passing an object of the form [iaid, statno, seqno]
                //       is just as good as passing [iaid, id].
                return
                    new BusinessObject(bo.InfoArea.Services, destinationUid.InfoAreaId, null)
                        {
                            Uid = destinationUid,
                            CatalogValueEncoding = bo.CatalogValueEncoding
                        };
            }

            return null;
        }

        /// <summary>
        /// Gets a collection of business objects linked by this business object.
        /// </summary>
        /// <param name="bo">The source business object.</param>
        /// <returns>A collection of destination business objects.</returns>
        public static ICollection<IBusinessObject> GetLinkedBusinessObjects(this IBusinessObject bo)
        {
            var result = new List<IBusinessObject>();
            foreach (var link in bo.InfoArea.Schema.GetLinkedInfoAreas(true))
            {
                // Only local-to-local and generic links are followed. Other link types are
                // skipped.
                if (link.LinkType != InfoAreaLinkType.LocalToLocal && link.LinkType != InfoAreaLinkType.Generic)
                {
                    continue;
                }

                var name = LinkTools.FormatLinkName(link.DestinationInfoAreaId, link.LinkId);
                var destination = GetLinkedBusinessObject(bo, name);
                if (destination != null)
                {
                    result.Add(destination);
                }
            }

            return result;
        }

        #endregion // GetLinkedBusinessObject(s) Methods

        #region GetParameterValue Extension

        /// <summary>
        /// Gets the value that must be set as the parameter value on a command that supports conditions. It is not 
        /// possible to detect whether or not any conditions refer to a particular parameter in the presence of empty 
        /// fields, so we set all fields that need to be accessible by conditions, including ones that are empty.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The parameter field id.</param>
        /// <returns>
        /// A string containing the field value or an empty string if the field is not set, or if the field does not exist.
        /// </returns>
        public static string GetParameterValue(this IBusinessObject bo, int fieldId)
        {
            var value = bo.Get(fieldId);
            if (!string.IsNullOrEmpty(value))
            {
                var schema = bo.InfoArea.Schema[fieldId];
                if (schema.DataType == FieldDataType.Timestamp)
                {
                    // A timestamp is sent as yyyyMMdd from the parsed date, so conditions see a
                    // culture-independent value. The converted string is returned only and is not
                    // written back to the object.
                    return DateTools.ToYYYYMMDD(bo.GetDate(fieldId)); // do not save it back into bo because the value is 'converted' to current culture silently
                }
                // With text encoding, a catalog value gets a leading "#" unless it already has
                // one, so that "Open" is sent as "#Open". The IsNullOrEmpty test repeats the outer
                // check.
                if (bo.CatalogValueEncoding == CatalogValueEncoding.TextValue && !string.IsNullOrEmpty(value) &&
                    !value.StartsWith("#", StringComparison.CurrentCulture) && schema.IsCatalog())
                {
                    value = "#" + value;
                }
            }

            // An unset or empty field is returned as-is, so empty fields still reach the condition
            // parameters.
            return value;
        }

        #endregion // GetParameterValue Extension

        #region Read Extension

        /// <summary>
        /// Reads the full record.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <returns><see langword="true"/> if the record was read; otherwise <see langword="false"/>.</returns>
        public static bool Read(this IBusinessObject bo)
        {
            return bo.Read((int[])null);
        }

        /// <summary>
        /// Reads all fields in the specified info area of the specified record.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldIds">The field ids.</param>
        /// <returns><see langword="true"/> if the record was read; otherwise <see langword="false"/>.</returns>
        public static bool Read(this IBusinessObject bo, params int[] fieldIds)
        {
            IEnumerable<int> ids = fieldIds;
            return bo.Read(ids);
        }

        /// <summary>
        /// Reads the specified fields.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldIds">The field ids.</param>
        /// <returns><see langword="true"/> if the record was read; otherwise <see langword="false"/>.</returns>
        public static bool Read(this IBusinessObject bo, IEnumerable<int> fieldIds)
        {
            if (bo == null)
            {
                throw new ArgumentNullException("bo");
            }

            var cmd = bo.InfoArea.CreateCommand<IReadCommand>();
            cmd.BusinessObject = bo;
            cmd.CatalogValueEncoding = bo.CatalogValueEncoding;
            if (fieldIds != null)
            {
                cmd.OutputFields.Add(fieldIds);
            }
            // Returns true only when the command returns a result.
            return cmd.Execute() != null;
        }

        /// <summary>
        /// Reads the specified fields, but only for fields that are not already set in this <see cref="IBusinessObject"/> instance. The other
        /// fields are preserved when the command is executed.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldIds">The field ids.</param>
        /// <returns><see langword="true"/> if the record was read; otherwise <see langword="false"/>.</returns>
        public static bool ReadNotSet(this IBusinessObject bo, IEnumerable<int> fieldIds)
        {
            if (bo == null)
            {
                throw new ArgumentNullException("bo");
            }

            IReadCommand cmd = null;
            foreach (int fieldId in fieldIds)
            {
                // Only fields not yet set are requested. If all are set, no command runs and the
                // result is true.
                if (!bo.IsSet(fieldId))
                {
                    if (cmd == null)
                    {
                        cmd = bo.InfoArea.CreateCommand<IReadCommand>();
                        cmd.BusinessObject = bo;
                        cmd.CatalogValueEncoding = bo.CatalogValueEncoding;
                    }
                    cmd.OutputFields.Add(fieldId);
                }
            }

            if (cmd == null)
            {
                return true;
            }
            return cmd.Execute() != null;
        }

        #endregion // Read Extension

        #region New Extension

        /// <summary>
        /// Executes the <see cref="create"/> command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="links">The links.</param>
        /// <returns></returns>
        public static NewResult New(this IBusinessObject bo, params IBusinessObjectLink[] links)
        {
            return bo.InfoArea.New(bo, links);
        }

        /// <summary>
        /// Executes the <see cref="create"/> command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="links">The links.</param>
        /// <returns></returns>
        public static NewResult New(this IBusinessObject bo, IEnumerable<IBusinessObjectLink> links)
        {
            return bo.InfoArea.New(bo, links);
        }

        /// <summary>
        /// Executes the <see cref="create"/> command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="createNewCatalogValues">Whether to create new catalog values.</param>
        /// <param name="links">The links.</param>
        /// <returns></returns>
        public static NewResult New(this IBusinessObject bo, bool createNewCatalogValues, params IBusinessObjectLink[] links)
        {
            return bo.InfoArea.New(bo, createNewCatalogValues, links);
        }

        /// <summary>
        /// Executes the <see cref="create"/> command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="links">The links.</param>
        /// <param name="createNewCatalogValues">Whether to create new catalog values.</param>
        /// <returns></returns>
        public static NewResult New(this IBusinessObject bo, bool createNewCatalogValues, IEnumerable<IBusinessObjectLink> links)
        {
            return bo.InfoArea.New(bo, createNewCatalogValues, links);
        }

        #endregion

        #region Update Extension

        /// <summary>
        ///     Executes the <see cref="update" /> command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="links">The links.</param>
        /// <returns></returns>
        public static UpdateResult Update(this IBusinessObject bo, params IBusinessObjectLink[] links)
        {
            return bo.InfoArea.Update(bo, links);
        }

        /// <summary>
        ///     Executes the <see cref="update" /> command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="links">The links.</param>
        /// <returns></returns>
        public static UpdateResult Update(this IBusinessObject bo, IEnumerable<IBusinessObjectLink> links)
        {
            return bo.InfoArea.Update(bo, links);
        }

        /// <summary>
        ///     Executes the <see cref="update" /> command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="createNewCatalogValues">Whether to create new catalog values.</param>
        /// <param name="links">The links.</param>
        /// <returns></returns>
        public static UpdateResult Update(this IBusinessObject bo, bool createNewCatalogValues, params IBusinessObjectLink[] links)
        {
            return bo.InfoArea.Update(bo, createNewCatalogValues, links);
        }

        /// <summary>
        ///     Executes the <see cref="update" /> command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="createNewCatalogValues">Whether to create new catalog values.</param>
        /// <param name="links">The links.</param>
        /// <returns></returns>
        public static UpdateResult Update(this IBusinessObject bo, bool createNewCatalogValues, IEnumerable<IBusinessObjectLink> links)
        {
            return bo.InfoArea.Update(bo, createNewCatalogValues, links);
        }

        #endregion

        #region Delete Extension

        /// <summary>
        /// Executes the delete command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns></returns>
        public static DeleteResult Delete(this IBusinessObject bo)
        {
            return bo.InfoArea.Delete(bo);
        }

        #endregion // Delete Extension

        #region Exists Extension

        /// <summary>
        /// Executes the exists command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        public static bool Exists(this IBusinessObject bo)
        {
            return bo.InfoArea.Exists(bo.Uid);
        }

        #endregion // Exists Extension

        #region CheckConditionalRights Extension

        /// <summary>
        /// Executes the conditional rights check command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="options">The conditional rights check options.</param>
        /// <param name="links">The links.</param>
        /// <returns>An array containing the conditional rights that were checked.</returns>
        public static IList<ConditionalRight> CheckConditionalRights(this IBusinessObject bo, CheckConditionalRightsOptions options = null, IList<IBusinessObjectLink> links = null)
        {
            var cmd = bo.InfoArea.CreateCommand<ICheckConditionalRightsCommand>();
            cmd.RecordId = bo.Uid.RecordId;
            cmd.Options = options;
            cmd.Links = links;
            var values = new List<FieldAndValue>();
            foreach (var fieldId in bo.FieldIds)
            {
                // Core fields are skipped. Only the remaining fields are sent as values and listed
                // as fields to check.
                if (Enum.IsDefined(typeof(CoreFieldId), fieldId))
                {
                    continue;
                }

                var fav = new FieldAndValue
                              {
                                  FieldId = fieldId,
                                  Value = bo.GetParameterValue(fieldId)
                              };
                values.Add(fav);
                cmd.FieldsToCheck.Add(fieldId);
            }
            cmd.ValuesToCheck = values.ToArray();
            return cmd.Execute();
        }

        #endregion CheckConditionalRights Extension

        #region CheckPlausibility Extension

        /// <summary>
        /// Executes the plausibility check command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldIds">The fields whose values to check; null if all fields are to be checked.</param>
        public static PlausibilityCheckResult CheckPlausibility(this IBusinessObject bo, params int[] fieldIds)
        {
            return bo.CheckPlausibility(null, null, fieldIds);
        }

        /// <summary>
        /// Executes the plausibility check command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="links">The links to check.</param>
        /// <returns></returns>
        public static PlausibilityCheckResult CheckPlausibility(this IBusinessObject bo, params IBusinessObjectLink[] links)
        {
            // An empty field array is passed instead of null, so a check on links only is not
            // treated as a check on all fields.
            return bo.CheckPlausibility(links, null, new int[] { });
        }

        /// <summary>
        /// Executes the plausibility check command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="links">The links.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="fieldIds">The fields whose values to check; null if all fields are to be checked.</param>
        /// <returns></returns>
        public static PlausibilityCheckResult CheckPlausibility(this IBusinessObject bo, IBusinessObjectLink[] links, string oldValue, params int[] fieldIds)
        {
            var cmd = bo.InfoArea.CreateCommand<ICheckPlausibilityCommand>();
            cmd.RecordId = bo.Uid.RecordId;
            cmd.BusinessObject = bo;
            cmd.Links = links;
            cmd.FieldIds = fieldIds;
            cmd.OldValue = oldValue;
            var result = cmd.Execute();
            // A null result or no changed fields leaves the object untouched. Otherwise the values
            // changed by the check are copied into the object and replace local values.
            if (result == null || result.ChangedFields == null)
            {
                return result;
            }
            // Keep values inserted by the plausibility check in the business object.
            foreach (var field in result.ChangedFields)
            {
                bo.Set(field.FieldId, field.Value);
            }
            return result;
        }

        #endregion // CheckPlausibility Extension

        #region ExecuteCalculations Extension

        /// <summary>
        /// Executes the execute calculations command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <returns></returns>
        public static ExecuteCalculationsResult ExecuteCalculations(this IBusinessObject bo)
        {
            // The (int[]) cast picks the overload with a field-id array. A null array stands for
            // all fields.
            return bo.ExecuteCalculations(null, (int[])null);
        }

        /// <summary>
        /// Executes the calculate command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="links">The links to check.</param>
        /// <returns></returns>
        public static ExecuteCalculationsResult ExecuteCalculations(this IBusinessObject bo, params IBusinessObjectLink[] links)
        {
            return bo.ExecuteCalculations(links, (int[])null);
        }

        /// <summary>
        /// Executes the execute calculations command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldIds">The field ids.</param>
        /// <returns></returns>
        public static ExecuteCalculationsResult ExecuteCalculations(this IBusinessObject bo, params int[] fieldIds)
        {
            return bo.ExecuteCalculations(null, fieldIds);
        }

        /// <summary>
        /// Executes the calculate command.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="links">The links to check.</param>
        /// <param name="fieldIds">The fields to execute calculations for.</param>
        /// <returns></returns>
        public static ExecuteCalculationsResult ExecuteCalculations(this IBusinessObject bo, IBusinessObjectLink[] links, params int[] fieldIds)
        {
            var cmd = bo.InfoArea.CreateCommand<IExecuteCalculationsCommand>();
            cmd.BusinessObject = bo;
            cmd.Links = links;
            cmd.FieldIds = fieldIds;
            var result = cmd.Execute();
            if (result == null || result.ChangedFields == null)
            {
                return result;
            }
            // Keep values inserted by the execute calculations command in the business object.
            foreach (var field in result.ChangedFields)
            {
                bo.Set(field.FieldId, field.Value);
            }
            return result;
        }

        #endregion // ExecuteCalculations Extension

        #region ReadDefaultValues Extension

        /// <summary>
        /// Executes the read default values command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        public static void ReadDefaultValues(this IBusinessObject bo)
        {
            // The cast picks the links overload. With a null default value name and no links, the
            // object keeps its current values and the defaults are merged over them.
            bo.ReadDefaultValues(null, (IList<IBusinessObjectLink>)null);
        }

        /// <summary>
        /// Executes the read default values command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="links">The links.</param>
        public static void ReadDefaultValues(this IBusinessObject bo, params IBusinessObjectLink[] links)
        {
            bo.ReadDefaultValues((IList<IBusinessObjectLink>)links);
        }

        /// <summary>
        /// Executes the read default values command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="links">The links.</param>
        public static void ReadDefaultValues(this IBusinessObject bo, IList<IBusinessObjectLink> links)
        {
            var cmd = bo.InfoArea.CreateCommand<IReadDefaultValuesCommand>();
            cmd.RecordId = bo.Uid.RecordId;
            cmd.CatalogValueEncoding = bo.CatalogValueEncoding;
            cmd.Links = links;
            var outputFields = cmd.Execute();
            if (outputFields == null)
            {
                return;
            }
            // Each returned default overwrites the field on the object, including fields the
            // caller has already set.
            foreach (var field in outputFields)
            {
                bo.Set(field.FieldId, field.Value);
            }
        }

        /// <summary>
        /// Executes the read default values command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="defaultValueName">The name of the default value to use.</param>
        public static void ReadDefaultValues(this IBusinessObject bo, string defaultValueName)
        {
            bo.ReadDefaultValues(defaultValueName, null);
        }

        /// <summary>
        /// Executes the read default values command.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="defaultValueName">The name of the default value to use.</param>
        /// <param name="links">The links.</param>
        public static void ReadDefaultValues(this IBusinessObject bo, string defaultValueName, IList<IBusinessObjectLink> links)
        {
            var cmd = bo.InfoArea.CreateCommand<IReadDefaultValuesCommand>();
            cmd.RecordId = bo.Uid.RecordId;
            cmd.CatalogValueEncoding = bo.CatalogValueEncoding;
            cmd.Links = links;
            cmd.DefaultValueName = defaultValueName;
            var outputFields = cmd.Execute();
            if (outputFields == null)
            {
                return;
            }
            foreach (var field in outputFields)
            {
                bo.Set(field.FieldId, field.Value);
            }
        }

        #endregion // ReadDefaultValues Extension

        #region GetCatalogValues Extension

        /// <summary>
        /// Gets the catalogs values for the specified field id.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>The catalog values for the specified field id.</returns>
        [NotNull]
        public static ICatalogValueCollection GetCatalogValues(this IBusinessObject bo, int fieldId)
        {
            if (bo == null)
            {
                throw new ArgumentNullException("bo");
            }
            var fieldSchema = bo.InfoArea.Schema[fieldId];
            var type = fieldSchema.DataType;
            if (type != FieldDataType.Catalog && type != FieldDataType.CatalogMultiple)
            {
                throw new ArgumentException("The specified field id is not a catalog field!");
            }

            var fieldUid = CatalogUid.From(fieldSchema);
            var catalogsService = bo.InfoArea.Services.Get<ICatalogsService>();
            if (!fieldSchema.HasParentCatalog())
            {
                return catalogsService.GetValues(fieldUid);
            }

            // If this is a catalog field with a "parent catalog", we need to read the parent catalog value of
            // the business object or otherwise the conditional catalog values will not be returned.
            var parentValue = bo.Get(fieldSchema.CatalogParentFieldId);
            // With numeric encoding the parent value is sent as "#" plus the code. An empty parent
            // becomes "#0", so an unset parent still yields values instead of a malformed key.
            if (bo.CatalogValueEncoding == CatalogValueEncoding.NumericValue)
            {
                parentValue = "#" + (string.IsNullOrEmpty(parentValue) ? "0" : parentValue);
            }

            return catalogsService.GetValues(fieldUid, parentValue);
        }

        /// <summary>
        /// Gets the catalog text for the specified field id.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>The catalog text for the specified field id.</returns>
        public static string GetCatalogText(this IBusinessObject bo, int fieldId)
        {
            if (bo == null)
            {
                throw new ArgumentNullException("bo");
            }

            // With text encoding the stored value already is the text, so no catalog lookup is
            // needed. An unset field falls through to the lookup with code 0.
            if (bo.CatalogValueEncoding != CatalogValueEncoding.NumericValue && bo.IsSet(fieldId))
            {
                return bo.Get(fieldId); // get text id from BO and save roundtrip to server
            }

            var fieldSchema = bo.InfoArea.Schema[fieldId];
            // Non-catalog fields give an empty string rather than an exception.
            if (!fieldSchema.IsCatalog())
            {
                return string.Empty;
            }

            var catalogsService = bo.InfoArea.Services.Get<ICatalogsService>();
            int catalogValue = bo.GetInt32(fieldId, 0);
            if (!fieldSchema.HasParentCatalog())
            {
                return catalogsService.CodeToText(FieldUid.From(fieldSchema), catalogValue);
            }

            var parentFieldId = fieldSchema.CatalogParentFieldId;
            var parentValue = bo.Get(parentFieldId);
            // Unlike GetCatalogValues, an empty parent here becomes just "#", not "#0".
            if (bo.CatalogValueEncoding == CatalogValueEncoding.NumericValue)
            {
                parentValue = "#" + parentValue;
            }

            return catalogsService.CodeToText(FieldUid.From(fieldSchema), catalogValue, parentValue);
        }

        /// <summary>
        /// Gets the catalog text for the specified field name or field ID.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldNameOrId">The field name or ID.</param>
        /// <returns>The catalog text for the specified field name or field ID.</returns>
        public static string GetCatalogText(this IBusinessObject bo, string fieldNameOrId)
        {
            var fieldId = bo.InfoArea.ToFieldId(fieldNameOrId);
            // A negative id means the name or id was not resolved, and the result is an empty
            // string.
            if (fieldId < 0)
            {
                return string.Empty;
            }

            return bo.GetCatalogText(fieldId);
        }

        #endregion // GetCatalogValues Extension

        #region GetPrimaryKeyString Extension

        /// <summary>
        /// Gets the primary key string.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns>The primary key string.</returns>
        public static string GetPrimaryKeyString(this IBusinessObject bo)
        {
            if (bo == null)
            {
                throw new ArgumentNullException("bo");
            }

            var result = new StringBuilder();
            result.Append(bo.InfoArea.InfoAreaId);
            // The key is the info area id followed by each primary key value after a '-', for
            // example "FI-1-42". Any unset key field throws, so no partial key is ever returned.
            foreach (var primaryKeyField in bo.InfoArea.Schema.GetPrimaryKey().Fields)
            {
                result.Append('-');
                if (!bo.IsSet(primaryKeyField.FieldId))
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                        "Primary key field #{0} is not set.", primaryKeyField.FieldId));
                }
                result.Append(bo.Get(primaryKeyField.FieldId));
            }
            return result.ToString();
        }

        #endregion // GetPrimaryKeyString Extension

        #region ToString Extension

        /// <summary>
        /// Converts the business object to a string representation of the form {Uid:...}/Fields[1=0,2=Foo,...}.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="typeConverter">The type converter.</param>
        /// <returns>A string representation of the business object.</returns>
        public static string ToString([NotNull]this IBusinessObject bo, ITypeConverter typeConverter)
        {
            using (var writer = new StringWriter(CultureInfo.CurrentCulture))
            {
                writer.Write(bo.Uid);
                writer.Write("/Fields[");
                var content = StringTools.Join(bo.FieldIds.Select(id => id + "=" + bo.Format(id, typeConverter)), ",");
                writer.Write(content);
                writer.Write("]");
                return writer.ToString();
            }
        }

        #endregion

        #region GetExternalKey Extension

        /// <summary>
        /// Gets the external key for the specified business object. The external system must be configured for the
        /// business object's info area.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="externalSystem">The external system.</param>
        /// <returns>The external key.</returns>
        public static string GetExternalKey([NotNull]this IBusinessObject bo, string externalSystem)
        {
            return InfoAreaTools.GetExternalKey(bo.InfoArea.Services, bo.Uid, externalSystem);
        }

        #endregion

        #region GetObject Extension

        /// <summary>
        /// Gets the object value of the field from the field schema.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>The object value of the field.</returns>
        public static object GetObject([NotNull]this IBusinessObject bo, int fieldId)
        {
            var fieldSchema = bo.InfoArea.Schema[fieldId];
            var type = fieldSchema.DataType;
            switch (type)
            {
                case FieldDataType.Boolean:
                    return bo.GetBoolean(fieldId);
                case FieldDataType.Timestamp:
                    return bo.GetDate(fieldId);
                case FieldDataType.Real:
                    if ((fieldSchema.Format & FieldFormat.NumberPercent) != FieldFormat.None)
                    {
                        return bo.GetPercent(fieldId);
                    }
                    return bo.GetDouble(fieldId);
                case FieldDataType.LongInteger:
                    // A LongInteger without SignRight is treated as unsigned.
                    var unsigned = (((fieldSchema.Format & FieldFormat.SignRight) ==
                                                  FieldFormat.None));

                    // Fields longer than 9 digits map to 64-bit types; up to 9 digits fit in an
                    // Int32 or UInt32.
                    if (fieldSchema.Length > 9) // 9 is length of int32: -2147483648 to 2147483647
                    {
                        return unsigned ? (object)bo.GetUInt64(fieldId) : bo.GetInt64(fieldId);
                    }

                    return unsigned ? (object)bo.GetUInt32(fieldId) : bo.GetInt32(fieldId);
                case FieldDataType.ShortInteger:
                    // ShortInteger is unsigned unless SignRight is set, the same rule as for
                    // LongInteger.
                    if ((fieldSchema.Format & FieldFormat.SignRight) != FieldFormat.None)
                    {
                        return bo.GetInt16(fieldId);
                    }
                    return bo.GetUInt16(fieldId);

                case FieldDataType.Time:
                    return bo.GetTime(fieldId);

                case FieldDataType.Catalog:
                case FieldDataType.CatalogMultiple:
                    // With numeric encoding a catalog value is returned as an Int32 code,
                    // otherwise as the stored text.
                    if (bo.CatalogValueEncoding == CatalogValueEncoding.NumericValue)
                    {
                        return bo.GetInt32(fieldId);
                    }
                    return bo.Get(fieldId);

                case FieldDataType.Alpha:
                case FieldDataType.Email:
                    return bo.Get(fieldId);
            }

            // Data types not listed above throw instead of falling back to the raw string.
            throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
                                                          "Failed to get field value! Unsupported data type '{0}'.",
                                                          fieldSchema.DataType));
        }

        #endregion

        #region ToInvariantCulture Extension

        /// <summary>
        /// Converts all fields to invariant culture representation.
        /// </summary>
        /// <param name="bo">The business object.</param>
        public static void ToInvariantCulture([NotNull]this IBusinessObject bo)
        {
            var converter = bo.Session.TypeConverter;
            var schema = bo.InfoArea.Schema;
            foreach (var fieldId in bo.FieldIds)
            {
                var value = bo.Get(fieldId);
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }

                switch (schema[fieldId].DataType)
                {
                    case FieldDataType.Timestamp:
                        bo.Set(fieldId, DateTools.ToYYYYMMDD(bo.GetDate(fieldId)));
                        break;

                    case FieldDataType.Time:
                        var timeSpan = bo.GetTime(fieldId);
                        bo.Set(fieldId, TimeTools.ToHHMM(timeSpan));
                        break;

                    case FieldDataType.ShortInteger:
                        // ShortInteger values change only when they end with '%'. The suffix is
                        // stripped and the number is left unparsed.
                        if (value[value.Length - 1] != '%')
                        {
                            break;
                        }
                        value = value.TrimEnd('%');
                        bo.Set(fieldId, value);
                        break;

                    case FieldDataType.LongInteger:
                        if (value[value.Length - 1] == '%')
                        {
                            value = value.TrimEnd('%');
                        }
                        // The value is parsed in the session culture after the '%' is removed.
                        // Values that fail to parse become "0".
                        var i64 = converter.ToInt64(value, 0L);
                        bo.Set(fieldId, i64.ToString(CultureInfo.InvariantCulture));
                        break;

                    case FieldDataType.Real:
                        if (value[value.Length - 1] == '%')
                        {
                            value = value.TrimEnd('%');
                        }
                        var real = converter.ToDouble(value, 0.0, TypeConverterNumberValueType.Regular);
                        // Reals are written with exactly five decimals in the invariant culture,
                        // so 12.5 becomes "12.50000".
                        bo.Set(fieldId, real.ToString("0.00000", CultureInfo.InvariantCulture));
                        break;

                    case FieldDataType.Boolean:
                        // Only the first character is compared with the session's true character.
                        // Anything else, including "1" when that is not the true character,
                        // becomes "0".
                        bo.Set(fieldId, (converter.BooleanTrue == value[0] ? "1" : "0"));
                        break;
                }
            }
        }

        #endregion

        #region ToCurrentCulture Extension

        /// <summary>
        /// Converts all fields to current culture representation.
        /// </summary>
        /// <param name="bo">The business object.</param>
        public static void ToCurrentCulture([NotNull]this IBusinessObject bo)
        {
            var converter = bo.Session.TypeConverter;
            var schema = bo.InfoArea.Schema;
            foreach (var fieldId in bo.FieldIds)
            {
                var value = bo.Get(fieldId);
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }

                switch (schema[fieldId].DataType)
                {
                    case FieldDataType.Boolean:
                        // This is the reverse of ToInvariantCulture: "1" maps to the session's
                        // true character and any other value to its false character.
                        bo.Set(fieldId, value[0] == '1' ? converter.BooleanTrue.ToString(CultureInfo.InvariantCulture) : converter.BooleanFalse.ToString(CultureInfo.InvariantCulture));
                        break;

                    case FieldDataType.Real:
                        double real;
                        // Only Boolean and Real fields are converted back. A Real that does not
                        // parse as an invariant number is left unchanged.
                        if (double.TryParse(value, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out real))
                        {
                            // The double overload formats the value by the field schema, so
                            // percent and currency formats are applied.
                            bo.Set(fieldId, real);
                        }
                        break;
                }
            }
        }

        #endregion // ToCurrentCulture Extension

        #region Filter

        /// <summary>
        /// Filters the specified business objects.
        /// </summary>
        /// <param name="bos">The business objects.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        [NotNull]
        public static IEnumerable<IBusinessObject> Where(
            [CanBeNull] this IEnumerable<IBusinessObject> bos,
            FilterNodeBase filter)
        {
            if (bos == null)
            {
                // Iterators run lazily, so a null source gives an empty sequence. The filter is
                // parsed only when enumeration starts.
                yield break;
            }

            var matcher = BusinessObjectFilter.CreateMatchPredicate(filter);
            foreach (var bo in bos)
            {
                if (matcher(bo))
                {
                    yield return bo;
                }
            }
        }

        /// <summary>
        /// Filters the specified business objects.
        /// </summary>
        /// <param name="bos">The business objects.</param>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        [NotNull]
        public static IEnumerable<IBusinessObject> Where(
            [CanBeNull] this IEnumerable<IBusinessObject> bos,
            string filter)
        {
            if (bos == null)
            {
                yield break;
            }

            var node = Filter.Parse(filter);
            var matcher = BusinessObjectFilter.CreateMatchPredicate(node);
            foreach (var bo in bos)
            {
                if (matcher(bo))
                {
                    yield return bo;
                }
            }
        }
        #endregion

        #region ReadBlob Extension

        /// <summary>
        /// Reads a blob.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="stream">The output stream.</param>
        /// <returns></returns>
        public static BlobInfo ReadBlob(this IBusinessObject bo, Stream stream)
        {
            var cmd = bo.InfoArea.CreateCommand<IReadBlobCommand>();
            cmd.RecordId = bo.Uid.RecordId;
            cmd.OutputStream = stream;
            return cmd.Execute();
        }

        /// <summary>
        /// Reads the blob.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="writer">The XML writer.</param>
        /// <returns></returns>
        public static BlobInfo ReadBlob(this IBusinessObject bo, XmlWriter writer)
        {
            var cmd = bo.InfoArea.CreateCommand<IReadBlobCommand>();
            cmd.RecordId = bo.Uid.RecordId;
            cmd.OutputWriter = writer;
            return cmd.Execute();
        }

        #endregion // ReadBlob Extension

        #region WriteBlob Extension

        /// <summary>
        /// Writes the blob.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="stream">The input stream.</param>
        public static void WriteBlob(this IBusinessObject bo, Stream stream)
        {
            var cmd = bo.InfoArea.CreateCommand<IWriteBlobCommand>();
            cmd.RecordId = bo.Uid.RecordId;
            cmd.InputStream = stream;
            cmd.Execute();
        }

        /// <summary>
        /// Writes the blob.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="reader">The XML reader.</param>
        public static void WriteBlob(this IBusinessObject bo, XmlReader reader)
        {
            var cmd = bo.InfoArea.CreateCommand<IWriteBlobCommand>();
            cmd.RecordId = bo.Uid.RecordId;
            cmd.InputReader = reader;
            cmd.Execute();
        }

        #endregion // WriteBlob Extension

        #region ClearBlob Extension

        /// <summary>
        /// Clears the blob.
        /// </summary>
        /// <param name="bo">The business object.</param>
        public static void ClearBlob(this IBusinessObject bo)
        {
            var cmd = bo.InfoArea.CreateCommand<IClearBlobCommand>();
            cmd.RecordId = bo.Uid.RecordId;
            cmd.Execute();
        }

        #endregion // ClearBlob Extension

        #region Matchup

        /// <summary>
        /// Matchups the specified business object.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="readDeletedRecords">Whether to search deleted records.</param>
        /// <returns></returns>
        public static RecordUid Matchup(this IBusinessObject bo, bool readDeletedRecords = false)
        {
            var cmd = bo.InfoArea.CreateCommand<IMatchupCommand>();
            cmd.UseExternalMatchup = false;
            cmd.ReadDeletedRecords = readDeletedRecords;
            cmd.BusinessObject = bo;
            var response = cmd.Execute();
            // Only the first match is used, and external matchup is always off. No match gives
            // RecordUid.Invalid.
            if (response != null && response.Count > 0)
            {
                return response[0].Uid;
            }

            return RecordUid.Invalid;
        }

        /// <summary>
        /// Matchups the specified business object.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="links">The links.</param>
        /// <param name="readDeletedRecords">Whether to search deleted records.</param>
        /// <returns></returns>
        public static RecordUid Matchup(this IBusinessObject bo, IList<IBusinessObjectLink> links, bool readDeletedRecords = false)
        {
            var cmd = bo.InfoArea.CreateCommand<IMatchupCommand>();
            cmd.UseExternalMatchup = false;
            cmd.ReadDeletedRecords = readDeletedRecords;
            cmd.BusinessObject = bo;
            cmd.Links = links;
            var response = cmd.Execute();
            if (response != null && response.Count > 0)
            {
                return response[0].Uid;
            }

            return RecordUid.Invalid;
        }

        #endregion // Matchup

        #region Set

        /// <summary>
        /// Sets the value of the specified field.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="value">The value to set.</param>
        public static void Set([NotNull]this IBusinessObject bo, int fieldId, short value)
        {
            bo.Set(fieldId, bo.Session.TypeConverter.ToString(value, TypeConverterNumberValueType.Integer));
        }

        /// <summary>
        /// Sets the value of the specified field.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="value">The value to set.</param>
        public static void Set([NotNull]this IBusinessObject bo, int fieldId, int value)
        {
            bo.Set(fieldId, bo.Session.TypeConverter.ToString(value, TypeConverterNumberValueType.Integer));
        }

        /// <summary>
        /// Sets the value of the specified field.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="value">The value to set.</param>
        public static void Set([NotNull]this IBusinessObject bo, int fieldId, double value)
        {
            var fieldSchema = bo.InfoArea.Schema[fieldId];
            string s;
            var converter = bo.Session.TypeConverter;
            if (SchemaTools.RequiresCustomNumberFormatInfo(fieldSchema))
            {
                var numberFormatInfo = SchemaTools.CreateNumberFormatInfo(converter, fieldSchema);
                // Percent fields are formatted as a plain decimal value and not scaled into
                // percent text.
                if ((fieldSchema.Format & FieldFormat.NumberPercent) != FieldFormat.None)
                {
                    // Do not prepend "0.0000%" to the number - we want it to be a decimal value and not a percent value!
                    s = converter.ToString(value, TypeConverterNumberValueType.Percent, numberFormatInfo);
                }
                else if ((fieldSchema.Format & FieldFormat.NumberDollar) != FieldFormat.None)
                {
                    s = converter.ToString(value, TypeConverterNumberValueType.Currency, numberFormatInfo);
                }
                else
                {
                    s = converter.ToString(value, TypeConverterNumberValueType.Regular, numberFormatInfo);
                }
            }
            else
            {
                s = converter.ToString(value, TypeConverterNumberValueType.Regular);
            }
            bo.Set(fieldId, s);
        }

        /// <summary>
        /// Sets the value of the specified date field.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="value">The value to set.</param>
        public static void Set([NotNull]this IBusinessObject bo, int fieldId, DateTime value)
        {
            // DateTime.MinValue clears the field by storing an empty string, so it works as "no
            // date".
            if (value == DateTime.MinValue)
            {
                bo.Set(fieldId, string.Empty);
                return;
            }

            var fieldSchema = bo.InfoArea.Schema[fieldId];
            bo.Set(fieldId, bo.Session.TypeConverter.ToString(value, fieldSchema.ToDateStringType()));
        }

        /// <summary>
        /// Sets the value of the specified time field.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="value">The value to set.</param>
        public static void Set([NotNull]this IBusinessObject bo, int fieldId, TimeSpan value)
        {
            var fieldSchema = bo.InfoArea.Schema[fieldId];
            var stringValue = bo.Session.TypeConverter.ToString(value, fieldSchema.ToTimeStringType());
            bo.Set(fieldId, stringValue);
        }

        /// <summary>
        /// Sets the value of the specified bool field.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="value">The value to set.</param>
        public static void Set([NotNull]this IBusinessObject bo, int fieldId, bool value)
        {
            bo.Set(fieldId, bo.Session.TypeConverter.ToString(value));
        }

        /// <summary>
        /// Sets the value of the field with the specified name in the business object.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="value">The value to set.</param>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public static void SetObject([NotNull]this IBusinessObject bo, int fieldId, object value)
        {
            var fieldSchema = bo.InfoArea.Schema[fieldId];
            var type = fieldSchema.DataType;
            switch (type)
            {
                case FieldDataType.Boolean:
                    bo.Set(fieldId, (bool)value);
                    break;
                case FieldDataType.Timestamp:
                    bo.Set(fieldId, (DateTime)value);
                    break;
                case FieldDataType.Real:
                    bo.Set(fieldId, Convert.ToDouble(value, CultureInfo.CurrentCulture));
                    break;
                case FieldDataType.LongInteger:
                    // Fields longer than 9 digits hold 64-bit values and go through Convert.ToInt64;
                    // shorter fields go through Convert.ToInt32.
                    if (fieldSchema.Length > 9)
                    {
                        bo.Set(fieldId, bo.Session.TypeConverter.ToString(Convert.ToInt64(value, CultureInfo.CurrentCulture), TypeConverterNumberValueType.Integer));
                        break;
                    }
                    bo.Set(fieldId, Convert.ToInt32(value, CultureInfo.CurrentCulture));
                    break;
                case FieldDataType.ShortInteger:
                    bo.Set(fieldId, Convert.ToInt16(value, CultureInfo.CurrentCulture));
                    break;
                case FieldDataType.Time:
                    bo.Set(fieldId, (TimeSpan)value);
                    break;
                case FieldDataType.Catalog:
                case FieldDataType.CatalogMultiple:
                    if (bo.CatalogValueEncoding == CatalogValueEncoding.NumericValue)
                    {
                        bo.Set(fieldId, Convert.ToInt32(value, CultureInfo.CurrentCulture));
                    }
                    else
                    {
                        // With text encoding the value must already be a string; other types throw
                        // InvalidCastException.
                        bo.Set(fieldId, (string)value);
                    }
                    break;
                case FieldDataType.Alpha:
                case FieldDataType.Email:
                    bo.Set(fieldId, (string)value);
                    break;

                default:
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
                                                                  "Failed to set field value! Unsupported data type '{0}'.",
                                                                  fieldSchema.DataType));
            }
        }

        /// <summary>
        /// Sets the values.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="values">The values to set.</param>
        /// <returns>The business object.</returns>
        [CanBeNull]
        public static IBusinessObject SetValues([CanBeNull]this IBusinessObject bo, object values)
        {
            if (values == null || bo == null)
            {
                return bo;
            }

            var type = values.GetType();
            var infoArea = bo.InfoArea;
            foreach (var propertyInfo in type.GetProperties())
            {
                // Each public property name of the value object is mapped to a field id. A null
                // property value clears that field instead of setting it.
                var fieldId = infoArea.ToFieldId(propertyInfo.Name);
                var value = propertyInfo.GetValue(values, null);
                if (value == null)
                {
                    bo.Clear(fieldId);
                }
                else
                {
                    bo.SetObject(fieldId, value);
                }
            }
            return bo;
        }

        #endregion

        #region Clear

        /// <summary>
        /// Clears the fields in the business object so that the fields are not considered set anymore.
        /// </summary>
        /// <param name="bo">The bo.</param>
        public static void Clear([NotNull]this IBusinessObject bo)
        {
            // The field ids are copied first, because clearing changes FieldIds while the loop
            // runs.
            var fieldIds = bo.FieldIds.ToArray();
            foreach (var fieldId in fieldIds)
            {
                bo.Clear(fieldId);
            }
        }

        #endregion // Clear

        #region GetXXX Methods

        /// <summary>
        /// Gets the value of the specified field if it is an 64-bit integer value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A Int64 value or <paramref name="defaultValue"/> if there is no value.</returns>
        public static Int64 GetInt64([NotNull]this IBusinessObject bo, int fieldId, Int64 defaultValue = (Int64)0)
        {
            return bo.Session.TypeConverter.ToInt64(bo.Get(fieldId), defaultValue);
        }

        /// <summary>
        /// Gets the value of the specified field if it is an 32-bit integer value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>A Int32 value or <paramref name="defaultValue"/> if there is no value.</returns>
        public static int GetInt32([NotNull]this IBusinessObject bo, int fieldId, Int32 defaultValue = 0)
        {
            return bo.Session.TypeConverter.ToInt32(bo.Get(fieldId), defaultValue);
        }

        /// <summary>
        /// Gets the value of the specified field if it is a percentage value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>A double value.</returns>
        public static double GetDouble([NotNull]this IBusinessObject bo, int fieldId)
        {
            return bo.Session.TypeConverter.ToDouble(bo.Get(fieldId), 0.0, TypeConverterNumberValueType.Regular);
        }

        /// <summary>
        /// Gets the double.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static double GetDouble([NotNull]this IBusinessObject bo, int fieldId, double defaultValue)
        {
            return bo.Session.TypeConverter.ToDouble(bo.Get(fieldId), defaultValue, TypeConverterNumberValueType.Regular);
        }

        /// <summary>
        /// Gets the value of the specified field if it is a percentage value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>A double value.</returns>
        public static double GetPercent([NotNull]this IBusinessObject bo, int fieldId, double defaultValue = 0.0)
        {
            return bo.Session.TypeConverter.ToDouble(bo.Get(fieldId), defaultValue, TypeConverterNumberValueType.Percent);
        }

        /// <summary>
        /// Gets the value of the specified field if it is a percentage value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>A double value.</returns>
        public static short GetPercentAsInt16([NotNull]this IBusinessObject bo, int fieldId)
        {
            // The cast truncates toward zero, so a value of 12.9 becomes 12.
            return (short)bo.GetPercent(fieldId);
        }

        /// <summary>
        /// Gets the value of the specified field if it is a percentage value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>A double value.</returns>
        public static int GetPercentAsInt32([NotNull]this IBusinessObject bo, int fieldId)
        {
            return (int)bo.GetPercent(fieldId);
        }

        /// <summary>
        /// Gets the amount.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static double GetAmount([NotNull]this IBusinessObject bo, int fieldId, double defaultValue = 0.0)
        {
            return bo.Session.TypeConverter.ToDouble(bo.Get(fieldId), defaultValue, TypeConverterNumberValueType.Currency);
        }

        /// <summary>
        /// Gets the value of the specified field if it is a date value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>A DateTime value.</returns>
        public static DateTime GetDate([NotNull]this IBusinessObject bo, int fieldId)
        {
            return bo.Session.TypeConverter.ToDate(bo.Get(fieldId));
        }

        /// <summary>
        /// Gets the value of the specified field if it is a time value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>A TimeSpan value.</returns>
        public static TimeSpan GetTime([NotNull]this IBusinessObject bo, int fieldId)
        {
            return bo.Session.TypeConverter.ToTime(bo.Get(fieldId));
        }

        /// <summary>
        /// Gets the time span.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="unitFieldId">The unit field id.</param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException"><c>GetTimeSpan</c> is only supported on business objects with <c>CatalogValueEncoding</c> set to <c>Numeric</c>.</exception>
        public static TimeSpan GetTimeSpan([NotNull]this IBusinessObject bo, int fieldId, int unitFieldId)
        {
            // The unit field is read as a numeric catalog code, which needs numeric encoding.
            if (bo.CatalogValueEncoding != CatalogValueEncoding.NumericValue)
            {
                throw new NotSupportedException("GetTimeSpan() is only supported on business objects with 'CatalogValueEncoding' set to 'Numeric'.");
            }

            var amount = bo.GetInt32(fieldId, 0);
            var unit = (DurationUnit)bo.GetInt32(unitFieldId, 0);
            switch (unit)
            {
                case DurationUnit.Days:
                    return TimeSpan.FromDays(amount);

                case DurationUnit.Hours:
                    return TimeSpan.FromHours(amount);

                case DurationUnit.Minutes:
                    return TimeSpan.FromMinutes(amount);

                case DurationUnit.Seconds:
                    return TimeSpan.FromSeconds(amount);
            }
            // An unknown or unset unit gives TimeSpan.Zero, whatever the amount.
            return TimeSpan.Zero;
        }

        /// <summary>
        /// Gets the date and time value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldIdDate">The field id date.</param>
        /// <param name="fieldIdTime">The field id time.</param>
        /// <returns></returns>
        public static DateTime GetDateTime([NotNull]this IBusinessObject bo, int fieldIdDate, int fieldIdTime)
        {
            // An empty date parses to the converter's empty date, and the time is added to it.
            return bo.GetDate(fieldIdDate).Add(bo.GetTime(fieldIdTime));
        }

        /// <summary>
        /// Gets the start date.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldIds">The field ids.</param>
        /// <returns></returns>
        public static DateTime GetStartDateTime([NotNull]this IBusinessObject bo, DateTimeIntervalFieldIds fieldIds)
        {
            return bo.GetDateTime(fieldIds.StartDateFieldId, fieldIds.StartTimeFieldId);
        }

        /// <summary>
        /// Gets the end date.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldIds">The field ids.</param>
        /// <returns></returns>
        public static DateTime GetEndDateTime([NotNull]this IBusinessObject bo, DateTimeIntervalFieldIds fieldIds)
        {
            var fieldId = fieldIds.EndDateFieldId;
            var timeId = fieldIds.EndTimeFieldId;
            // When no end date is set, the start date is used. The end time is still preferred
            // when it is set, otherwise the start time is used.
            if (!bo.IsEmpty(fieldId))
            {
                return bo.GetDateTime(fieldId, timeId);
            }

            fieldId = fieldIds.StartDateFieldId;
            if (bo.IsEmpty(timeId))
            {
                timeId = fieldIds.StartTimeFieldId;
            }
            return bo.GetDateTime(fieldId, timeId);
        }

        /// <summary>
        /// Gets the value of the specified field if it is a short value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>A short value.</returns>
        public static short GetInt16([NotNull]this IBusinessObject bo, int fieldId)
        {
            return bo.Session.TypeConverter.ToInt16(bo.Get(fieldId), 0);
        }

        /// <summary>
        /// Gets the value of the specified field if it is a boolean value.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns>A boolean value.</returns>
        public static bool GetBoolean([NotNull]this IBusinessObject bo, int fieldId)
        {
            return bo.Session.TypeConverter.ToBoolean(bo.Get(fieldId), false);
        }

        /// <summary>
        /// Gets the catalog.
        /// </summary>
        /// <typeparam name="T">The result type.</typeparam>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException">
        /// <c>GetCatalog</c> methods require <c>ClientEnvironment.CatalogValueEncoding</c> to be <c>Numeric</c>.
        /// </exception>
        /// <exception cref="InvalidOperationException">Method GetCatalog&lt;T&gt; requires T to be an enum.</exception>
        /// <exception cref="InvalidOperationException">Method GetCatalog&lt;T&gt; may only be called if the catalog values on the business object are numeric.</exception>
        public static T GetCatalog<T>([NotNull]this IBusinessObject bo, int fieldId)
        {
            if (!typeof(T).IsEnum)
            {
                throw new InvalidOperationException("Method GetCatalog<T> requires T to be an enum.");
            }

            if (bo.CatalogValueEncoding != CatalogValueEncoding.NumericValue)
            {
                throw new InvalidOperationException("Method GetCatalog<T> may only be called if the catalog values on the business object are numeric.");
            }

            var value = bo.GetInt32(fieldId);
            return (T)Enum.ToObject(typeof(T), value);
        }

        /// <summary>
        /// Gets the unsigned 64-bit integer value of the specified field.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The UInt64 value or <paramref name="defaultValue"/> if there is no value.</returns>
        [CLSCompliant(false)]
        public static UInt64 GetUInt64([NotNull]this IBusinessObject bo, int fieldId, UInt64 defaultValue = (UInt64)0)
        {
            return ((ITypeConverterNonCLS)bo.Session.TypeConverter).ToUInt64(bo.Get(fieldId), defaultValue);
        }

        /// <summary>
        /// Gets the unsigned 32-bit integer value of the specified field.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The UInt32 value or <paramref name="defaultValue"/> if there is no value.</returns>
        [CLSCompliant(false)]
        public static UInt32 GetUInt32([NotNull]this IBusinessObject bo, int fieldId, UInt32 defaultValue = (UInt32)0)
        {
            return ((ITypeConverterNonCLS)bo.Session.TypeConverter).ToUInt32(bo.Get(fieldId), defaultValue);
        }

        /// <summary>
        /// Gets the short value of the specified field.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="fieldId">The field id.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static UInt16 GetUInt16([NotNull]this IBusinessObject bo, int fieldId, UInt16 defaultValue = (UInt16)0)
        {
            return ((ITypeConverterNonCLS)bo.Session.TypeConverter).ToUInt16(bo.Get(fieldId), defaultValue);
        }

        /// <summary>
        /// Gets the location.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="latitudeFieldId">The latitude field id.</param>
        /// <param name="longitudeFieldId">The longitude field id.</param>
        /// <returns></returns>
        public static Location GetLocation([NotNull]this IBusinessObject bo, int latitudeFieldId, int longitudeFieldId)
        {
            var latitude = bo.GetDouble(latitudeFieldId);
            var longitude = bo.GetDouble(longitudeFieldId);
            return new Location(latitude, longitude);
        }

        #endregion

        #region ToFieldAndValues Extension

        /// <summary>
        /// Converts the business object to an array of fields and their corresponding values.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns>An array of <see cref="FieldAndValue"/> objects.</returns>
        [CanBeNull]
        public static FieldAndValue[] ToFieldAndValues([CanBeNull]this IBusinessObject bo)
        {
            if (bo == null)
            {
                return null;
            }

            var result = new List<FieldAndValue>();
            foreach (var fieldId in bo.FieldIds)
            {
                var fieldAndValue = new FieldAndValue
                                        {
                                            FieldId = fieldId,
                                            Value = bo.Get(fieldId)
                                        };
                result.Add(fieldAndValue);
            }

            return result.ToArray();
        }

        #endregion // ToFieldAndValues Extension

        #region ToWriteCursorFields Extension

        /// <summary>
        /// Converts the business object to an array of <see cref="WriteCursorField"/> objects.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <returns>An array of <see cref="WriteCursorField"/> objects.</returns>
        [CanBeNull]
        internal static WriteCursorField[] ToWriteCursorFields([CanBeNull]this IBusinessObject bo)
        {
            if (bo == null)
            {
                return null;
            }

            var result = new List<WriteCursorField>();
            foreach (var fieldId in bo.FieldIds)
            {
                // Computed and virtual link fields are left out, so only fields that can be stored
                // are written.
                var category = FieldCategoryTools.ToFieldCategory(fieldId);
                switch (category)
                {
                    case FieldCategory.ComputedFields:
                    case FieldCategory.VirtualLinkFields:
                        continue;

                    default:
                        var writeCursorField = new WriteCursorField
                        {
                            FieldId = fieldId,
                            Value = bo.Get(fieldId)
                        };
                        result.Add(writeCursorField);
                        break;
                }
            }

            return result.ToArray();
        }

        #endregion // ToWriteCursorFields Extension

        #region FirstBusinessObjectOrDefault Extension

        /// <summary>
        /// Returns the first business object from the connection or <code>null</code>.
        /// </summary>
        /// <param name="bos">The business objects.</param>
        /// <returns>The first business object from the connection or <code>null</code>.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ObjectOr", Justification = "False positive!")]
        public static IBusinessObject FirstBusinessObjectOrDefault([CanBeNull]this IEnumerable<IBusinessObject> bos)
        {
            return bos == null ? null : bos.FirstOrDefault();
        }

        #endregion // FirstBusinessObjectOrDefault Extension

        #region AsLink Extension

        /// <summary>
        /// Creates a link that refers to the business object.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns>The link.</returns>
        [NotNull]
        public static IBusinessObjectLink AsLink([NotNull]this IBusinessObject bo)
        {
            if (bo == null)
            {
                throw new ArgumentNullException("bo");
            }

            // A link can only refer to a saved record, so an invalid uid is rejected here.
            if (!bo.Uid.IsValid)
            {
                throw new ArgumentException("Failed to create link! The record id of a business object used as a link is expected to be valid!");
            }

            return bo.Uid.AsLink();
        }

        /// <summary>
        /// Creates a link that refers to the business object.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="linkId">The link id.</param>
        /// <returns>The link.</returns>
        [NotNull]
        public static IBusinessObjectLink AsLink([NotNull]this IBusinessObject bo, int linkId)
        {
            if (bo == null)
            {
                throw new ArgumentNullException("bo");
            }

            if (!bo.Uid.IsValid)
            {
                throw new ArgumentException("Failed to create link! The record id of a business object used as a link is expected to be valid!");
            }

            return bo.Uid.AsLink(linkId);
        }

        /// <summary>
        /// Converts business objects to links.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <param name="linkName">Name of the link.</param>
        /// <returns>The link.</returns>
        [NotNull]
        public static IBusinessObjectLink AsLink([NotNull]this IBusinessObject bo, string linkName)
        {
            if (bo == null)
            {
                throw new ArgumentNullException("bo");
            }

            if (!bo.Uid.IsValid)
            {
                throw new ArgumentException("Failed to create link! The record id of a business object used as a link is expected to be valid!");
            }

            return bo.Uid.AsLink(linkName);
        }

        /// <summary>
        /// Converts business objects to links.
        /// </summary>
        /// <param name="bos">The bos.</param>
        /// <returns></returns>
        [NotNull]
        public static IEnumerable<IBusinessObjectLink> AsLinks([CanBeNull]this IEnumerable<IBusinessObject> bos)
        {
            if (bos != null)
            {
                foreach (var bo in bos)
                {
                    // The conversion runs lazily, so an invalid object throws during enumeration,
                    // not when AsLinks is called.
                    yield return bo.AsLink();
                }
            }
        }

        #endregion // AsLink Extension

        #region ToResultSet Extension

        /// <summary>
        /// Converts a sequence of business objects to a result set.
        /// </summary>
        /// <param name="bos">The sequence of business objects.</param>
        /// <returns>A result set containing the business objects.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="bos"/> parameter is <code>null</code>.</exception>
        [NotNull]
        public static IQueryResultSet ToResultSet([NotNull]this IEnumerable<IBusinessObject> bos)
        {
            if (bos == null)
            {
                throw new ArgumentNullException("bos");
            }

            QueryResultSet result = null;
            foreach (var bo in bos)
            {
                // The query statement is built from the first object's info area and fields. Later
                // objects are added without checking that they match.
                if (result == null)
                {
                    var statement = new QueryStatement();
                    statement.From(bo.InfoArea.InfoAreaId).Select(bo.FieldIds);
                    result = new QueryResultSet(statement);
                }
                result.Rows.Add(new[] { bo });
            }
            // An empty sequence gives an empty result set with a blank statement instead of null.
            return result ?? new QueryResultSet(new QueryStatement());
        }

        /// <summary>
        /// Converts a sequence of business objects to a result set.
        /// </summary>
        /// <typeparam name="T">The type of business objects in the sequence.</typeparam>
        /// <param name="bos">The sequence of business objects.</param>
        /// <returns>A result set containing the business objects.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="bos"/> parameter is <code>null</code>.</exception>
        [NotNull]
        public static IQueryResultSet ToResultSet<T>([NotNull]this IEnumerable<T> bos) where T : IBusinessObject
        {
            if (bos == null)
            {
                throw new ArgumentNullException("bos");
            }

            QueryResultSet result = null;
            foreach (var bo in bos)
            {
                if (result == null)
                {
                    var statement = new QueryStatement();
                    statement.From(bo.InfoArea.InfoAreaId).Select(bo.FieldIds);
                    result = new QueryResultSet(statement);
                }
                result.Rows.Add(new IBusinessObject[] { bo });
            }
            return result ?? new QueryResultSet(new QueryStatement());
        }

        #endregion // ToResultSet Extension

        #region Format Extension

        /// <summary>
        /// Converts the value from the specified business object field into a string of the specified data type in the specified culture.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="fieldId">The field's id.</param>
        /// <param name="typeConverter">The type converter.</param>
        /// <returns>The string in the specified culture.</returns>
        public static string Format([NotNull]this IBusinessObject bo, int fieldId, ITypeConverter typeConverter)
        {
            if (bo == null)
            {
                throw new ArgumentNullException("bo");
            }

            var hostValue = bo.Get(fieldId);
            if (typeConverter == null)
            {
                // Without a target converter the raw stored value is returned.
                return hostValue;
            }

            var fieldSchema = bo.InfoArea.Schema[fieldId];
            return bo.Session.TypeConverter.Convert(hostValue, fieldSchema, typeConverter);
        }

        #endregion // Format Extension

        #region GetLinkRecordUid Extension

        /// <summary>
        /// Gets the record uid of the record that the specified link refers to in the context of the specified business object.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="link">The link schema.</param>
        /// <returns></returns>
        public static RecordUid GetLinkRecordUid(this IBusinessObject bo, ILinkSchema link)
        {
            if (bo == null)
            {
                return RecordUid.Invalid;
            }

            return bo.GetLinkRecordUid(link.LinkId, link.DestinationInfoAreaId, link.LinkFields);
        }

        /// <summary>
        /// Gets the record uid of the record that the specified link refers to in the context of the specified business object.
        /// The specified field must be a link field.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="linkFieldId">The id of a link field.</param>
        /// <returns>The record uid of the linked record or <see cref="RecordUid.Invalid"/> if the specified link is not set.</returns>
        public static RecordUid GetLinkRecordUid([CanBeNull]this IBusinessObject bo, int linkFieldId)
        {
            if (bo == null)
            {
                return RecordUid.Invalid;
            }

            // A field with link schema is a real link field and is resolved through its key
            // fields. Otherwise the field must carry the rep-id attribute, checked below.
            var linkSchema = bo.InfoArea.Schema[linkFieldId].Link;
            if (linkSchema != null)
            {
                // non-virtual link (scalar or aggregate)
                return bo.GetLinkRecordUid(linkSchema.LinkId, linkSchema.DestinationInfoAreaId, linkSchema.Fields);
            }

            // link provided as 'standard' field
            var repFieldSchema = GetRepIdFieldSchema(bo.InfoArea.Schema, linkFieldId);
            if (repFieldSchema == null)
            {
                throw new ArgumentException("Failed to get link record uid! The specified field is not a link field.");
            }

            // Since repIdFieldId is guaranteed to identify a link field, it has to be an integer field!
            Debug.Assert(repFieldSchema.DataType == FieldDataType.LongInteger);
            var repIdFieldId = repFieldSchema.FieldId;

            // Read field if it is not set on the client.
            if (!bo.IsSet(repIdFieldId) && bo.Uid.IsValid)
            {
                bo.Read(new[] { repIdFieldId });
            }

            var recordId = bo.GetInt64(repIdFieldId);
            if (recordId == 0)
            {
                return RecordUid.Invalid;
            }

            // A rep-id link always points into the info area "ID", whatever the field's own info
            // area is.
            return RecordUid.From("ID", RecordId.FromInt64(recordId));
        }

        /// <summary>
        /// Resolves a link into a record uid from the key fields on this object. Missing key fields
        /// are read from the server only when the object has a valid uid. An all-zero key gives
        /// RecordUid.Invalid. Any key shape other than the generic, one-field, two-field or
        /// four-field "KP" cases throws NotSupportedException.
        /// </summary>
        private static RecordUid GetLinkRecordUid([NotNull]this IBusinessObject bo, int linkId, string destinationInfoAreaId, IList<DataModelLinkField> fields)
        {
            if (LinkIds.IsGenericLink(linkId))
            {
                // A generic link keeps its target in the fixed fields 4006, 4007 and 4008. If any
                // one of them is unset, all three are read together, so the uid is built from
                // values of one read.
                if (!bo.IsSet(RepIdFieldId) || !bo.IsSet(StatNoFieldId) || !bo.IsSet(SeqNoFieldId))
                {
                    if (bo.Uid.IsValid)
                    {
                        bo.Read(new[] { RepIdFieldId, StatNoFieldId, SeqNoFieldId });
                    }
                }
                var repId = bo.Get(RepIdFieldId);
                var statNo = bo.GetInt32(StatNoFieldId);
                var seqNo = bo.GetUInt32(SeqNoFieldId);
                // The link counts as unset only when all three parts are empty or zero. A set rep
                // id with a zero StatNo and SeqNo still gives a uid.
                if (string.IsNullOrEmpty(repId) && statNo == 0 && seqNo == 0)
                {
                    return RecordUid.Invalid;
                }
                // For a generic link the target info area comes from the value of field 4006, not
                // from destinationInfoAreaId.
                return RecordUid.From(repId, RecordId.FromStatNoSeqNo(statNo, seqNo));
            }

            // When there's more than one field, they must be StatNo and SeqNo, be we cannot check this because BusinessObjects can be readonly.
            if (fields.Count == 1)
            {
                // KA and ZE has one field that is numeric
                var keyFieldId = fields[0].SourceFieldId;
                // A one-field key is read as a 64-bit integer. A non-numeric key could not be
                // turned into a RecordId, so it is rejected before any read.
                if (!bo.InfoArea.Schema[keyFieldId].IsNumeric())
                {
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
                        "Failed to get link record uid! Info area {0} has a key that does not support this operation.", bo.InfoArea));
                }
                if (!bo.IsSet(keyFieldId))
                {
                    if (bo.Uid.IsValid)
                    {
                        bo.Read(new[] { keyFieldId });
                    }
                }
                var key = bo.GetInt64(keyFieldId);
                if (key == 0)
                {
                    return RecordUid.Invalid;
                }
                return RecordUid.From(destinationInfoAreaId, RecordId.FromInt64(key));
            }
            else if (fields.Count == 2)
            {
                // Two link fields are taken by position: index 0 is StatNo and index 1 is SeqNo.
                // The order of the schema's field list must therefore not change.
                var statNoFieldId = fields[0].SourceFieldId;
                var seqNoFieldId = fields[1].SourceFieldId;
                if (!bo.IsSet(seqNoFieldId) || !bo.IsSet(statNoFieldId))
                {
                    if (bo.Uid.IsValid)
                    {
                        bo.Read(new[] { statNoFieldId, seqNoFieldId });
                    }
                }
                var statNo = bo.GetInt32(statNoFieldId);
                var seqNo = bo.GetUInt32(seqNoFieldId);
                if (statNo == 0 && seqNo == 0)
                {
                    return RecordUid.Invalid;
                }
                return RecordUid.From(destinationInfoAreaId, RecordId.FromStatNoSeqNo(statNo, seqNo));
            }
            else if (fields.Count == 4 && destinationInfoAreaId == "KP")
            {
                var statNoFieldId = fields[2].SourceFieldId;
                var seqNoFieldId = fields[3].SourceFieldId;
                if (!bo.IsSet(seqNoFieldId) || !bo.IsSet(statNoFieldId))
                {
                    if (bo.Uid.IsValid)
                    {
                        bo.Read(new[] { statNoFieldId, seqNoFieldId });
                    }
                }
                var statNo = bo.GetInt32(statNoFieldId);
                var seqNo = bo.GetUInt32(seqNoFieldId);
                if (statNo == 0 && seqNo == 0)
                {
                    return RecordUid.Invalid;
                }
                return RecordUid.From("PE", RecordId.FromStatNoSeqNo(statNo, seqNo));
            }

            // Reached for generic-free links with zero or three fields, or with four fields when
            // the destination is not "KP".
            throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
                "Failed to get link record uid! Info area {0} has a key that does not support this operation.", bo.InfoArea));

        }

        /// <summary>
        /// Gets the schema of the integer field that holds the representative id referenced by the specified field.
        /// </summary>
        /// <param name="schema">The info area schema.</param>
        /// <param name="repFieldId">The field id.</param>
        /// <returns>The schema of the representative id field or <code>null</code> if there is none.</returns>
        private static IFieldSchema GetRepIdFieldSchema([NotNull] IInfoAreaSchema schema, int repFieldId)
        {
            // Returns the LongInteger rep-id field for a field whose attributes intersect
            // 0x0E000000. An Email field is first redirected to its associated field; a negative
            // AssociatedFieldId means there is none.
            var fieldSchema = schema[repFieldId];
            if (((int)fieldSchema.Attributes & RepIdFieldAttributeMask) == 0)
            {
                return null;
            }

            if (fieldSchema.DataType == FieldDataType.Email)
            {
                if (fieldSchema.AssociatedFieldId < 0)
                {
                    return null;
                }

                fieldSchema = schema[fieldSchema.AssociatedFieldId];
            }

            // The attribute mask is checked again on the associated field, because the Email
            // field's flag alone does not prove that the target field is a rep-id field.
            if (fieldSchema.DataType == FieldDataType.LongInteger && ((int)fieldSchema.Attributes & RepIdFieldAttributeMask) != 0)
            {
                return fieldSchema;
            }

            return null;
        }

        #endregion

        #region SetLinkRecordUid Extension

        /// <summary>
        /// Sets the record uid of the record that the specified link refers to in the context of the specified business object.
        /// Note that clients can set linked fields only through "link fields".
        /// "Standard" fields can only be set using the command parameter Links.
        /// The specified field must be link field.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="linkFieldId">The id of a link field</param>
        /// <param name="uid">The record uid of the record to set the link to or <see cref="RecordUid.Invalid"/> to clear the link.</param>
        public static void SetLinkRecordUid([CanBeNull]this IBusinessObject bo, int linkFieldId, RecordUid uid)
        {
            if (bo == null)
            {
                return;
            }

            var linkSchema = bo.InfoArea.Schema[linkFieldId].Link;
            if (linkSchema == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to set link using record uid! Field #{0} is not a link field in {1}.", linkFieldId, bo), "linkFieldId");
            }

            // Generic links write the target info area id into field 4006 and the StatNo and SeqNo
            // into 4007 and 4008. Other links write only the two key fields named by the link
            // schema.
            if (LinkIds.IsGenericLink(linkSchema.LinkId))
            {
                bo.Set(RepIdFieldId, uid.InfoAreaId);
                bo.SetLinkRecordUid(StatNoFieldId, SeqNoFieldId, uid);
            }
            else
            {
                // Non-generic links are expected to have exactly two key fields, ordered StatNo
                // then SeqNo.
                Assumes.IsTrue(linkSchema.Fields.Length == 2, "Expecting 2 link fields StatNo, SeqNo");

                var statNoFieldId = linkSchema.Fields[0].SourceFieldId;
                var seqNoFieldId = linkSchema.Fields[1].SourceFieldId;
                bo.SetLinkRecordUid(statNoFieldId, seqNoFieldId, uid);
            }
        }

        #endregion

        #region LastModified
        /// <summary>
        /// If CRM user has rights to Date Precision Rights, FieldIds.TimestampEx:Date_Ex_ fields contains last Modified Date and Time.
        /// If User doesn't have Date Precision Right the FieldIds.Timestamp:Date_fields contains last Modified Date and Time
        /// </summary>
        /// <param name="bo">The 'Update Cursor Name'</param>
        /// <returns>The Last Modified DateTime</returns>
        public static DateTime GetLastModified([NotNull]this IBusinessObject bo)
        {
            // The extended timestamp fields (4011, 4016) are preferred. If they parse to
            // DateTime.MinValue, the code falls back to the standard fields 4010 and 4015.
            var lastModified = bo.GetDateTime(TimestampExDateFieldId, TimestampExTimeFieldId);
            if (DateTime.MinValue == lastModified)
            { 
                lastModified = bo.GetDateTime(TimestampDateFieldId, TimestampTimeFieldId);
            }
            return lastModified;
        }

        /// <summary>
        /// If CRM user has rights to Date Precision Rights, FieldIds.TimestampExUTC contains last Modified Date and Time in UTC
        /// </summary>
        /// <param name="bo">The 'Update Cursor Name'</param>
        /// <returns>The Last Modified DateTime in UTC</returns>
        public static DateTime GetLastModifiedUtc([NotNull]this IBusinessObject bo)
        {
            var lastModified = bo.GetLastModified();
            // The local time is converted by the session, so the result depends on the session's
            // time zone and not the machine's.
            return bo.Session.ConvertLocalToUtc(lastModified);
        }
        #endregion LastModified

        #region SetLinkRecordUid Extension
        /// <summary>
        /// Sets the record uid of the record that the specified link refers to in the context of the specified business object.
        /// The specified fields must be StatNo and SeqNo respectively.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <param name="statNoFieldId">The id of the StatNo field</param>
        /// <param name="seqNoFieldId">The id of the SeqNo field</param>
        /// <param name="uid">The record uid of the record to set the link to or <see cref="RecordUid.Invalid"/> to clear the link.</param>
        public static void SetLinkRecordUid([NotNull]this IBusinessObject bo, int statNoFieldId, int seqNoFieldId, RecordUid uid)
        {
            // Setting RecordUid.Invalid writes whatever StatNo and SeqNo the invalid id splits
            // into. The link fields are overwritten, not cleared.
            var statSeq = uid.RecordId.ToStatNoSeqNo();
            bo.Set(statNoFieldId, statSeq.StatNo);
            bo.Set(seqNoFieldId, statSeq.SeqNo);
        }

        #endregion

        #region ToFilter

        /// <summary>
        /// Converts the business object to a filter where each field on the business object will be used to compare by value.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns>A filter that can be used to match the information in the business object.</returns>
        public static IFilterNode ToFilter([NotNull]this IBusinessObject bo)
        {
            var filter = bo.FieldIds.Select(fieldId => Filter.Equals(fieldId, (IFilterValue)Filter.Value(bo, fieldId))).Cast<IFilterNode>();
            return Filter.And(filter);
        }

        #endregion // ToFilter

        #region ToPrettyString

        /// <summary>
        /// Converts the business object to a pretty string representation for logging or debugging.
        /// </summary>
        /// <param name="bo">The business object.</param>
        /// <returns>A pretty string</returns>
        public static string ToPrettyString([CanBeNull]this IBusinessObject bo)
        {
            return _defaultPrettyPrinter.Execute(bo);
        }
        #endregion // ToPrettyString
    }
}
