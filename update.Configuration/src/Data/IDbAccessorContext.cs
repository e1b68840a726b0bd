/*
 * Bundles source and target configurations with the connection and transaction that data accessors
 * share.
 */
using update.Configuration.Contracts;

namespace update.Configuration.Data
{
    internal interface IDbAccessorContext
    {
        #region Properties

        IConfiguration SourceConfiguration { get; }

        IConfiguration TargetConfiguration { get; }

        IDatabaseConnection Connection { get; }

        IDatabaseTransaction Transaction { get; }

        #endregion
    }
}
