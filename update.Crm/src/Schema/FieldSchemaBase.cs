/*
 * Holds the schema of one field and offers two ways to fill it: From copies a
 * DataModelFieldDetails record into the backing fields, and CopyTo lets derived Clone
 * implementations duplicate every value into a new instance. Each setter that calls
 * AssertNotReadOnly throws NotSupportedException once SetReadOnly(true) has been applied, so a
 * schema is filled first and then made read-only. The FieldId setter also derives Category from
 * the new id. The telephone, field-array and join properties are plain auto-properties and stay
 * writable after SetReadOnly(true).
 */
using System;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;

namespace update.Crm.Schema
{
    /// <summary>
    /// A base class to derive concrete field schema implementations from.
    /// </summary>
    internal abstract class FieldSchemaBase : IFieldSchema, ICloneable
    {
        private FieldAttributes _attributes;
        /// <summary>
        /// Ids and the index start at -1 rather than 0 until From or CopyTo assigns them; -1 is
        /// also what CatalogParentFieldId reports when there is no parent.
        /// </summary>
        private int _associatedFieldId = -1;
        private int _catalogNo;
        private FieldCategory _category;
        private FieldFormats _format;
        private string _infoAreaId;
        /// <summary>
        /// A new schema reports VarChar until From or the DataType setter replaces it.
        /// </summary>
        private FieldDataType _dataType = FieldDataType.VarChar;
        private int _fieldId = -1;
        private int _fieldIdBase = -1;
        private bool _isMustField;
        private string _label;
        private int _length;
        private ILinkFieldSchema _link;
        private string _name;
        private RightsFlags _rights;
        /// <summary>
        /// Changed only through SetReadOnly and copied by CopyTo, so a clone of a read-only schema
        /// is read-only too.
        /// </summary>
        private bool _schemaIsReadOnly;
        /// <summary>
        /// Filled from the details' FieldNumber by From and carried over by CopyTo.
        /// </summary>
        private int _zeroBasedIndex = -1;

        /// <inheritdoc />
        public abstract object Clone();

        /// <inheritdoc />
        public string InfoAreaId
        {
            get => _infoAreaId;
            set
            {
                AssertNotReadOnly();
                _infoAreaId = value;
            }
        }

        /// <inheritdoc />
        public int FieldId
        {
            get => _fieldId;
            set
            {
                AssertNotReadOnly();
                _fieldId = value;
                // Category is recomputed from the id each time the id is set through this
                // property, so callers cannot set a category that contradicts it.
                _category = FieldCategoryTools.ToFieldCategory(_fieldId);
            }
        }

        /// <inheritdoc />
        public int FieldIdBase
        {
            get { return _fieldIdBase; }
            set
            {
                AssertNotReadOnly();
                _fieldIdBase = value;
            }
        }

        /// <inheritdoc />
        public virtual string Name
        {
            get => _name;
            set
            {
                AssertNotReadOnly();
                _name = value;
            }
        }

        /// <inheritdoc />
        public virtual string Label
        {
            get => _label;
            set
            {
                AssertNotReadOnly();
                _label = value;
            }
        }

        /// <inheritdoc />
        public virtual int Length
        {
            get => _length;
            set
            {
                AssertNotReadOnly();
                _length = value;
            }
        }

        /// <inheritdoc />
        public virtual FieldDataType DataType
        {
            get => _dataType;
            set
            {
                AssertNotReadOnly();
                _dataType = value;
            }
        }

        /// <inheritdoc />
        public virtual FieldCategory Category => _category;
  
        /// <inheritdoc />
        public virtual bool MustField
        {
            get => _isMustField;
            set
            {
                AssertNotReadOnly();
                _isMustField = value;
            }
        }

        /// <inheritdoc />
        public virtual int CatalogNo
        {
            get => _catalogNo;
            set
            {
                AssertNotReadOnly();
                _catalogNo = value;
            }
        }

        /// <inheritdoc />
        public virtual int CatalogParentFieldId
        {
            get
            {
                // Only catalog fields report a catalog parent; for any other data type the stored
                // associated field id is hidden behind -1, whatever it holds.
                if (DataType != FieldDataType.Catalog)
                    return -1;

                return AssociatedFieldId;
            }
            set
            {
                AssertNotReadOnly();

                // A negative value means no parent; CustomFieldSchema.From sets -1 on every field.
                if (value >= 0 && !this.IsCatalog())
                    throw new InvalidOperationException();

                AssociatedFieldId = value;
            }
        }

