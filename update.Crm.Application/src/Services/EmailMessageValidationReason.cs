namespace update.Crm.Services
{
	/// <summary>
	/// Specifies the validation errors to consider when validating an <see cref="EmailMessage" />.
	/// </summary>
	public enum EmailMessageValidationReason
	{
		/// <summary>
		/// No validation. Should never occur.
		/// </summary>
		None,

		/// <summary>
		/// The <see cref="EmailMessage" /> does not have a sender.
		/// </summary>
		MissingSender,

		/// <summary>
		/// The <see cref="EmailMessage" /> has too many attachments.
		/// </summary>
		TooManyAttachments,

		MissingRecipients,

		MissingMessageSubject,

		MissingMessageText,

		MessageTooLong,

		/// <summary>
		/// A participant in the <see cref="EmailMessage" /> is missing an e-mail address.
		/// </summary>
		ParticipantMissingEmailAddress = 1000,

		/// <summary>
		/// The sender of the <see cref="EmailMessage" /> is missing an e-mail address.
		/// </summary>
		SenderMissingEmailAddress,

		/// <summary>
		/// A participant in the <see cref="EmailMessage" /> is missing an e-mail address, but does have a valid fall back e-mail address.
		/// </summary>
		ParticipantMissingEmailAddressFallbackExists,

		/// <summary>
		/// An attachment in the <see cref="EmailMessage" /> was not found.
		/// </summary>
		AttachmentNotFound = 2000,

		/// <summary>
		/// An attachment in the <see cref="EmailMessage" /> was too large.
		/// </summary>
		AttachmentTooLarge,

		/// <summary>
		/// An attachment in the <see cref="EmailMessage" /> was too small.
		/// </summary>
		AttachmentTooSmall,

		/// <summary>
		/// An attachment in the <see cref="EmailMessage" /> was not of an allowed type.
		/// </summary>
		AttachmentExtensionRestricted
	}
}
