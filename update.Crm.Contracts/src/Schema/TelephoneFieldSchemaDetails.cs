using System;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Schema
{
	/// <summary>Data structure which describes a Telephone Field Schema</summary>
	public class TelephoneFieldSchemaDetails
	{
		// Need to use unboxed type because of DataContract serializer
		/// <summary>
		/// Gets or sets the FieldId of the Area Code
		/// </summary>
		public int AreaCodeFieldId { get; set; }

		// Need to use unboxed type because of DataContract serializer
		/// <summary>
		/// Gets or sets the FieldId of the Country Code
		/// </summary>
		public int CountryCodeFieldId { get; set; }

		// Need to use unboxed type because of DataContract serializer
		/// <summary>
		/// Gets or sets the FieldId of the Extension
		/// </summary>
		public int ExtensionFieldId { get; set; }

		/// <summary>
		/// Gets or sets the Flags <para>See <see cref="TelephoneFieldFlags"/> for flags</para>
		/// </summary>
		public TelephoneFieldFlags Flags { get; set; }

		/// <summary>
		/// Gets or sets the InfoAreaId of the Prefix Info Area
		/// </summary>
		public String PrefixInfoAreaId { get; set; }

		// Need to use unboxed type because of DataContract serializer
		/// <summary>
		/// Gets or sets the FieldId of the Telephone Area Code
		/// </summary>
		public int TelephoneFieldId { get; set; }

		/// <summary>
		/// Gets or sets the InfoAreaId of the Telephone Info Area
		/// </summary>
		public String TelephoneInfoAreaId { get; set; }
	}
}
