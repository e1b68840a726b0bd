/*
 * Imports business objects with their links one at a time, or in bulk from ImportOptions, and can
 * run a test import whose result is never null. Matchup looks up a record for a business object
 * and its links and returns a record uid.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Links;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	public interface IImportService : IInitAndDisposableService
		{
		bool UseCatalogCodesForMatchup { get; set; }
		ImportFormats FormatDefinitions { get; }
		RecordUid Matchup(IBusinessObject bo, IEnumerable<IBusinessObjectLink> links, bool readDeletedRecordsOnMatchup = false);
		/// <summary>
		/// Unless given, keepStationNumber and readDeletedRecordsOnMatchup are false and
		/// sourceStationNumber is null.
		/// </summary>
		ImportResult Import(IBusinessObject bo, IEnumerable<IBusinessObjectLink> links, bool keepStationNumber = false, int? sourceStationNumber = null, bool readDeletedRecordsOnMatchup = false);
		/// <summary>
		/// cloneSession defaults to false here and in ImportTest.
		/// </summary>
		ImportExportResults Import(ImportOptions options, bool cloneSession = false);
		[NotNull]
		ImportTestResult ImportTest(ImportTestOptions options, bool cloneSession = false);
		}
}
