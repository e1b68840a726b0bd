using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Graphs;

namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Process steps, including those converted from legacy wizards.
	/// </summary>
	public interface IProcessStepService: IUnitService<ProcessStep>
	{
		///<summary>
		/// Gets a process step object that was derived from a legacy wizard. Process steps that were
		/// converted from wizards might be stored under the wizard name in the web.config but have no
		/// XML file. By requesting a process step via this function rather than <see cref="IUnitService{T}.GetUnit(update.Configuration.Contracts.IUnitName,update.Configuration.Contracts.UnitLookupOptions)"/>
		/// or any other mechanism one gets a ProcessStep object for a given name regardless whether
		/// there's an XML file or a converted legacy wizard.
		/// </summary>
		/// <param name="wizardStepName">The name of process step to fetch. Has to start with 'WIZARD;'</param>
		/// <param name="scope">The lookup options to use to fetch the object.</param>
		/// <returns>A <see cref="ProcessStep"/> object.</returns>
		ProcessStep GetConvertedLegacyUnit( string wizardStepName, UnitLookupOptions scope );

		/// <summary>
		/// Same non-null contract as IProcessService.BuildGraph.
		/// </summary>
		[NotNull]
		Graph BuildGraph([NotNull] ProcessStep step);
	}
}
