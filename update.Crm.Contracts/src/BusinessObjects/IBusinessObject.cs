namespace update.Crm.Contracts.BusinessObjects
{
  using System;
  using System.Collections.Generic;

  using update.Lib.Contracts.Annotations;
  using update.Crm.Contracts.InfoAreaServices;

  /// <summary>
  /// IBusinessObject is the interface for business objects that represent a view on a database row.
  /// 
  ///    Business objects are mediators between the GUI and the database. They encapsulate all access to the 
  ///    database and represent a collection of values of the corresponding table, the data object.
  ///    
  ///    CRM differentiates between several different kinds of business objects, e.g. standard business objects
  ///    such as <see cref="ICompaniesBusinessObject"/>, virtual business objects such as <see cref="IContactsVirtualBusinessObject"/> and
  ///    management business objects such as <see cref="IUserOfRepsBusinessObject"/>. To keep things simple, everything about business objects
  ///    is declared here. Nevertheless, the special kinds of business objects carefully restrict the usage of the
  ///    methods provided here.
  ///    
  ///    Standard Business Objects
  ///    
  ///    Standard Business Objects represent a view on a database record. They typically match a database table row and serve
  ///    as a single management object, e.g. a companies business object maintains records of the companies table and the departments
  ///    business object maintains records of the departments table.
  ///    
  ///    Standard business objects are created by means of the standard business object service
  ///    
  ///    IBusinessObject bo = this.CreateStandardBusinessObject(service);
  ///    
  ///    where this is a session object and service must be a valid standard business object service
  ///    identifier, e.g. CompaniesService.Id.
  ///    
  ///    This approach should be no longer used. In fact the calling approach may be very different
  ///    in future releases.
  /// </summary>
  public interface IBusinessObject : ICloneable
  {
    /// <summary>
    /// Gets the session the business object is associated with.
    /// </summary>
    /// <value>The session the business object is associated with.</value>
    ICrmBaseSession Session { get; }

    /// <summary>
    /// Gets the info area this business object represents.
    /// </summary>
    /// <value>The info area this business object represents.</value>
    IInfoAreaService InfoArea { get; }

    /// <summary>
    /// Gets or sets the UID (GUID) of the record that is referenced by the business object.
    /// </summary>
    /// <value>The UID of the record that is referenced by the business object.</value>
    RecordUid Uid { get; set; }

    /// <summary>
    /// Gets or sets the record ID of the record that is referenced by the business object.
    /// </summary>
    /// <value>The record ID of the record that is referenced by the business object.</value>
    /// <remarks>
    /// This is the primary key of a record consisting of several fields (GUIDs) that
    /// is connected to the following catalogs or in the case of system tables like the user administration:
    /// _LINE_1_0, _RECORDTYPE_0_100, REPGROUP, _REFTABLE_0_100, _TIMESPAN_0_100.
    /// 
    /// The format of RecordId is specified in <see cref="Utils.ObfuscatedRecordId"/>.
    /// </remarks>
    RecordId RecordId { get; set; }

    /// <summary>
    /// Gets or sets the encoding used upon reading and writing catalog value fields.
    /// </summary>
    /// <value>The encoding used upon reading and writing catalog value fields.</value>
    /// <remarks>
    /// Catalog value fields have two representations, a numeric key and a textual value.
    /// Though the business object always returns a textual value, it is settable whether
    /// it accepts the value as numeric key or as textual value in <see cref="IBusinessObject.Set"/> 
    /// and how it returns the value in <see cref="IBusinessObject.Get"/>.
    /// </remarks>
    CatalogValueEncoding CatalogValueEncoding { get; set; }

    /// <summary>
    /// Gets a collection of all field IDs of all known fields of the business object by using <see cref="IBusinessObject.Get"/>.
    /// </summary>
    [NotNull]
    IEnumerable<int> FieldIds { get; }

    /// <summary>
    /// Gets a business object and "reads" its values to this business object if they are 
    /// "compatible" with this business object.
    /// </summary>
    /// <param name="bo">The business object the values are copied from.</param>
    /// <remarks>
    /// First all field values are copied from business object bo to this object. 
    /// Then the uid of this object is set to the uid identifying bo.
    /// Using attach causes the values of this business object to be cleared if 
    /// their uid does not identify an existing record during next write call!
    /// If for an empty uid (the Empty static member) attach was called the bo is inserted in database
    /// as completely new CRM record. Hence this method is for copying one business object's values 
    /// to another business object existing in the database. In principle the "compatibility" of both
    /// objects could be checked by their info area name, but only users with knowledge of internals
    /// would attach two different business objects. 
    /// </remarks>.
    void Attach([NotNull] IBusinessObject bo);

    /// <summary>
    /// Gets the value of a record's field as string.
    /// </summary>
    /// <param name="fieldId">The ID of the record's field.</param>
    /// <returns>
    /// The value of a record's field as string.
    /// </returns>
    /// <remarks>
    /// To check whether the given index is a valid field use <see cref="IBusinessObject.FieldIds"/>.
    /// It is no error to request a field that is empty, <c>null</c> will be returned in this case.
    /// Events may be thrown for system fields if UID was changed or header begin / end flags were
    /// set via <see cref="IBusinessObject.Set"/>.
    /// </remarks>
    string Get(int fieldId);

    /// <summary>
    /// Sets a new value of a record's field as string.
    /// </summary>
    /// <remarks>
    /// To check whether the given index is a valid field use <see cref="IBusinessObject.FieldIds"/>.
    /// Events may be thrown for system fields if UID was changed or header begin / end flags were
    /// set via <see cref="IBusinessObject.Set"/>.
    /// </remarks>
    /// <param name="fieldId">The ID of the record's field.</param>
    /// <param name="value">The record's new field value as string.</param>
    void Set(int fieldId, string value);

    /// <summary>
    /// Gets a value indicating whether a specified field is set.
    /// </summary>
    /// <param name="fieldId">The ID of the record's field.</param>
    /// <returns><c>True</c> if the field is set;otherwise <c>false</c>.</returns>
    bool IsSet(int fieldId);

    /// <summary>
    /// Sets a record's field to null.
    /// </summary>
    /// <param name="fieldId">The ID of the record's field.</param>
    void Clear(int fieldId);

    /// <summary>
    /// Gets a collection of fields which had their value changed since the first <see cref="BeginTrackChanges"/>.
    /// </summary>
    [NotNull]
    IEnumerable<int> ChangedFieldIds { get; }

    /// <summary>
    /// Gets a value indicating whether the user has set fields since the first <see cref="BeginTrackChanges"/>
    /// without a corresponding <see cref="IBusinessObject.EndTrackChanges"/>.
    /// </summary>
    bool IsTrackingChanges { get; }

    /// <summary>
    /// Starts field change log. Later you may get the changed fields by
    /// <see cref="IBusinessObject.ChangedFieldIds"/>.
    /// </summary>
    /// <remarks>
    /// This method tracks only changes done to the business object's data contract.
    /// Calls to <see cref="IBusinessObject.Clear"/> and <see cref="IBusinessObject.Set"/> have
    /// to be made after calling a corresponding <see cref="IBusinessObject.BeginTrackChanges"/>.
    /// When using these methods (as well as others, such as <see cref="IBusinessObject.Attach"/>
    /// or <see cref="IBusinessObject.EndTrackChanges"/> with "Rollback"), make sure when and where
    /// not to exploit the internal data contract directly.
    /// </remarks>
    void BeginTrackChanges();

    /// <summary>
    /// Stops field change log.
    /// </summary>
    /// <param name="operation">Decides how to handle internal data contract.</param>
    /// <remarks>
    /// <para>This method ends the tracking of changes to the business object's data contract.
    /// The field change log starts with the first <see cref="IBusinessObject.BeginTrackChanges"/>.
    /// Field changes are logged as long as tracking is not ended corresponding to tracking starts.
    /// </para><para>
    /// This method tracks only changes done to the business object's data contract.
    /// Calls to <see cref="IBusinessObject.Clear"/> and <see cref="IBusinessObject.Set"/> have
    /// to be made after calling a corresponding <see cref="IBusinessObject.BeginTrackChanges"/>.
    /// </para><para>
    /// The "Rollback" operation reverts the internal data contract to the state of its last call to <see cref="BeginTrackChanges"/>,
    /// but if there is already a field change log but <see cref="EndTrackChanges"/> should not revert the business object's data contract,
    /// then "KeepChangesOnly" can be used.
    /// If <see cref="IBusinessObject.EndTrackChanges"/> is called without calling  <see cref="IBusinessObject.BeginTrackChanges"/> before,
    /// all changes within the business object's data contract are committed.
    /// </para>
    /// <para>
    /// When using the modes rollback or keep changes only (as well as others, like <see cref="IBusinessObject.Set"/>, <see cref="IBusinessObject.Clear"/>
    /// or <see cref="IBusinessObject.Attach"/>), make sure when and where
    /// not to exploit the internal data contract directly.
    /// </para>
    /// </remarks>
    void EndTrackChanges(TrackChangesOperation operation = TrackChangesOperation.KeepChanges);
  }

  /// <summary>
  /// Defines the type of operation to end track changes.
  /// </summary>
  /// <remarks>
  /// Passed to <see cref="IBusinessObject.EndTrackChanges"/>.
  /// <para><see cref="KeepChanges"/>: Keeps all passed changes as they are. This is the default operation.</para>
  /// <para><see cref="KeepChangesOnly"/>: Sets all fields in the relating business object's data contract to the state of the changed fields at the time of the first <see cref="IBusinessObject.BeginTrackChanges"/>.</para>
  /// <para><see cref="Rollback"/>When tracking ends, sets  all fields in the relating business object's data contract to the state at the time  of the first <see cref="IBusinessObject.BeginTrackChanges"/> and clears the change log.</para>
  /// </remarks>
  public enum TrackChangesOperation
  {
    /// <summary>
    /// Keeps all passed changes as they are. This is the default operation.
    /// </summary>
    KeepChanges = 0,

    /// <summary>
    /// Sets all fields in the relating business object's data contract to the state of the changed
    /// fields at the time of the first <see cref="IBusinessObject.BeginTrackChanges"/>.
    /// </summary>
    KeepChangesOnly = 1,

    /// <summary>
    /// Sets all fields in the relating business object's data contract to the state at the
    /// time of the first <see cref="IBusinessObject.BeginTrackChanges"/> and clears the change log.
    /// </summary>
    Rollback = 2,
    Keep = KeepChanges,
    // Ends tracking before an update: only the changed fields stay set, so the update writes only them.
    Update = KeepChangesOnly,
    KeepAndDrop = KeepChangesOnly,
    Revert = Rollback,
  }
}
