using System;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Represents a filter for a key partition.
	/// </summary>
	public sealed class QueryKeyFilter : ICloneable
	{
		/// <summary>
		/// Gets or sets the ID of the key.
		/// </summary>
		public int KeyId { get; set; }
		/// <summary>
		/// Gets or sets the values.
		/// </summary>
		public string[] KeyValues { get; set; }
		/// <summary>
		/// Gets or sets the key length.
		/// </summary>
		/// <remarks>
		/// When using pageable queries, a cursor as well as an effective count query may be used.
		/// The effective count query does not obtain the exact number of found records,
		/// but the number of excerpt hit keys. This operation improves performance of count operations.
		/// You may specify the key length to use when counting, the number of found excerpt hit keys.
		/// </remarks>
		public int KeyLength { get; set; }

		#region ICloneable Members
		/// <summary>
		/// Makes a deep copy of the KeyValues array, so changing the clone's array leaves the
		/// original unchanged. A null array stays null.
		/// </summary>
		public object Clone()
		{
			QueryKeyFilter clone = new QueryKeyFilter
			{
				KeyId = KeyId,
				KeyLength= KeyLength
			};
			 
			if (KeyValues != null)
				clone.KeyValues = (String[])KeyValues.Clone();

			return clone;
		}
		#endregion
	}
}