        /// <inheritdoc />
        public int AssociatedFieldId
        {
            get => _associatedFieldId;
            set
            {
                AssertNotReadOnly();
                _associatedFieldId = value;
            }
        }

        /// <inheritdoc />
        public virtual FieldAttributes Attributes
        {
            get => _attributes;
            set
            {
                AssertNotReadOnly();
                _attributes = value;
            }
        }

        /// <inheritdoc />
        public virtual FieldFormats Format
        {
            get => _format;
            set
            {
                AssertNotReadOnly();
                _format = value;
            }
        }

        /// <inheritdoc />
        public virtual RightsFlags Rights
        {
            get => _rights;
            set
            {
                AssertNotReadOnly();
                _rights = value;
            }
        }

        /// <inheritdoc />
        public ILinkFieldSchema Link
        {
            get => _link;
            set
            {
                AssertNotReadOnly();
                _link = value;
            }
        }

        /// <inheritdoc />
        public TelephoneFieldSchemaDetails TelephoneDetails { get; set; }

        /// <inheritdoc />
        public int[] FieldArrayFieldIds { get; set; }

        /// <inheritdoc />
        public string JoinedInfoAreaId { get; set; }

        /// <inheritdoc />
        public int JoinedFieldId { get; set; }

        /// <inheritdoc />
        public virtual void Refresh(DatabaseSchemaRefreshOptions options)
        {

        }

        /// <summary>
        /// Example: field 4 named City renders as #4 'City' followed by the data type's enum value
        /// cast to a single character.
        /// </summary>
        public override string ToString() => $"#{FieldId} '{Name}' {(char)DataType}";

        /// <summary>
        /// Sets the readonly mode of the object.
        /// </summary>
        /// <param name="readOnly">Whether the schema object is readonly.</param>
        public void SetReadOnly(bool readOnly)
        {
            // Has no read-only check of its own, so passing false makes the schema writable again.
            _schemaIsReadOnly = readOnly;
        }

        /// <summary>
        /// Loads a dynamic <see cref="IFieldSchema"/> instance from the specified weblib field details.
        /// </summary>
        /// <param name="databaseSchema">The <see cref="IDatabaseSchema"/> instance that is used during the operation.</param>
        /// <param name="infoAreaId">The info area identifier of the field.</param>
        /// <param name="infoArea">A <see cref="IDataModelInfoArea"/> instance that provides access additional infoArea information.</param>
        /// <param name="fieldDetails">The weblib field details that provides access to the basic field information.</param>
        public virtual void From(IDatabaseSchema databaseSchema, string infoAreaId, IDataModelInfoArea infoArea, DataModelFieldDetails fieldDetails)
        {
            // Both arguments are checked before anything is assigned, so a null argument throws
            // with the schema untouched.
            if (fieldDetails == null)
                throw new ArgumentNullException(nameof(fieldDetails));
            
            if (infoArea == null)
                throw new ArgumentNullException(nameof(infoArea));
            
            _infoAreaId = infoAreaId;
            // Goes through the property, not the backing field, so Category is derived from the
            // new id; this also runs the read-only check, which the direct field writes below
            // skip.
            FieldId = fieldDetails.FieldId;
            _fieldIdBase = fieldDetails.FieldIdBase;
            _zeroBasedIndex = fieldDetails.FieldNumber;
            _name = fieldDetails.XmlName;
            _label = fieldDetails.Label;
            _length = fieldDetails.Length;
            _dataType = fieldDetails.DataType; 
            _catalogNo = fieldDetails.CatalogNumber;
            // The parent catalog field id from the details becomes the associated field id, which
            // CatalogParentFieldId returns for catalog fields.
            _associatedFieldId = fieldDetails.ParentCatalogFieldId;
            _isMustField = fieldDetails.MustField;
            
            // Each granted right adds its flag; for example, ViewRight and UpdateRight true with
            // all others false gives View | Update, and no rights at all leaves None.
            var rightsMask = RightsFlags.None;
            if (fieldDetails.ViewRight)
                rightsMask |= RightsFlags.View;
            
            if (fieldDetails.NewRight)
                rightsMask |= RightsFlags.New;
            
            if (fieldDetails.UpdateRight)
                rightsMask |= RightsFlags.Update;
            
            if (fieldDetails.DeleteRight)
                rightsMask |= RightsFlags.Delete;
            
            if (fieldDetails.NewCatalogRight)
                rightsMask |= RightsFlags.NewCatalog;
            
            if (fieldDetails.HasConditionalViewRights)
                rightsMask |= RightsFlags.HasConditionalView;
            
            if (fieldDetails.HasContitionalUpdateRights)
                rightsMask |= RightsFlags.HasConditionalUpdate;

            _rights = rightsMask;

            // Attributes and format are cast numerically from the details, so the enum values here
            // have to use the same numbering as the details.
            _attributes = (FieldAttributes)fieldDetails.Attributes;
            _format = (FieldFormats)fieldDetails.Format;

            // The field-array id array is stored by reference, not copied.
            FieldArrayFieldIds = fieldDetails.FieldArrayFieldIds;
            TelephoneDetails = BuildTelephoneDetails(databaseSchema, fieldDetails.TelephoneDetails);

            // The joined info area arrives as an index and is turned into an id through the
            // database schema's ToInfoAreaIdOrDefault.
            JoinedInfoAreaId = databaseSchema.ToInfoAreaIdOrDefault(fieldDetails.JoindedInfoAreaIndex);
            JoinedFieldId = fieldDetails.JoinedFieldId;
        }

