using System;

namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Defines a generic entity.
    /// </summary>
    /// <typeparam name="PrimaryKeyType">The type of its primary key</typeparam>
    public interface IGenericEntity<PrimaryKeyType> : IEquatable<IGenericEntity<PrimaryKeyType>>
    {
        /// <summary>
        /// Primary key
        /// </summary>
        PrimaryKeyType Id { get; }
    }
}
