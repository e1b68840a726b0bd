/*
 * Contract for a disposable cache of one entity type, initialized from a configuration and
 * exposing its entities and configuration ID.
 */
using System;
using update.Configuration.Entities;

namespace update.Configuration.Caches
{
    internal interface IEntityCache<T> : IInitWithConfig, IDisposable where T : EntityBase, new()
    {
        #region Properties

        IEntityCollection<T> Entities { get; }

        bool IsDisposed { get; }

        int ConfigId { get; }

        #endregion
    }
}
