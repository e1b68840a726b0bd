using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Services {
    /// <summary>
    /// A snapshot also provides commands through ICommandProvider, and it exposes the query it was
    /// made from.
    /// </summary>
    public interface IQueryResultSnapshot : ICommandProvider {

        IQueryCommand QueryCommand { get; }
        
        /// <summary>
        /// Reads a description of this query result snapshot.
        /// </summary>
        /// <returns>
        /// The <see cref="QueryResultSnapshotDescription"/>
        /// </returns>
        QueryResultSnapshotDescription ReadDescription();
    }

    /// <summary>
    /// Provides services for creating, retrieving and manipulating query result snapshots.
    /// </summary>
    /// <remarks>
    /// All Query Result Snapshot methods must take the profile and visibility into 
    /// account. For example: GetList won't return a list of non-visible snapshots.
    /// </remarks>
    public interface IQueryResultSnapshotsService {

        /// <summary>
        /// isPrivate is nullable; null leaves the private flag unset for the check.
        /// </summary>
        bool Exists(string name, bool? isPrivate);

        IQueryResultSnapshot Read(RecordUid uid);

        QueryResultSnapshotDescription ReadDescription(RecordUid uid);
        
        /// <summary>
        /// A name is looked up together with the private flag, so the same name can appear in both
        /// the private and the non-private set.
        /// </summary>
        QueryResultSnapshotDescription ReadDescription(string name, bool isPrivate);

        IList<QueryResultSnapshotDescription> GetList(bool isPrivate);

        /// <summary>
        /// Stores the given query under this name and returns a description of the new snapshot,
        /// not the snapshot itself.
        /// </summary>
        QueryResultSnapshotDescription New(string name, bool isPrivate, IQueryCommand query);

        void Delete(RecordUid uid);
    }
}
