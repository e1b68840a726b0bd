/*
 * Declares one read-only property through which an implementer supplies its database connection.
 */
namespace update.Configuration.Designer.Data
{
    using update.Configuration.Data;

    public interface IDatabaseConnectionProvider
        {
        #region Properties

        IDatabaseConnection Connection { get; }

        #endregion
        }
}
