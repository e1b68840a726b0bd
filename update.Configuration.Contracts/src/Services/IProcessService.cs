/*
 * Process unit service that builds a graph from a given process, with the process and the result
 * annotated not null.
 */
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Graphs;

namespace update.Configuration.Contracts.Services
{
	public interface IProcessService: IUnitService<Process>
	{
		[NotNull]
		Graph BuildGraph([NotNull] Process process);
	}
}
