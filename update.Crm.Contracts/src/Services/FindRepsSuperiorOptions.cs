/*
 * Has no members of its own, so it carries exactly the base rep options.
 */
namespace update.Crm.Contracts.Services 
{
	public class FindRepsSuperiorOptions : ReadRepOptionsBase
	{
	}
}
