using System;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Lib
{
	/// <summary>
	/// Runs the options' workflow, then builds the list of the options over the data as the workflow left it.
	/// </summary>
	public class BuildWorkflowListViewCommand
	{
		private readonly IServiceLocator _services;

		public BuildWorkflowListViewCommand(IServiceLocator services)
		{
			_services = services;
		}

		public BuildWorkflowListViewOptions Options { get; set; }

		public Func<bool> IsAbortedPredicate { get; set; }

		public ListView Execute()
		{
			if (Options.Workflow != null)
			{
				_services.Get<IWorkflowsService>().Execute(Options.Workflow, IsAbortedPredicate);
			}
			var command = _services.Get<IViewService>().CreateCommand<IBuildListViewCommand>();
			command.Options = Options;
			return command.Execute();
		}
	}
}
