namespace update.Crm.Services
{
	/// <summary>
	/// Specifies the available email types.
	/// </summary>
	public enum EmailType
	{
		/// <summary>
		/// Default type.
		/// </summary>
		Default,

		/// <summary>
		/// Notification email record type.
		/// </summary>
		NotifyRep
	}
}
