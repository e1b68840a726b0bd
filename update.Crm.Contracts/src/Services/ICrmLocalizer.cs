/*
 * Declares reading and saving of LocalizedTexts, looked up by StatSeqNo, by record and text field,
 * or by field.
 */
using System.Collections.Generic;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	public interface ICrmLocalizer
	{
		[NotNull]
		LocalizedTexts ReadTexts(Core.Contracts.StatSeqNo key);

		/// <summary>
		/// Only this overload is CanBeNull, so callers must handle a null result.
		/// </summary>
		[CanBeNull]
		LocalizedTexts ReadTexts(RecordUid uid, string textFieldIdOrName);

		[NotNull]
		LocalizedTexts ReadTexts(FieldUid field);

		void SaveTexts([NotNull] LocalizedTexts localizedTexts);

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [NotNull]
		ICollection<Language> GetLanguages();
	}
}
