using update.Crm.Core.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Represents a message.
	/// </summary>
	/// <remarks>
	/// Messages may be assigned to a particular info area and info area field.
	/// The messaage type identifies the level of importance (Informational, Warning, Error.)
	/// </remarks>
	public class Message
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Message"/> message.
		/// </summary>
		public Message()
		{
			// -1 means the message relates to no particular field. Field ids are assumed to be
			// non-negative.
			FieldId = -1;
		}
		/// <summary>
		/// Ges or sets the name of the info area to which this message relates.
		/// </summary>
		[CanBeNull]
		public string InfoAreaId { get; set; }

		/// <summary>
		/// Gets or sets the UID of the info area field to which this message relates.
		/// </summary>
		public int FieldId { get; set; }

		/// <summary>
		/// Gets or sets the message type.
		/// </summary>
		public MessageType MessageType { get; set; }

		/// <summary>
		/// Gets or sets the name of the message source (for example the name of the method or function that created the message.)
		/// </summary>
		public string Source { get; set; }

		/// <summary>
		/// Gets or sets the message text.
		/// </summary>
		public string Text { get; set; }
	}
}
