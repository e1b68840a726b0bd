using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Schema;
using update.Lib.Contracts.Web.Json;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.Feeds;
using update.Web.Extensions;

namespace update.Web.Channels
{
    /// <summary>
    /// Web methods for generic data operations. The methods are purely meta data driven and work on any
    /// info area, no matter if system or custom. The web methods use a simple json-serializable object model.
    /// </summary>
    [Channel]
    public class CrudChannel : Channel
    {
        #region Create()

        /// <summary>
        /// Create a record.
        /// </summary>
        /// <param name="writer">Response data; use this to write the method's output data.</param>
        /// <param name="infoAreaId">Info area id, for example 'AD'.</param>
        /// <param name="fields">The field values to write on the new record.</param>
        /// <param name="options"><see cref="CrudCreateOptions"/></param>
        [ChannelMethod]
        public virtual void Create(IChannelWriter writer, string infoAreaId, CrudWriteField[] fields, CrudCreateOptions options)
        {
            var result = Services.Get<ICrudService>().Create(infoAreaId, fields, options);
            CrudFeed.Feed(this, writer, result);
        }

        /// <summary>
        /// Object model for a field value to write.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class CrudWriteField : ICrudWriteField
        {
            /// <summary>
            /// The alias of the field to write. The alias is used to identify fields in all generic data channels.
            /// Unless sufficient information for a unique identification is provided (see <seealso cref="CrudField"/>),
            /// the alias must be unique within the target info area.
            /// </summary>
            public string Field { get; set; }

            /// <summary>
            /// The value to write.
            /// </summary>
            public string Value { get; set; }
        }

        #endregion


        #region Read()

        /// <summary>
        /// Read a record. Most of the time, <see cref="ReadFields"/> are better suitable because they cover all
        /// limitations on generic data row writing. There are few cases when you can't use ReadFields, for example
        /// because it doesn't support storables or because its object graph structure needs to be more complex
        /// than the structure of <see cref="CrudReadResult"/>.
        /// </summary>
        /// <param name="writer">Response data; use this to write the method's output data.</param>
        /// <param name="fields">The fields to read.</param>
        /// <param name="uid">Identifies the row to read.</param>
        /// <param name="options"><see cref="CrudReadOptions"/></param>
        [ChannelMethod]
        public virtual void Read(IChannelWriter writer, RecordUid uid, string[] fields, CrudReadOptions options)
        {
            var result = Services.Get<ICrudService>().Read(uid, fields, options);
            CrudFeed.Feed(this, writer, result);
        }

        #endregion


        #region ReadFields()

        /// <summary>
        /// Read a record.
        /// </summary>
        /// <param name="writer">Response data; use this to write the method's output data.</param>
        /// <param name="fields">The fields to read.</param>
        /// <param name="uid">Identifies the row to read.</param>
        /// <param name="options"><see cref="CrudReadFieldsOptions"/></param>
        [ChannelMethod]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public virtual void ReadFields(IChannelWriter writer, RecordUid uid, string[] fields, CrudReadFieldsOptions options)
        {
            var ret = Services.Get<ICrudService>().ReadFields(uid, fields, options);
            ICrudReadEntity entity = ret.Root;
            if (entity == null)
            {
                return;
            }
            entity.BusinessObject.Uid.Feed(writer);
            var maskedFieldIds = new List<int>();
            if (InfoAreaFieldsHidingHelper.MaskedFields.ContainsKey(entity.BusinessObject.InfoArea.InfoAreaId))
                maskedFieldIds.AddRange(InfoAreaFieldsHidingHelper.MaskedFields[entity.BusinessObject.InfoArea.InfoAreaId]);
            writer.WriteArrayStart("values");
            foreach (var field in entity.Fields)
            {
                if (field.Values.Count > 1)
                {
                    writer.WriteArrayStart("values");
                    foreach (var val in field.Values)
                    {
                        writer.Write(maskedFieldIds.Contains(val.FieldId) ? InfoAreaFieldsHidingHelper.HidingMask : val.Value);
                    }
                    writer.WriteArrayEnd();
                }
                else
                {
                    ICrudReadFieldValue val = field.Values.FirstOrDefault();
                    writer.Write(val != null ? (maskedFieldIds.Contains(val.FieldId) ? InfoAreaFieldsHidingHelper.HidingMask : val.Value) : null);
                }
            }
            writer.WriteArrayEnd();
        }

        #endregion


        #region Update()

        /// <summary>
        /// Update a record.
        /// </summary>
        /// <param name="writer">Response data; use this to write the method's output data.</param>
        /// <param name="fields">The field values to write.</param>
        /// <param name="uid">Identifies the row to update.</param>
        /// <param name="options"><see cref="CrudUpdateOptions"/></param>
        [ChannelMethod]
        public virtual void Update(IChannelWriter writer, RecordUid uid, CrudWriteField[] fields, CrudUpdateOptions options)
        {
            var result = Services.Get<ICrudService>().Update(uid, fields, options);
            CrudFeed.Feed(this, writer, result);
        }

