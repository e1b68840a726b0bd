using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Context service enabling InfoAreas that manage owned Formats to manage the formats
    /// and their fields as a whole.
    /// </summary>
    /// <remarks>
    /// InfoAreas that manage owned Formats may also maintain field entries describing the
    /// fields of a typed format of what ever type as part of their data model.  This service
    /// provides for a single point of control concerning maintaining such pseudo-format records,
    /// since this portion of the data model must remain synchronised with the matching owned
    /// format record.
    /// </remarks>
    public interface IFormatOwner
    {
        /// <summary>
        /// Load our owned Format using the given record identifier.
        /// </summary>
        /// <param name="recordId">
        /// The id of a <see cref="Format"/> record identified by a 
        /// <see cref="CatalogDescriptors.FormatCat"/>, or its external id.</param>
        /// <param name="alias">
        /// The alias as specified by the InfoArea.  Providing the alias achieves
        /// the best performance considerations, because no extra database 
        /// access will be needed to determine the FormatType (by looking up the 
        /// <see cref="CatalogDescriptors.FormatTypeCat"/> record from its 
        /// external key).
        /// </param>
        /// <returns>
        /// An in-memory instance of the given typed <see cref="Format"/> instance (size or 
        /// document). Null if the given <see cref="RecordId"/> does not describe an existing 
        /// <see cref="CatalogDescriptors.FormatCat"/> record.
        /// </returns>
        /// <remarks>
        /// This method may be used to instantiate a strongly typed format using just its
        /// record id.  In such a scenario the FormatType need not be known - it will be 
        /// determined from the given <see cref="CatalogDescriptors.FormatCat"/> record, and 
        /// the returned typed format can then be cast to the appropriate type (size or document.
        /// </remarks>
        Format LoadOwnedFormat(RecordId recordId, string alias);

        /// <summary>
        /// Create a strongly typed <see cref="Format"/> instance that may be used with this
        /// InfoArea.
        /// </summary>
        /// <param name="alias">
        /// The alias as specified by the InfoArea.  Providing the alias achieves
        /// the best performance considerations, because no extra database 
        /// access will be needed to determine the <see cref="CatalogDescriptors.FormatTypeCat"/> 
        /// record from its external key on the basis of which the <see cref="Format.DataSet"/> 
        /// must be configured as size or document.  Also having the alias in hand might be needed to configure
        /// the owned <see cref="M:Format.DataSet">DataSet</see> instance.
        /// </param>
        /// <returns>
        /// A strongly typed, in-memory <see cref="Format"/> instance (size or document) 
        /// ready to use for this InfoArea.
        /// </returns>
        /// <remarks>
        /// This method may be used to instantiate a strongly typed <see cref="Format"/> instance
        /// for this InfoArea.  In such a scenario the contents of the <see cref="Format.DataSet"/>
        /// will be preconfigured based on the indicated alias.  The returned typed format can
        /// then be cast to the appropriate type (size or document).
        /// </remarks>
        Format NewFormat(string alias);

        /// <summary>
        /// Map the given alias to its corresponding type identifier.
        /// </summary>
        FormatType ToFormatType(string alias);

        /// <summary>
        /// Helper to update the 4 non-unigue references to formats (use case: new owner of existing format).
        /// </summary>
        /// <param name="recordId">The id of a <see cref="Format"/> record identified by either the DB key or its external key.</param>
        /// <param name="formatRecordId">the new owner</param>
        void TakeFormatOwnership(RecordId recordId, string alias, RecordId formatRecordId);
    }
}
