/*
 * Runs the calculation trigger for one business object and reports which fields it changed. The
 * command is itself the trigger context: callers call Init once with the info area, set
 * BusinessObject, Links and FieldIds, and then call Execute. Execute raises PreExecute, hands this
 * instance to a new CalculationTrigger, wraps the trigger's ChangedFields in an
 * ExecuteCalculationsResult stored in Results, and raises PostExecute. The constructor supplies
 * the trigger name and access mode defaults, which callers may override before executing.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Core.Contracts;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Extensions;
using ExportAttribute=update.Lib.Contracts.ExportAttribute;

namespace update.Crm.InfoAreaServices
{
	[Export(typeof(IExecuteCalculationsCommand))]
	internal sealed class ExecuteCalculationsCommand : IExecuteCalculationsCommand, IExecuteTriggerContext
	{
		private IInfoAreaService _infoArea;
		private bool _isDisposed;

		/// <summary>
		/// These defaults are read through the IExecuteTriggerContext interface, so a caller that
		/// does not set them runs the trigger as "$calculation" in Save mode.
		/// </summary>
		public ExecuteCalculationsCommand()
		{
			TriggerName = "$calculation";
			AccessMode = AccessMode.Save;
		}

		public ExecuteCalculationsResult Results { get; set; }

		public event EventHandler PreExecute;
		public event EventHandler PostExecute;

		public IInfoAreaService InfoArea
		{
			get { return _infoArea; }
		}

		public IBusinessObject BusinessObject { get; set; }

		[Obsolete("This field is ignored. The record id is taken from 'BusinessObject.Uid'")]
		public RecordId RecordId { get; set; }

		public IList<IBusinessObjectLink> Links { get; set; }

		public int[] FieldIds { get; set; }

		public AccessMode AccessMode { get; set; }

		public string TriggerName { get; set; }

		public void Init(IInfoAreaService infoArea)
		{
			if (infoArea == null)
				throw new ArgumentNullException("infoArea");
			if (_infoArea != null)
				throw new InvalidOperationException("This command has already been initialized.");

			_infoArea = infoArea;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public ExecuteCalculationsResult Execute()
		{
			OnPreExecute();
			ExecuteInternal();
			OnPostExecute();

			return Results;
		}

		void ICommand.Execute()
		{
			Execute();
		}

		private void Dispose(bool isDisposing)
		{
			if (_isDisposed || !isDisposing)
				return;

			_infoArea = null;
			_isDisposed = true;
		}

		private void OnPreExecute()
		{
			if (PreExecute != null)
				PreExecute(this, EventArgs.Empty);
		}

		private void OnPostExecute()
		{
			if (PostExecute != null)
				PostExecute(this, EventArgs.Empty);
		}

		private void ExecuteInternal()
		{
			// A new trigger is created for each call and receives this command as its context, so
			// every property set on the command is visible to it.
			CalculationTrigger trigger = new CalculationTrigger();
			TriggerResult result = trigger.Execute(this);
			// Only ChangedFields is copied, so Results is replaced on each Execute.
			Results = new ExecuteCalculationsResult { ChangedFields = result.ChangedFields };
		}
	}
}