        /// <summary>
        /// Used by derived classes to fill a fresh instance; it writes backing fields directly, so
        /// no setter runs, no read-only check fires and Category is copied rather than derived
        /// again.
        /// </summary>
        protected void CopyTo(FieldSchemaBase target)
        {
            if (target == null)
                throw new ArgumentNullException(nameof(target));

            target._infoAreaId = _infoAreaId;
            target._label = _label;
            target._name = _name;
            target._fieldId = _fieldId;
            target._fieldIdBase = _fieldIdBase;
            target._category = _category;
            target._zeroBasedIndex = _zeroBasedIndex;
            target._length = _length;
            target._dataType = _dataType;
            target._catalogNo = _catalogNo;
            target._associatedFieldId = _associatedFieldId;
            target._isMustField = _isMustField;
            target._attributes = _attributes;
            target._format = _format;
            target._rights = _rights;
            target._schemaIsReadOnly = _schemaIsReadOnly;
            // The link is the only value cloned deeply and must implement ICloneable, or the cast
            // throws InvalidCastException; the field-array ids and telephone details below end up
            // shared by source and target.
            target._link = _link == null ? null : (ILinkFieldSchema)((ICloneable)_link).Clone();
            target.FieldArrayFieldIds = FieldArrayFieldIds;
            target.TelephoneDetails = TelephoneDetails;
            target.JoinedFieldId = JoinedFieldId;
            target.JoinedInfoAreaId = JoinedInfoAreaId;
        }

        private void AssertNotReadOnly()
        {
            // Every guarded setter calls this before it assigns anything, so a failed assignment
            // leaves the stored value unchanged.
            if (_schemaIsReadOnly)
                throw new NotSupportedException("This field info is readonly and must not be modified.");
        }

        private static TelephoneFieldSchemaDetails BuildTelephoneDetails(IDatabaseSchema databaseSchema, DataModelFieldTelephoneDetails telephoneDetails)
        {
            // Fields without telephone details get null TelephoneDetails.
            if (telephoneDetails == null)
                return null;

            // Field ids and flags are copied as they are, while the prefix and telephone info area
            // indexes are turned into info area ids through the database schema.
            return new TelephoneFieldSchemaDetails
            {
                AreaCodeFieldId = telephoneDetails.AreaCodeFieldId,
                CountryCodeFieldId = telephoneDetails.CountryCodeFieldId,
                ExtensionFieldId = telephoneDetails.ExtensionFieldId,
                TelephoneFieldId = telephoneDetails.TelephoneFieldId,
                Flags = telephoneDetails.Flags,
                PrefixInfoAreaId = databaseSchema.ToInfoAreaIdOrDefault(telephoneDetails.PrefixInfoAreaIndex),
                TelephoneInfoAreaId = databaseSchema.ToInfoAreaIdOrDefault(telephoneDetails.TelephoneInfoAreaIndex),
            };
        }
    }
}
