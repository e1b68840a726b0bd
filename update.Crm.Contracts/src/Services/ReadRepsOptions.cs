/*
 * An empty subclass that keeps the base rep options under its own type.
 */
namespace update.Crm.Contracts.Services
{
	public class ReadRepsOptions : ReadRepOptionsBase
	{
	}
}
