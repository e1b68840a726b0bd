using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Service-Schnittstelle für die KPI-Berechnung.
	/// </summary>
	public interface IKpiCalculationService
	{
		/// <summary>
		/// BEFORE_NEW für KPI-Definition-Objekt festgelegt.
		/// </summary>
		/// <param name="businessObject">KPI-Definitions-Businessobject.</param>
		void NewDefinitionBeforeSave(IBusinessObject businessObject);

		/// <summary>
		/// AFTER_NEW für KPI-Definition-Objekt festgelegt.
		/// </summary>
		/// <param name="businessObject">KPI-Definitions-Businessobject.</param>
		void NewDefinitionAfterSave(IBusinessObject businessObject);

		/// <summary>
		/// Service-Aufruf für geschedulte Ausführung einer Kpi-Berechnung.
		/// </summary>
		/// <param name="recordId">Kpi-ExecutionRecordId.</param>
		/// <returns>false - geschedulte Anfrage kann entfernt werden, true - geschedulte Anfrage wird weiterhin benötigt.</returns>
		bool ScheduledExecution(RecordId recordId);

		/// <summary>
		/// RescheduleExecutionTime-Service-Aufruf für geschedulte Ausführung einer Kpi-Berechnung.
		/// </summary>
		/// <param name="recordId">Kpi-ExecutionRecordId.</param>
		/// <param name="requestTodo">ToDo-Businessobject selektiert für die geschedulte Ausführung.</param>
		/// <returns>true - Ausführungszeit der Anfrage wurde angepasst, false - Ausführung erfolgt, wie ursprünglich geplant.</returns>
		bool RescheduleExecution(RecordId recordId, IBusinessObject requestTodo);

		/// <summary>
		/// BEFORE_UPDATE für KPI-Definition-Objekt.
		/// </summary>
		/// <param name="businessObject">KPI-Definitions-Businessobject.</param>
		void KpiDefinitionBeforeUpdate(IBusinessObject businessObject);

		/// <summary>
		/// AFTER_UPDATE für KPI-Definition-Objekt.
		/// </summary>
		/// <param name="businessObject">KPI-Definitions-Businessobject.</param>
		void KpiDefinitionUpdated(IBusinessObject businessObject);

		/// <summary>
		/// BEFORE_UPDATE auf Infotyp IKpiDefinitionCondition wird aufgerufen.
		/// </summary>
		/// <param name="businessObject">KPI-Bedingungs-Businessobject.</param>
		void KpiDefinitionConditionBeforeSave(IBusinessObject businessObject);

		/// <summary>
		/// BEFORE_DELETE der KPI-Definition.
		/// </summary>
		/// <param name="uid">Business-Objekt-recordUid ausgeführte Deleteoperation.</param>
		void KpiDefinitionDeleted(RecordUid uid);
	}
}
