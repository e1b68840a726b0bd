/*
 * Fills the unit history writer contract with a Write method whose body is empty, so every history
 * entry passed to it is discarded.
 */
using update.Configuration.Contracts.Services;
using update.Configuration.Data;
using update.Configuration.Entities;

namespace update.Configuration.Services
{
    internal sealed class DummyUnitHistoryWriter : IUnitHistoryWriter
    {
        public void Write(IDatabaseConnection connection, string operation, IEntity targetEntity, IEntity sourceEntity = null, UnitHistoryInfo info = null)
        {
        }
    }
}
