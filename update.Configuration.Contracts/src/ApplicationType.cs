/*
 * Client application kinds with fixed values 0 to 8; the extra names alias None or Web.
 */
namespace update.Configuration.Contracts
{
	public enum ApplicationType
	{
		None = 0,
		Web = 1,
		Mobile = 2,
		Touch = 3,
		Tablet = 4,
		Pda = 5,
		Ras = 6,
		Loyalty = 7,
		Generic = 8,
		Undefined = None, Unknown = None, Null = None, Unset = None,
		Standard = Web, CRM = Web, CrmBaseApplication = Web,
	}
}
