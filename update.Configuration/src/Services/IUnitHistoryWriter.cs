/*
 * Records a history entry for a unit operation through a given database connection.
 */
using update.Configuration.Data;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;

namespace update.Configuration.Services {
internal interface IUnitHistoryWriter {
    /// <summary>
    /// Only the connection, the operation and the target entity are required; the source entity and
    /// the info default to null.
    /// </summary>
    void Write(IDatabaseConnection connection, string operation, IEntity targetEntity, IEntity sourceEntity = null, UnitHistoryInfo info = null);
}
}
