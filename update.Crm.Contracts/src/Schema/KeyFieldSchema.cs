using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Schema
{
	/// <summary>Data structure to describe a KeyField</summary>
	public class KeyFieldSchema
	{
		// Need to use unboxed type because of DataContract serializer
		/// <summary>Gets or sets the KeyId of the KeyField</summary>
		public int KeyId { get; set; }

		// Need to use unboxed type because of DataContract serializer
		/// <summary>Gets or sets the Fields Id of the KeyField (FieldId)</summary>
		public int FieldId { get; set; }

		/// <summary>
		/// Gets or sets the KeyField type <para>See <see cref="KeyFieldTypesMask"/> for KeyFieldTypes</para>
		/// </summary>
		public KeyFieldTypesMask KeyFieldType { get; set; }
	}
}
