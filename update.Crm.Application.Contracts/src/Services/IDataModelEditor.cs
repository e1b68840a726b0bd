/*
 * Edits the data model: builds editor models for a field or an info area, finds texts in a
 * language, creates update commands, and takes or releases a DataModelLock.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Services.Commands;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	public interface IDataModelEditor
		{
		DataModelFieldEditorModel BuildEditorModel(FieldUid field);
		DataModelInfoAreaEditorModel BuildEditorModel(string infoAreaId);

		[NotNull]
		IDataModelUpdateCommand CreateUpdateCommand();

		IList<FindTextResponse> FindTexts(string text, int languageNo);

		/// <summary>
		/// Kept as a method though CA1024 suggests a property; the returned lock is marked never
		/// null.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[NotNull]
		DataModelLock GetLock();

		[NotNull]
		void ReleaseLock(RecordId recordId);
		}
}
