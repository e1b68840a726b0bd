/*
 * Creates, reads, updates and deletes single records, and ExecuteBatch runs an array of requests
 * and returns a list of results, with a flag that disables the transaction. Every method here is
 * marked as never returning null.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Services
{
	public interface ICrudService
		{
		[NotNull]
		CrudCreateResult Create(string infoAreaId, ICollection<ICrudWriteField> fields, CrudCreateOptions options);

		[NotNull]
		CrudReadResult Read(RecordUid uid, string[] fields, CrudReadOptions options);

		/// <summary>
		/// Differs from Read only in taking CrudReadFieldsOptions instead of CrudReadOptions.
		/// </summary>
		[NotNull]
		CrudReadResult ReadFields(RecordUid uid, string[] fields, CrudReadFieldsOptions options);

		[NotNull]
		CrudUpdateResult Update(RecordUid uid, ICollection<ICrudWriteField> fields, CrudUpdateOptions options);

		[NotNull]
		CrudDeleteResult Delete(RecordUid uid);

		[NotNull]
		IList<ICrudResult> ExecuteBatch(ICrudRequest[] requests, bool disableTransaction);
		}
}
