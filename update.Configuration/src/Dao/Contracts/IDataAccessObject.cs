using update.Configuration.Data;
using update.Configuration.Differentiator;

namespace update.Configuration.Dao.Contracts
{
    /// <summary>
    /// Base contract for data access objects. The connection must be set before use.
    /// </summary>
    internal interface IDataAccessObject
    {
        #region Properties

        /// <summary>
        /// Gets or sets the connection to use.
        /// </summary>
        IDatabaseConnection Connection { get; set; }

        /// <summary>
        /// Gets or sets the differentiator for enterprise data.
        /// </summary>
        IDifferentiatorProvider EnterpriseDifferentiator { get; set; }

        /// <summary>
        /// Gets or sets the differentiator for configurations from the database (e.g. analysis infosystem).
        /// </summary>
        IDifferentiatorProvider ConfigurationFromDatabaseDifferentiator { get; set; }

        #endregion
    }
}
