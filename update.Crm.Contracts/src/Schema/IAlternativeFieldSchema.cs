/*
 * Alternative field description that exposes only a read-only Label string.
 */
namespace update.Crm.Contracts.Schema
{
    public interface IAlternativeFieldSchema
    {
        string Label { get; }
    }
}
