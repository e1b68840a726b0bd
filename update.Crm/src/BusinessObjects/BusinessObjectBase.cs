using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Extensions;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Represents a generic cbis business object.
    /// </summary>
    /// <remarks>
    /// Business objects are the primary data holder classes used for reading and writing application data.
    /// A business object is a data structure containing a number of fields.
    /// Each field refers to a system field defined by a cbis info area.
    /// </remarks>
    public abstract class BusinessObjectBase
        : IBusinessObject, ICloneable
    {
        private RecordUid _uid = RecordUid.Invalid;
        private IInfoAreaService _infoArea;
        private ICrmBaseSession _session;
        private FieldValues _values;
        private IInfoAreaSchema _infoAreaSchema;

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObjectBase"/> class.
        /// </summary>
        /// <param name="infoArea">The info area service of the cbis info area from which field contents are provided.</param>
        /// <param name="templateName">The name of a template defining the data layout of the business object.</param>
        /// <remarks>
        /// When a template name is passed to this constructor, this business object layout is defined by information retrieved
        /// from the business object registry, see: <see cref="update.Crm.Schema.IBusinessObjectTemplateProvider"/>.
        /// </remarks>
        protected BusinessObjectBase(IInfoAreaService infoArea, string templateName)
        {
            // Every later step needs a non-null service, so this check must come first.
            Requires.NotNull(infoArea, "infoArea");
            _infoArea = infoArea;

            // remember session for easier access
            // it must not change during execution!
            _session = _infoArea.Session;

            // get schema definition - function shouldn't fail - see contract
            IInfoAreaSchema schema = infoArea.Schema;
            // Fails early on an unknown info area id, so a business object is never built without
            // a schema.
            if (schema == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Failed to create business object! Invalid/unknown info area id '{0}'.",
                        infoArea.InfoAreaId));
            }

            // Sets the info area id on the uid before any template runs, so ApplyTemplate already
            // sees the correct info area.
            _uid.InfoAreaId = _infoArea.InfoAreaId;
            _values = new FieldValues();

            // The template is applied only when a name is given and the schema also implements
            // IBusinessObjectTemplateProvider; otherwise the object starts with no field values.
            if (!string.IsNullOrEmpty(templateName))
            {
                IBusinessObjectTemplateProvider provider = schema as IBusinessObjectTemplateProvider;
                if (provider != null)
                {
                    provider.ApplyTemplate(this, templateName);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObjectBase"/> class.
        /// </summary>
        /// <param name="infoArea">The info area service of the cbis info area from which field contents are provided.</param>
        /// <param name="recordId">The unique id of the business object data or <see cref="F:RecordId.New"/>.</param>
        protected BusinessObjectBase(IInfoAreaService infoArea, RecordId recordId)
            : this(infoArea, (string)null)
        {
            // Runs after the base constructor, so the record id is set once the uid's info area id
            // is already in place.
            RecordId = recordId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObjectBase"/> class.
        /// </summary>
        /// <param name="infoArea">The info area service of the cbis info area from which field contents are provided.</param>
        protected BusinessObjectBase(IInfoAreaService infoArea)
            : this(infoArea, (string)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObjectBase"/> class
        /// as a clone of an existing business object.
        /// </summary>
        /// <param name="bo">The business object that should be cloned.</param>
        protected BusinessObjectBase(IBusinessObject bo)
        {
            // The clone does not copy its data: Attach makes it share the source's FieldValues
            // instance and schema.
            Attach(bo);
        }

        /// <summary>
        /// Detaches the business object from its current <see cref="P:InfoArea" />
        /// and attaches it to a new info area service.
        /// </summary>
        /// <param name="bo">The business object that should be attached to a different info area.</param>
        public void Attach(IBusinessObject bo)
        {
            Requires.NotNull(bo, "bo");

            // Only BusinessObjectBase instances can be attached, because their private fields are
            // copied directly.
            BusinessObjectBase rhs = bo as BusinessObjectBase;
            if (rhs == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Failed to attach business object! Business object '{0}' cannot be attached to '{1}'.",
                        bo,
                        this),
                    "bo");
            }

            // Throws when both objects already hold the same service instance, even though the
            // message says the services must be the same.
            if (_infoArea == rhs._infoArea)
            {
                throw new ArgumentException(
                    "Failed to attach business object! The info area services of both business object must reference the same instance.",
                    "bo");
            }

            _infoArea = rhs._infoArea;
            _session = rhs._session;
            _infoAreaSchema = rhs._infoAreaSchema;
            // Assigns the reference, so both objects share one FieldValues; a Set on either object
            // is seen by the other.
            _values = rhs._values;
            _uid = rhs._uid;
            CatalogValueEncoding = rhs.CatalogValueEncoding;
        }

        #region IBusinessObject Members

        /// <inheritdoc/>
        public RecordId RecordId
        {
            get { return _uid.RecordId; }
            set { _uid.RecordId = value; }
        }

        /// <inheritdoc/>
        public virtual IInfoAreaSchema Schema
        {
            // Reads the schema lazily and caches it on first use. The InfoArea setter and Attach
            // both replace the cached value.
            [DebuggerStepThrough]
            get { return _infoAreaSchema ?? (_infoAreaSchema = InfoArea.Schema); }
        }

        /// <inheritdoc/>
        public ICrmBaseSession Session { get { return _session; } }

        /// <inheritdoc/>
        public IInfoAreaService InfoArea
        {
            get { return _infoArea; }
            set
            {
                // Setting the same instance again does nothing, which keeps the cached session and
                // schema as they are.
                if (_infoArea == value)
                {
                    return;
                }

                if (value == null)
                {
                    throw new ArgumentNullException("value", "The info area of a business object must not be set to null.");
                }

                _infoArea = value;

                // remember session for easier access
                // it must not change during execution!
                _session = _infoArea.Session;
                // Session, schema and uid info area id are all refreshed together, so they always
                // match the new service.
                _infoAreaSchema = _infoArea.Schema;
                _uid.InfoAreaId = _infoArea.InfoAreaId;
            }
        }

        /// <inheritdoc/>
        public RecordUid Uid
        {
            get
            {
                return _uid;
            }

            set
            {
                // A uid with no info area id takes this object's info area id.
                if (value.InfoAreaId == null)
                {
                    _uid = RecordUid.From(InfoArea.InfoAreaId, value.RecordId);
                    return;
                }

                // Accepts an exact ordinal match or an id whose base info area id equals this one;
                // any other info area id is rejected.
                if (string.Compare(value.InfoAreaId, InfoArea.InfoAreaId, StringComparison.Ordinal) != 0 &&
                    SchemaTools.ToBaseInfoAreaId(value.InfoAreaId) != InfoArea.InfoAreaId)
                {
                    throw new ArgumentException(string.Format(
                        CultureInfo.CurrentCulture,
                        "A record uid of info area '{0}' can not be set on a business object of info area '{1}'.",
                        value.InfoAreaId, InfoArea.InfoAreaId));
                }

                _uid = value;
            }
        }

        /// <inheritdoc/>
        public CatalogValueEncoding CatalogValueEncoding { get; set; }

        /// <inheritdoc/>
        public string Get(int fieldId)
        {
            return _values.Get(fieldId);
        }

        /// <inheritdoc/>
        public void Set(int fieldId, string value)
        {
            _values.Set(fieldId, value);
        }

        /// <inheritdoc/>
        public void Clear(int fieldId)
        {
            _values.Clear(fieldId);
        }

        /// <inheritdoc/>
        public bool IsSet(int fieldId)
        {
            return _values.IsSet(fieldId);
        }

        /// <inheritdoc/>
        public IEnumerable<int> FieldIds
        {
            // Lists only fields that hold a value. A cleared field may still be in Items but is
            // left out here.
            get { return _values.Items.Where(@field => @field.IsSet).Select(@field => @field.FieldId); }
        }

        /// <inheritdoc/>
        public IEnumerable<int> ChangedFieldIds
        {
            get { return _values.Items.Where(@field => @field.IsChanged).Select(@field => @field.FieldId); }
        }

        /// <inheritdoc/>
        public bool IsTrackingChanges
        {
            // Tracking is active exactly while _values is wrapped in
            // FieldValuesWithChangeTracking.
            get { return _values is FieldValuesWithChangeTracking; }
        }

        /// <inheritdoc/>
        public void BeginTrackChanges()
        {
            // A second Begin call is ignored, so change tracking never nests.
            if (IsTrackingChanges)
            {
                return;
            }

            // Wraps the current values; EndTrackChanges unwraps them again.
            FieldValuesWithChangeTracking values = new FieldValuesWithChangeTracking(_values);
            _values = values;
        }

        /// <inheritdoc/>
        public void EndTrackChanges(TrackChangesOperation operation)
        {
            if (!IsTrackingChanges)
            {
                throw new InvalidOperationException(
                    "'EndTrackChanges' mus not be called without a preceding call to 'BeginTrackChanges'!");
            }

            FieldValuesWithChangeTracking values = ((FieldValuesWithChangeTracking)_values);
            // The changes are applied before the wrapper is removed, so the result of the
            // operation ends up in the underlying values.
            values.ApplyChanges(operation);
            _values = values.UnderlyingValues;
        }
        #endregion

        /// <summary>
        /// Gets the value of a specified field.
        /// </summary>
        /// <param name="fieldNameOrId">The field index or name.</param>
        /// <returns>The field value if the field exists, or <see cref="F:String.Empty"/> otherwise.</returns>
        public string Get(string fieldNameOrId)
        {
            // A negative id means the name or id was not resolved, and Empty is returned instead
            // of throwing.
            int id = InfoArea.ToFieldId(fieldNameOrId);
            return (id >= 0)
                       ? _values.Get(id)
                       : string.Empty;
        }

        /// <summary>
        /// Returns a human readable <see cref="T:System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A human readable <see cref="T:System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Remark: Be sure that any changes to this method reflect the structure of IBusinessObject.ToString!
            using (StringWriter writer = new StringWriter(CultureInfo.CurrentCulture))
            {
                ToString(writer);
                return writer.ToString();
            }
        }

        /// <inheritdoc/>
        public virtual object Clone()
        {
            // Unlike the cloning constructor, this copies the uid and the values, so the clone
            // does not share field storage with this object.
            BusinessObjectBase clone = (BusinessObjectBase)CreateInstance();
            clone._uid = (RecordUid)_uid.Clone();
            clone.CatalogValueEncoding = CatalogValueEncoding;
            clone._values = (FieldValues)_values.Clone();

            return clone;
        }

        /// <summary>
        /// When overridden in a derived class, creates a new business object with the same info area service of the same type as this instance.
        /// The record id of the new instance is <b>not</b> <see cref="F:RecordId.New"/>.
        /// </summary>
        /// <returns>A new business object.</returns>
        public abstract IBusinessObject CreateInstance();

        // Typed getters for the generated business objects that call them without "this.".
        protected int GetInt32(int fieldId, int defaultValue = 0) { return BusinessObjectExtensions.GetInt32(this, fieldId, defaultValue); }
        protected short GetInt16(int fieldId) { return BusinessObjectExtensions.GetInt16(this, fieldId); }
        protected bool GetBoolean(int fieldId) { return BusinessObjectExtensions.GetBoolean(this, fieldId); }
        protected DateTime GetDate(int fieldId) { return BusinessObjectExtensions.GetDate(this, fieldId); }
        protected TimeSpan GetTime(int fieldId) { return BusinessObjectExtensions.GetTime(this, fieldId); }
        protected double GetDouble(int fieldId) { return BusinessObjectExtensions.GetDouble(this, fieldId); }
        protected double GetPercent(int fieldId) { return BusinessObjectExtensions.GetPercent(this, fieldId); }
        protected void Set(int fieldId, short value) { BusinessObjectExtensions.Set(this, fieldId, value); }
        protected void Set(int fieldId, int value) { BusinessObjectExtensions.Set(this, fieldId, value); }
        protected void Set(int fieldId, long value) { Set(fieldId, Session.TypeConverter.ToString(value, TypeConverterNumberValueType.Integer)); }
        protected void Set(int fieldId, double value) { BusinessObjectExtensions.Set(this, fieldId, value); }
        protected void Set(int fieldId, DateTime value) { BusinessObjectExtensions.Set(this, fieldId, value); }
        protected void Set(int fieldId, TimeSpan value) { BusinessObjectExtensions.Set(this, fieldId, value); }
        protected void Set(int fieldId, bool value) { BusinessObjectExtensions.Set(this, fieldId, value); }

        /// <summary>
        /// Writes this instance to the specified writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        private void ToString(TextWriter writer)
        {
            // Remark: Be sure that any changes to this method reflect the structure of IBusinessObject.ToString!
            writer.Write(Uid);
            // Only the uid is written when there are no values.
            if (_values == null)
            {
                return;
            }

            writer.Write("/Fields[");
            // Example output: the uid, then "/Fields[" with the set fields joined by ",", then
            // "]".
            writer.Write((_values.Items.Where(field => field.IsSet)).Join(","));
            writer.Write("]");
        }
    }
}
