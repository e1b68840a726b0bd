/*
 * Builds a display graph of configurations centred on one configuration id, using every
 * configuration row read from the database. When the id is the current session's, the walk starts
 * from the session configuration's first non-dummy ancestor, and ancestors come from the in-memory
 * session chain. Otherwise ancestors come from the database ParentId links. After the ancestors,
 * every descendant that is not a user configuration is added recursively. Vertex ids are "v" plus
 * the configuration id, edges run from parent to child, and Data maps each vertex id to its node.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts.Services;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Lib.Contracts.Graphs;
using Vertex = update.Lib.Contracts.Graphs.Vertex;

namespace update.Configuration.UnitServices
{
	internal class ConfigurationGraphBuilder
	{
		private readonly Contracts.IConfigurationSession _session;

		public ConfigurationGraphBuilder(Contracts.IConfigurationSession session)
		{
			_session = session;
		}

		public Graph Build(int configurationId)
		{
			IList<ConfigurationInfo> configurations;

			using (var connection = Database.OpenConnection())
			{
				var dao = new ConfigurationInfoDao { Connection = connection };
				configurations = dao.Find();
			}

			var configurationSessionIdEqualsPassedId = _session.Configuration.ConfigId == configurationId;

			// If configurationId equals the current session configuration,
			// skip the dummy configurations and use the first real one
			var sessionConfiguration = _session.Configuration;
			// Dummy configurations are stepped over by following Parent until a non-dummy one is
			// reached, and its id replaces the requested one.
			if (configurationSessionIdEqualsPassedId)
			{
				while (sessionConfiguration.IsDummyConfiguration)
				{
					sessionConfiguration = sessionConfiguration.Parent;
				}
				configurationId = sessionConfiguration.ConfigId;
			}

			// Find the session configuration
			var configuration = configurations.FirstOrDefault(c => c.Id == configurationId);
			if (configuration == null)
			{
				// An id absent from the loaded rows ends the build with a NotFound business
				// exception.
				throw new update.Lib.Contracts.Exceptions.BusinessLogicException(Contracts.ErrorUids.Default.NotFound, String.Format(CultureInfo.InvariantCulture, "Configuration '{0}' not found.", configurationId));
			}

			// Build graph

			List<Vertex> vertices = new List<Vertex>();
			List<Edge> edges = new List<Edge>();
			Dictionary<string, object> data = new Dictionary<string, object>();

			// The first vertex
			var source = "v" + configuration.Id;
			vertices.Add(new Vertex { Id = source });
			data.Add(source, ToNode(configuration));

			// Find and add the parents of the current configuration
			var parentConfigurations = new List<ConfigurationInfo>();
			var parent = configuration;
			// The walk stops at a negative ParentId or when the parent row is not in the loaded
			// list. It collects ancestors nearest first.
			while (parent.ParentId >= 0)
			{
				var configuration1 = parent;
				var grandParent = configurations.FirstOrDefault(c => c.Id == configuration1.ParentId);
				if (grandParent == null)
				{
					break;
				}

				parentConfigurations.Add(grandParent);
				parent = grandParent;
			}

			if (configurationSessionIdEqualsPassedId)
			{
				var parentConfiguration = sessionConfiguration;
				var parentIndex = 0;
				// The walk runs from the non-dummy session configuration up its in-memory Parent
				// chain. A parent whose id does not match the next expected database ancestor is
				// marked as a role. For example, with database ancestors [A, B] and a chain R, A,
				// B, R becomes a role while A and B advance the index.
				while (parentConfiguration.Parent != null)
				{
					var target = parentConfiguration.Parent;
					var targetId = target.Id;
					var targetKey = "v" + targetId;
					vertices.Add(CreateVertex(targetKey));
					edges.Add(CreateEdge(targetKey, "v" + parentConfiguration.Id));

					var node = ToNode(target);
					if (parentIndex >= parentConfigurations.Count || parentConfigurations[parentIndex].ConfigId != targetId)
					{
						node.IsRole = true;
					}
					else
					{
						parentIndex++;
					}

					// Dictionary.Add throws if the same vertex key is added twice.
					data.Add(targetKey, node);

					parentConfiguration = target;
				}
			}
			else
			{
				var lastChild = configuration;
				foreach (var parentConfiguration in parentConfigurations)
				{
					var childKey = "v" + parentConfiguration.Id;
					vertices.Add(CreateVertex(childKey));
					edges.Add(CreateEdge(childKey, "v" + lastChild.Id));
					data.Add(childKey, ToNode(parentConfiguration));
					lastChild = parentConfiguration;
				}
			}

			// Build nodes
			Action<int> buildChildren = null;
			buildChildren = parentConfigId =>
				{
					var children = configurations
						.Where(c => c.ParentId == parentConfigId && !ConfigurationIds.IsUserConfigurationId(c.Id))
						.ToArray();

					foreach (var child in children)
					{
						// Children are taken out of the loaded list as they are added, so later
						// scans no longer see them.
						configurations.Remove(child);

						var childKey = "v" + child.Id;
						vertices.Add(CreateVertex(childKey));
						edges.Add(CreateEdge("v" + parentConfigId, childKey));
						data.Add(childKey, ToNode(child));
					}

					// All children of one parent are added before any grandchildren, then each
					// child's subtree is built in turn.
					foreach (var child in children)
					{
						buildChildren(child.Id);
					}
				};
			buildChildren(configuration.Id);

			return new Graph
			{
				Data = data,
				Edges = edges.ToArray(),
				Vertices = vertices.ToArray()
			};
		}

		private static ConfigurationGraphVertexData ToNode(ConfigurationInfo info)
		{
			return new ConfigurationGraphVertexData
			{
				ConfigId = info.Id,
				Name = info.Name,
				Description = info.Description
			};
		}

		private static ConfigurationGraphVertexData ToNode(Contracts.IConfigurationInfo configuration)
		{
			return new ConfigurationGraphVertexData
			{
				ConfigId = configuration.Id,
				Name = configuration.Name,
				Description = configuration.Description
			};
		}

		private static Vertex CreateVertex(string id)
		{
			return new Vertex { Id = id };
		}

		private static Edge CreateEdge(string parentId, string childId)
		{
			// Edge ids join both vertex ids, e.g. "e_v3_v7" for the edge from v3 to v7.
			return new Edge { Id = "e_" + parentId + "_" + childId, Source = parentId, Target = childId };
		}
	}
}
