/*
 * A single read value: the numeric field id and its value as text.
 */
namespace update.Crm.Contracts.Services
{
	public interface ICrudReadFieldValue
		{
		int FieldId { get; }
		string Value { get; }
		}
}
