/*
 * Bundles a source configuration, a target configuration, a database connection and a transaction
 * into one IDbAccessorContext. The values are set only in the constructor and are stored as given,
 * without null checks.
 */
using update.Configuration.Contracts;
using update.Configuration.Data;

namespace update.Configuration.Designer
{
  internal class DbAccessorContext : IDbAccessorContext
  {
    public DbAccessorContext(IConfiguration sourceConfiguration, IConfiguration targetConfiguration, IDatabaseConnection connection, IDatabaseTransaction transaction)
    {
      SourceConfiguration = sourceConfiguration;
      TargetConfiguration = targetConfiguration;
      Connection = connection;
      Transaction = transaction;
    }

    public IConfiguration SourceConfiguration { get; private set; }
    public IConfiguration TargetConfiguration { get; private set; }
    public IDatabaseConnection Connection { get; private set; }
    public IDatabaseTransaction Transaction { get; private set; }
  }
}
