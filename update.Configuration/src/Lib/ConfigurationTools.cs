/*
 * Builds a list of configuration items, each carrying a configuration id and a display label, from
 * the options of a web config parameter. Each option value picks its items: the current
 * configuration, a fixed ancestor, every ancestor, a configuration looked up by "#" plus id or by
 * name, or the user configurations found below some configuration. Lookups go through the current
 * configuration's application and language, and user lookups query the database. The list is built
 * lazily, so no lookup or query runs until the result is enumerated.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;

using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions; 

#endregion


namespace update.Configuration.Lib
{
	public static class ConfigurationTools
	{
		#region Methods

		/// <summary>
		/// Yields items in option order, and one option can yield none, one or many items. When a
		/// lookup fails or an ancestor is missing, that option yields nothing and the loop moves on
		/// to the next option.
		/// </summary>
		public static IEnumerable<UnitIdListItem> GetConfigurationList(
			this WebConfigParameter parameter,
			IConfiguration configuration
			)
		{
			foreach (WebConfigOption option in parameter.Options)
			{
				string value = option.Value;
				switch (value)
				{
					case "current":
						yield return CreateItem(configuration, option);
						break;
					case "parent":
						// Each fixed ancestor level is checked for existence before it is used, so
						// a missing level yields no item instead of passing null to CreateItem.
						if (configuration.HasParent())
							yield return CreateItem(configuration.Parent, option);
						break;
					case "parent2":
						if (configuration.HasParent() && configuration.Parent.HasParent())
							yield return CreateItem(configuration.Parent.Parent, option);
						break;
					case "parent3":
						if (configuration.HasParent() && configuration.Parent.HasParent() &&
							configuration.Parent.Parent.HasParent())
							yield return CreateItem(configuration.Parent.Parent.Parent, option);
						break;
					case "parents":
						// Walks from the parent up to the root, nearest ancestor first. These
						// items get no option, so their labels come from each configuration's own
						// name or id.
						for (IConfiguration config = configuration.Parent; config != null; config = config.Parent)
							yield return CreateItem(config);
						break;
					default:
						if (value.StartsWith("#"))
						{
							// For "#42" this parses 42. A value that is not numeric after "#"
							// makes Int32.Parse throw a FormatException during enumeration.
							int id = Int32.Parse(value.Substring(1));

							IConfiguration config = configuration.Application.GetConfiguration(id, configuration.Language);
							if (config != null)
								yield return CreateItem(config, option);
							continue;
						}

						if (value.StartsWith("users"))
						{
							var userConfiguration = (IConfiguration)null;

							var userConfigType = value;
							var format = TextTools.GetString(
								configuration, "net_maskdesigner_texts", 6,
								configuration.Language
							);
							// Without a stored format, labels are just the login names.
							if (String.IsNullOrEmpty(format))
								format = "{0}";

							// "users" and "users:current" start from the current configuration,
							// and other suffixes after "users:" select an ancestor. An unknown
							// suffix, or a bare prefix such as "usersX", leaves userConfiguration
							// null, so that option yields nothing.
							if (userConfigType == "users")
								userConfiguration = configuration;
							else if (userConfigType.StartsWith("users:"))
							{
								userConfigType = userConfigType.Substring(6);
								switch (userConfigType)
								{
									case "current":
										userConfiguration = configuration;
										break;
									case "parent":
										userConfiguration = configuration.Parent;
										break;
									case "parent2":
										if (configuration.HasParent())
											userConfiguration = configuration.Parent.Parent;
										break;
									case "parent3":
										if (configuration.HasParent() && configuration.Parent.HasParent())
											userConfiguration = configuration.Parent.Parent.Parent;
										break;
								}
							}

							if (userConfiguration != null)
							{
								// Keyed by login name, so the output is sorted by login name. If
								// the same login name is found twice, the row read last sets its
								// id.
								var users = new SortedList<String, int>();

								// Fetch all users
								using (IDatabaseConnection connection = Database.OpenConnection())
								{
									var configIds = new List<int> { userConfiguration.Id };
									// A breadth-first queue of configuration ids. For example,
									// starting at 5, it collects users of the configurations with
									// id 100000 or above whose parent is 5. It then queues the
									// children of 5 with ids below 100000 and repeats the same two
									// steps for each of them.
									while (configIds.Count > 0)
									{
										Int32 currentConfigId = configIds[0];
										configIds.RemoveAt(0);

										// Add users of current configId
										foreach (System.Data.DataRow dataRow in connection.ExecuteQuery(
											"SELECT portal_config.configid, portal_user.loginname " +
											"FROM portal_user, portal_config " +
											"WHERE portal_user.configid = portal_config.configid " +
											"AND portal_config.configid >= 100000 " +
											"AND portal_config.parentid = ? " + 
											"ORDER BY portal_user.loginname",
											currentConfigId
										).Rows)
											users[dataRow[1].ToString()] = Convert.ToInt32(dataRow[0]);

										// Add children-ids
										foreach (System.Data.DataRow dataRow in connection.ExecuteQuery(
											"SELECT configid FROM PORTAL_CONFIG WHERE configid < 100000 AND parentid = ?",
											currentConfigId
										).Rows)
											configIds.Add(Convert.ToInt32(dataRow[0]));
									}
								}

								foreach (KeyValuePair<String, int> user in users)
									yield return new UnitIdListItem
									{
										UnitId = user.Value,
										UnitType = UnitType.Configuration,
										Label = String.Format(CultureInfo.InvariantCulture, format, user.Key)
									};
							}

							continue;
						}

						// Any other value is taken as a configuration name and looked up in the
						// same application and language.
						IConfiguration cfg = configuration.Application.GetConfiguration(value, configuration.Language);
						if (cfg != null)
							yield return CreateItem(cfg, option);
						break;
				}
			}
		}

		/// <summary>
		/// The label is taken in this order: the option label's text, then the id when the name is
		/// empty, then "current" for a dummy configuration, then the name. For example, with no
		/// option label, an empty name and id 12, the label is "12".
		/// </summary>
		private static UnitIdListItem CreateItem(IConfiguration config, WebConfigOption option = null)
		{
			string label = null;
			if (option != null)
				label = option.Label.GetText();
			if (String.IsNullOrEmpty(label))
			{
				if (String.IsNullOrEmpty(config.Name))
					label = config.Id.ToString(CultureInfo.CurrentCulture);
				else if (config.IsDummyConfiguration)
					label = "current";
				else
					label = config.Name;
			}

			return new UnitIdListItem
			{
				UnitId = config.Id,
				UnitType = UnitType.Configuration,
				Label = label,
			};
		}
		#endregion
	}
}
