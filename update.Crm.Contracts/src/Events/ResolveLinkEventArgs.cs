using System;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="ICrmEngine"/>.<see cref="ICrmEngine.ResolveLink"/> event.
	/// </summary>
	/// <remarks>
	/// This event is fired from <see cref="IInfoAreaService"/>.<see cref="IInfoAreaService.ResolveLink"/>
	/// in order to resolve an info area link to a <see cref="BusinessObject"/>.
	/// </remarks>
	public class ResolveLinkEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the UID of the source record.
		/// </summary>
		/// <remarks>
		/// Depending on the link you can either query the source record to get information
		/// to resolve the link target or you can simply query the linked record.
		/// In case you need to query the source record, the link target will be overwritten by the result of the <see cref="ICrmEngine.Find"/> call.
		/// </remarks>
		public RecordUid SourceRecordUid { get; set; }

		/// <summary>
		/// Gets or sets the name of the link to resolve.
		/// </summary>
		public String LinkName { get; set; }

		/// <summary>
		/// Gets or sets the UID of the link target.
		/// </summary>
		public RecordUid LinkedUid { get; set; }
	}
}
