using System;

namespace update.Crm.Contracts.InfoAreaServices
{
	/// <summary>
	/// Provides data for the <see cref="IInfoAreaCommandHandler"/>.<see cref="IInfoAreaCommandHandler.CommandCreated">CommandCreated</see> event.
	/// </summary>
	/// <remarks>
	/// This event is fired after an <see cref="IInfoAreaCommand"/> has been created.
	/// </remarks>
	public class InfoAreaCommandCreatedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the info area command.
		/// </summary>
		public IInfoAreaCommand Command { get; set; }
	}
}
