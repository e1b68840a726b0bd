/*
 * Reads, sets, clears and assigns configuration ids on business objects and raises
 * ConfigurationAssignmentsChanged. The ids always travel as a dictionary from ApplicationType to
 * an int id, whether read or written.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Events;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
	public interface IConfigurationAssignmentToolkit
		{
		void AssignConfigurationToRep(IBusinessObject businessObject);
		void ClearConfigurationIdFields(IBusinessObject businessObject);
		/// <summary>
		/// Takes a service locator and a user name with the id map, rather than a business object
		/// as the other members do.
		/// </summary>
		void ExecuteConfigurationAssignment(IServiceLocator serviceLocator, string userName, Dictionary<ApplicationType, int> configurationIds);
		bool IsBusinessObjectValidForProcessing(IBusinessObject businessObject);
		Dictionary<ApplicationType, int> ReadAssignedConfigurationId(IBusinessObject businessObject);
		void SetConfigurationIdFields(IBusinessObject businessObject, Dictionary<ApplicationType, int> configurationIds);
		event EventHandler<ConfigurationAssignmentChangedEventArgs> ConfigurationAssignmentsChanged;
		}
}
