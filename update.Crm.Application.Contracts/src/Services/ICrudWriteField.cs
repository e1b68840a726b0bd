/*
 * One field to write: the field name and its value, both as strings.
 */
namespace update.Crm.Contracts.Services
{
	public interface ICrudWriteField
		{
		string Field { get; set; }
		string Value { get; set; }
		}
}
