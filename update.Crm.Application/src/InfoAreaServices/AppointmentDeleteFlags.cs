using System;

namespace update.Crm.InfoAreaServices
{
	/// <summary>
	/// An enumeration used in the <see cref="IEalService"/> interface and represent how to update appointments.
	/// </summary>
	[Flags]
	internal enum AppointmentDeleteFlags
	{
		/// <summary>
		/// No flags.
		/// </summary>
		None = 0,

		/// <summary>
		/// Repeated appointments.
		/// </summary>
		DeleteAll = (1 << 20), // 1048576

		/// <summary>
		/// Repeated appointments.
		/// </summary>
		DeleteStartingWithCurrent = (1 << 21), // 2097152

		/// <summary>
		/// All delete flags.
		/// </summary>
		All = (DeleteAll | DeleteStartingWithCurrent)
	}
}
