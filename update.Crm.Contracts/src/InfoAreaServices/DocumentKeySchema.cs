using System;
using System.Globalization;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.InfoAreaServices
{
	/// <summary>
	/// Describes how a document key is laid out: an upper-cased prefix character followed by part
	/// values joined with '-'. For example, prefix 'k' with values 12 and 7 gives "K12-7".
	/// </summary>
	public class DocumentKeySchema
	{
		#region construction
		public DocumentKeySchema(char prefix, int documentKeyFieldId, int[] partsFieldIds, int keyId)
		{
			// The prefix is upper-cased here and the first key character is upper-cased in
			// IsValid, so the prefix check ignores case.
			Prefix = char.ToUpper(prefix, CultureInfo.CurrentCulture);
			DocumentKeyFieldId = documentKeyFieldId;
			PartsFieldIds = partsFieldIds;
			KeyId = keyId;
		}
		#endregion

		#region public Properties
		public int DocumentKeyFieldId { get; private set; }
		public int KeyId { get; private set; }
		public int[] PartsFieldIds { get; private set; }
		public char Prefix { get; private set; }
		#endregion

		#region public methods
		/// <summary>
		/// Builds the DocumentKey from the values of the business object.
		/// </summary>
		/// <param name="doc">The business object from which to obtain the DocumentKeyParts values.</param>
		/// <returns>The Document Key as string or null if no business object has been provided.</returns>
		public string ToKey(IBusinessObject doc)
		{
			if (doc == null)
				return null;

			var sb = new System.Text.StringBuilder();

			sb.Append(Prefix);
			// Parts follow the order of PartsFieldIds, and '-' goes only between parts. With no
			// parts the key is just the prefix.
			for (int i = 0; i < PartsFieldIds.Length; i++)
			{
				if (0 < i)
					sb.Append('-');

				// Values are appended as the business object returns them. If a value itself
				// contains '-', Parse will split it into more parts.
				sb.Append(doc.Get(PartsFieldIds[i]));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Builds the DocumentKey from the <paramref name="values"/>.
		/// </summary>
		/// <returns>The Document Key as string or null if <paramref name="values"/> is null.</returns>
		public string ToKey(params int[] values)
		{
			if (values == null)
				return null;

			var sb = new System.Text.StringBuilder();

			sb.Append(Prefix);
			for (int i = 0; i < values.Length; i++)
			{
				if (0 < i)
					sb.Append('-');

				// Uses the invariant culture so that numbers always print the same way, whatever
				// culture the server runs under.
				sb.Append(values[i].ToString(CultureInfo.InvariantCulture));
			}
			return sb.ToString();
		}

        /// <summary>
        /// Determines whether the key starts with the current <see cref="Prefix"/>.
        /// </summary>
        /// <param name="documentKey">The document key.</param>
        /// <returns>
        /// 	<c>true</c> if the specified key is valid; otherwise, <c>false</c>.
        /// </returns>
		public bool IsValid(String documentKey)
		{
			if (String.IsNullOrEmpty(documentKey))
				return false;

			// Checks only the first character. The number and format of the parts are not
			// validated.
			return Prefix == char.ToUpper(documentKey[0], CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Parses the specified document key.
		/// </summary>
		/// <param name="documentKey">The document key.</param>
		/// <returns>An array of strings - each representing a document key part value.</returns>
		public static String[] Parse(String documentKey)
		{
			// Parse is static and does not know the prefix. It always drops the first character,
			// whatever that character is.
			if (documentKey == null)
				return null;

			if (documentKey.Length < 1)
				return new String[] { };

			// A key made of the prefix alone gives an array with one empty string, not an empty
			// array.
			String[] parts = documentKey.Substring(1).Split('-');

			return parts;
		}
		#endregion
	}
}
