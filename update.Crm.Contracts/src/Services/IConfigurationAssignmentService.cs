/*
 * Declares save and read hooks that take a business object, plus a mass-data hook.
 */
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	public interface IConfigurationAssignmentService
	{
		void OnSave(IBusinessObject businessObject);

		void OnRead(IBusinessObject businessObject);

		/// <summary>
		/// queryFormatXml is passed by ref, so the caller's query XML may be replaced.
		/// </summary>
		bool OnMassDataOperation(IServiceLocator services, ref string queryFormatXml, string defaultValuesFormatXml);
	}
}
