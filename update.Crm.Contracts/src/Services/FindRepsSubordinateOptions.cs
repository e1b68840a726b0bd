/*
 * Adds nothing to ReadRepOptionsBase, so only its type sets it apart.
 */
namespace update.Crm.Contracts.Services 
{
	public class FindRepsSubordinateOptions : ReadRepOptionsBase
	{
	}
}