        #endregion


        #region Delete()

        /// <summary>
        /// Delete a record.
        /// </summary>
        /// <param name="writer">Response data; use this to write the method's output data.</param>
        /// <param name="uid">Identifies the row to delete.</param>
        [ChannelMethod]
        public virtual void Delete(IChannelWriter writer, RecordUid uid)
        {
            var result = Services.Get<ICrudService>().Delete(uid);
            CrudFeed.Feed(this, writer, result);
        }

        #endregion


        #region ExecuteBatch()

        /// <summary>
        /// Execute a batch of create, read, update and delete operations.
        /// </summary>
        [ChannelMethod]
        public virtual void ExecuteBatch(IChannelWriter writer, ExecuteBatchOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            CrudRequest[] requests = options.Requests;
            IList<ICrudResult> results = Services.Get<ICrudService>().ExecuteBatch(requests, options.DisableTransaction);
            CrudFeed.Feed(this, writer, requests, results);
        }

        /// <summary>
        /// Options for the request.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteBatchOptions
        {
            /// <summary>
            /// The requests to execute.
            /// </summary>
            public CrudRequest[] Requests { get; set; }

            /// <summary>
            /// This option exists, because after an exception in a stored procedure, the transaction may not be
            /// committable, so we can't use a transaction to guarantee sql integrity.
            /// </summary>
            public bool DisableTransaction { get; set; }
        }

        #endregion


        #region Classes shared with Create, Update, ExecuteBatch

        /// <summary>
        /// Base type for write requests.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public abstract class CrudWriteRequestBase : CrudRequest, ICrudWriteRequestBase
        {
            /// <summary>
            /// The fields to write.
            /// </summary>
            public CrudWriteField[] Fields { get; set; }

            ICollection<ICrudWriteField> ICrudWriteRequestBase.Fields
            {
                get
                {
                    return Fields;
                }
            }

            /// <summary>
            /// Corresponds to <see cref="ICrudWriteRequestBase"/>.
            /// </summary>
            public BackReferenceLink[] BackReferenceLinks { get; set; }
        }

        /// <summary>
        /// Base type for batch operation requests.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        [JsonType(typeof(CrudReadRequest), AliasName = "Read")]
        [JsonType(typeof(CrudUpdateRequest), AliasName = "Update")]
        [JsonType(typeof(CrudCreateRequest), AliasName = "Create")]
        [JsonType(typeof(CrudDeleteRequest), AliasName = "Delete")]
        public abstract class CrudRequest : ICrudRequest
        {
            /// <summary>
            /// Corresponds to <see cref="ICrudRequest"/>.
            /// </summary>
            public string Alias { get; set; }
        }

        /// <summary>
        /// Batch request type to read a record.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class CrudReadRequest : CrudRequest, ICrudReadRequest
        {
            /// <summary>
            /// Corresponds to <see cref="ICrudReadRequest"/>.
            /// </summary>
            public RecordUid Uid { get; set; }

            /// <summary>
            /// Corresponds to <see cref="ICrudReadRequest"/>.
            /// </summary>
            public string[] Fields { get; set; }

            /// <summary>
            /// Corresponds to <see cref="ICrudReadRequest"/>.
            /// </summary>
            public CrudReadOptions Options { get; set; }
        }

        /// <summary>
        /// Batch operation request type to create a record.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class CrudCreateRequest : CrudWriteRequestBase, ICrudCreateRequest
        {
            /// <summary>
            /// The info area of the record to create.
            /// </summary>
            public string InfoAreaId { get; set; }

            /// <summary>
            /// Corresponds to <see cref="ICrudCreateRequest"/>.
            /// </summary>
            public CrudCreateOptions Options { get; set; }
        }

        /// <summary>
        /// Batch operation request type to update a record.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class CrudUpdateRequest : CrudWriteRequestBase, ICrudUpdateRequest
        {
            /// <summary>
            /// The target record.
            /// </summary>
            public RecordUid Uid { get; set; }

            /// <summary>
            /// Corresponds to <see cref="ICrudUpdateRequest"/>.
            /// </summary>
            public CrudUpdateOptions Options { get; set; }
        }

        /// <summary>
        /// Batch operation request type to delete a record.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class CrudDeleteRequest : CrudRequest, ICrudDeleteRequest
        {
            /// <summary>
            /// The target record to delete.
            /// </summary>
            public RecordUid Uid { get; set; }
        }

        #endregion
    }
}
