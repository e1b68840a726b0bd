/*
 * Configuration info unit service that adds a lookup by numeric configuration id and builds a
 * graph, annotated not null, from a configuration id.
 */
using System;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Graphs;

namespace update.Configuration.Contracts.Services
{
	public interface IConfigurationInfoService: IUnitService<ConfigurationInfo>
	{
		ConfigurationInfo GetUnit(Int32 configurationId);

		[NotNull]
		Graph BuildGraph([NotNull] int configurationId);
	}
}
