/*
 * Runs an export set up entirely by ExportOptions.
 */
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	public interface IExportService
		{
		void Export(ExportOptions options);
		}
}
