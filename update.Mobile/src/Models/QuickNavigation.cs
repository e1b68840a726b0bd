/*
 * Declares a model type that has no members.
 */
namespace update.Mobile.Models
{
	public class QuickNavigation
	{
	}

}
