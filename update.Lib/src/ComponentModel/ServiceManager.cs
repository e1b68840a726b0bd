using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Lib.ComponentModel
{
	/// <summary>
	/// Finds the innermost service scope that is active for the current context.
	/// </summary>
	public static class ServiceManager
	{
		/// <summary>
		/// The current operation's services, else the current session's, else the application's; null when none is active.
		/// </summary>
		[CanBeNull]
		public static IServiceLocator BestLocator
		{
			get
			{
				return (Operation.IsInitialized ? Operation.Current : null)
					?? (Session.IsInitialized ? Session.Current : null)
					?? (Application.IsInitialized ? Application.Current : null);
			}
		}
	}
}
