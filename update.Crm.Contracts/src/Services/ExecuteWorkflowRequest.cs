using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Services
{
	/// <summary> Data structure to pass to the ExecuteWorkflow Service method.
	/// </summary>
	public class ExecuteWorkflowRequest
	{
		/// <summary>
		/// Constructor initializing <see cref="Flags"/> with
		/// the restriction that the workflow execution may not trigger another execution
		/// and may not schedule another execution for this record.
		/// </summary>
		public ExecuteWorkflowRequest()
		{
			// Default flag mask; the constructor summary describes it as NoTrigger plus
			// NoReSchedule, so any flags added by the caller should be ORed into this value rather
			// than replacing it.
			Flags = 768;
		}

		/// <summary>
		/// The name of the workflow to execute.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The records for which the workflow will be executed.
		/// </summary>
		public RecordUid[] Uids { get; set; }

		/// <summary>
		/// An array of parameters which are injected into the global %cri storage prior to execution.
		/// </summary>
		public ExecuteParameter[] Parameters { get; set; }

		/// <summary>
		/// <para>The base <see cref="EventworkRecordFlags"/> applied to every workflow execution.</para>
		/// <para>You can always set the following flags to true:</para>
		/// <list>
		///		<item><see cref="EventworkRecordFlags.IgnoreExecutionLimit"/></item>
		///		<item><see cref="EventworkRecordFlags.IgnoreWorkflowRights"/></item>
		///		<item><see cref="EventworkRecordFlags.WriteDeferred"/></item>
		///		<item><see cref="EventworkRecordFlags.NoTrigger"/></item>
		///		<item><see cref="EventworkRecordFlags.NoReSchedule"/></item>
		/// </list>
		/// <para>You can only set <see cref="EventworkRecordFlags.IgnoreRecordRights"/> to true
		/// if the user has the correct privileges.</para>
		/// <para>You can only set <see cref="EventworkRecordFlags.Synchronous"/> to true
		/// if you also set <see cref="Asynchronous"/> to true.</para>
		/// </summary>
		public int Flags { get; set; }

		/// <summary>
		/// <para>Set to true to execute the workflow asynchronously. This means that a timestamp is written for each
		/// execution of the workflow and the event workflow service is responsible for eventually executing the workflow.</para>
		/// <para>Set to false to execute the workflow synchronously. This means that the workflow is immediately evaluted
		/// after the timestamp handler has written the timestamps.</para>
		/// </summary>
		/// <remarks>In case you set this to false you should also enable <see cref="EventworkRecordFlags.Synchronous"/>
		/// in <see cref="Flags"/></remarks>
		public bool Asynchronous { get; set; }
	}
}
