/*
 * Hosts the notifications engine as a plug-in. Init stores the host's services and settings and
 * creates an Autofac builder, so it must run before Load. Load acts only under an enterprise
 * license: it finds a database that accepts a test connection, registers
 * NotificationsEngineModule, builds the container, publishes a change observer and registers two
 * background jobs with the ASP.NET hosting environment. Dispose stops those jobs and releases the
 * container. The container and services are static so that other code, such as the email tracker,
 * can reach them through Container and Services.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Web.Hosting;
using System.Xml.XPath;
using Autofac;
using Belnevo.Infrastructure.Diagnostics.Logging;
using Belnevo.NotificationsEngine.ApplicationModel;
using Oracle.ManagedDataAccess.Client;
using update.Crm;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Lib.Logging;
using update.Web.Base.Extensions;
using update.Web.Jobs;
using update.Web.Services;
using update.Crm.Extensions;
using DatabaseType = Belnevo.NotificationsEngine.DatabaseModel.Migrations.DatabaseType;

namespace update.Web
{
	public sealed class NotificationsEnginePlugIn : IPlugIn
	{
		#region Fields

		/// <summary>
		/// A new builder is created on each Init call, and Load registers the module on it before
		/// building.
		/// </summary>
		private static ContainerBuilder _builder;

		/// <summary>
		/// Stays null until Load builds it and is set back to null by Dispose, so readers of
		/// Container must allow for null.
		/// </summary>
		private static IContainer _container;

		private static IServiceContainer _services;

		/// <summary>
		/// Holds the plug-in's settings XML, which every DbConnectionSettings and
		/// NHibernateSettings lookup below reads from.
		/// </summary>
		private static XPathNavigator _settingsNavigator;

		private ILogger<NotificationsEnginePlugIn> _logger;

		private BackgroundChangeNotificationsRetrieveTimer _backgroundChangeNotificationsRetrieveTimer;

		private ChangeNotificationsEmailsSenderJob _changeNotificationsEmailsSenderJob;

		#endregion

		#region Public Properties

		public static IContainer Container
		{
			get
			{
				return _container;
			}
		}

		public static IServiceContainer Services
		{
			get
			{
				return _services;
			}
		}

		#endregion

		#region Public Methods and Operators

		public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
		{
			_services = services;
			_settingsNavigator = settingsNavigator;
			_builder = new ContainerBuilder();
		}

		public void Load()
		{
			// Under a non-enterprise license Load does nothing, so no container, observer or jobs
			// exist and Container stays null.
			if (_services.TryGet<update.Crm.Contracts.Services.ILicenseService>().IsEnterpriseVersion)
			{
				var xmlLoggerConfiguration = "Configs/log4net.config";
				var notificationEngineConnectionStringName = "NotificationsEngine";

				// A PostgreSql setting is tried first; then SQL Server, and Oracle only when it yields
				// nothing, so when both ini sections work, SQL Server wins.
				var connectionContext = ReadAndBuildConnectionString(DatabaseType.Postgres) ?? ReadAndBuildConnectionString(DatabaseType.SqlServer) ?? ReadAndBuildConnectionString(DatabaseType.Oracle);
				// When no database accepts a connection, Load logs the failure and returns before
				// anything is built.
				if (connectionContext == null)
				{
					Log.Current.Error(LogFacilities.Default, "Failed to resolve connection settings for NotificationsEngineModule");
					return;
				}

				long notificationEngineMaxPoolSize;
				long notificationEngineConnectionTimeout;

				// The values start at 16 sessions and 30000 ms unless the NHibernateSettings nodes
				// override them.
				ReadNotificationEngineSessionPoolParams(out notificationEngineMaxPoolSize, out notificationEngineConnectionTimeout);
				Log.Current.Debug(LogFacilities.Tests, string.Format(CultureInfo.InvariantCulture, "Notification Engine maximum NHibernate session pool size = {0}", notificationEngineMaxPoolSize));
				Log.Current.Debug(LogFacilities.Tests, string.Format(CultureInfo.InvariantCulture, "Notification Engine NHibernate session timeout = {0} ms", notificationEngineConnectionTimeout));

				// The module gets a function instead of the container, because the container only
				// exists once _builder.Build() below has run; the lambda reads the static field
				// each time it is called.
				Func<IContainer> containerFunc = () => _container;

				var databaseConnectionArgs = new NotificationsEngineDatabaseConnectionArgs
				{
					ConnectionString = connectionContext.ConnectionString,
					ConnectionStringName = notificationEngineConnectionStringName,
					SchemaPrefix = connectionContext.TablePrefix,
					DatabaseType = connectionContext.DatabaseType,
					NHibernateSessionPoolLimit = notificationEngineMaxPoolSize,
					NHibernateSessionTimeout = notificationEngineConnectionTimeout
				};

				var module = new NotificationsEngineModule(xmlLoggerConfiguration, notificationEngineConnectionStringName, databaseConnectionArgs, containerFunc);

				_builder.RegisterModule(module);
				_container = _builder.Build();

				// The observer is added to the host's services only after Build, so it receives
				// the finished container.
				_services.Add<IInfoAreaChangesObserver>(new DefaultInfoAreaChangesObserver(_container));

				_logger = _container.Resolve<ILogger<NotificationsEnginePlugIn>>();

				_backgroundChangeNotificationsRetrieveTimer = new BackgroundChangeNotificationsRetrieveTimer();
				_changeNotificationsEmailsSenderJob = new ChangeNotificationsEmailsSenderJob();

				// Registering the jobs with HostingEnvironment lets ASP.NET notify them when the
				// application domain shuts down.
				HostingEnvironment.RegisterObject(_backgroundChangeNotificationsRetrieveTimer);
				HostingEnvironment.RegisterObject(_changeNotificationsEmailsSenderJob);
				
				_logger.Debug("Notifications engine plug-in initialized and loaded...");
			}
		}

		/// <summary>
		/// Each job is stopped immediately and then disposed before the container. Every field is
		/// set to null, so a repeated call, or a call after a Load that built nothing, does
		/// nothing.
		/// </summary>
		public void Dispose()
		{
			if (_backgroundChangeNotificationsRetrieveTimer != null)
			{
				_backgroundChangeNotificationsRetrieveTimer.Stop(immediate: true);
				_backgroundChangeNotificationsRetrieveTimer.Dispose();
				_backgroundChangeNotificationsRetrieveTimer = null;
			}

			if (_changeNotificationsEmailsSenderJob != null)
			{
				_changeNotificationsEmailsSenderJob.Stop(immediate: true);
				_changeNotificationsEmailsSenderJob.Dispose();
				_changeNotificationsEmailsSenderJob = null;
			}

			if (_container != null)
			{
				_container.Dispose();
				_container = null;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Changes the builder only when DbConnectionSettings/Pooling parses as true. Each optional
		/// node that is present overwrites one property, and ConnectionLifetime maps to
		/// LoadBalanceTimeout, which SqlClient also accepts under the keyword Connection Lifetime.
		/// A node value that is not a valid boolean or integer throws here.
		/// </summary>
		private void ApplyConnectionPoolSettings(SqlConnectionStringBuilder sqlConnectionStringBuilder)
		{
			if (_settingsNavigator != null)
			{
				var connectionPoolNode = _settingsNavigator.SelectSingleNode("DbConnectionSettings/Pooling");
				if (connectionPoolNode != null)
				{
					var connectionPool = connectionPoolNode.ValueAsBoolean;
					if (connectionPool)
					{
						sqlConnectionStringBuilder.Pooling = connectionPool;

						var minPoolSizeNode = _settingsNavigator.SelectSingleNode("DbConnectionSettings/MinPoolSize");
						if (minPoolSizeNode != null)
						{
							sqlConnectionStringBuilder.MinPoolSize = minPoolSizeNode.ValueAsInt;
						}

						var maxPoolSizeNode = _settingsNavigator.SelectSingleNode("DbConnectionSettings/MaxPoolSize");
						if (maxPoolSizeNode != null)
						{
							sqlConnectionStringBuilder.MaxPoolSize = maxPoolSizeNode.ValueAsInt;
						}

						var connectionLifetimeNode = _settingsNavigator.SelectSingleNode("DbConnectionSettings/ConnectionLifetime");
						if (connectionLifetimeNode != null)
						{
							sqlConnectionStringBuilder.LoadBalanceTimeout = connectionLifetimeNode.ValueAsInt;
						}
					}
				}
			}
		}

		/// <summary>
		/// The string overload follows the same conditions but appends text. Each step trims
		/// trailing semicolons and adds "key=value;", copying node values without parsing them. For
		/// example, "Data Source=x;" with Pooling true and MaxPoolSize 50 becomes "Data
		/// Source=x;Pooling=True;Max Pool Size=50;".
		/// </summary>
		private string ApplyConnectionPoolSettings(string connectionString)
		{
			if (_settingsNavigator != null)
			{
				var connectionPoolNode = _settingsNavigator.SelectSingleNode("DbConnectionSettings/Pooling");
				if (connectionPoolNode != null)
				{
					var connectionPool = connectionPoolNode.ValueAsBoolean;
					if (connectionPool)
					{
						connectionString = string.Format("{0};Pooling={1};", connectionString.TrimEnd(new[] { ';' }), connectionPool);

						var minPoolSizeNode = _settingsNavigator.SelectSingleNode("DbConnectionSettings/MinPoolSize");
						if (minPoolSizeNode != null)
						{
							connectionString = string.Format("{0};Min Pool Size={1};", connectionString.TrimEnd(new[] { ';' }), minPoolSizeNode.Value);
						}

						var maxPoolSizeNode = _settingsNavigator.SelectSingleNode("DbConnectionSettings/MaxPoolSize");
						if (maxPoolSizeNode != null)
						{
							connectionString = string.Format("{0};Max Pool Size={1};", connectionString.TrimEnd(new[] { ';' }), maxPoolSizeNode.Value);
						}

						var connectionLifetimeNode = _settingsNavigator.SelectSingleNode("DbConnectionSettings/ConnectionLifetime");
						if (connectionLifetimeNode != null)
						{
							connectionString = string.Format("{0};Connection Lifetime={1};", connectionString.TrimEnd(new[] { ';' }), connectionLifetimeNode.Value);
						}
					}
				}
			}

			return connectionString;
		}

		/// <summary>
		/// Returns a context only after a test connection with the candidate string opens. It
		/// returns null for missing settings, for the secured password-file mode, or for any
		/// exception, which is logged. A type other than the three handled ones throws
		/// NotSupportedException, which Load does not catch.
		/// </summary>
		private CrmApplicationConnectionContext ReadAndBuildConnectionString(DatabaseType databaseType)
		{
			if (databaseType == DatabaseType.Postgres)
			{
				// The plug-in setting DbConnectionSettings/PostgreSql holds an Npgsql connection string.
				var postgreSqlNode = _settingsNavigator == null ? null : _settingsNavigator.SelectSingleNode("DbConnectionSettings/PostgreSql");
				if (postgreSqlNode == null || string.IsNullOrEmpty(postgreSqlNode.Value))
					return null;
				try
				{
					using (var conn = new Npgsql.NpgsqlConnection(postgreSqlNode.Value))
					{
						// The connection is opened and disposed at once only to prove that the
						// string works.
						conn.Open();
					}
					return new CrmApplicationConnectionContext { ConnectionString = postgreSqlNode.Value, TablePrefix = string.Empty, DatabaseType = "Postgres" };
				}
				catch (Exception e)
				{
					Log.Current.Error(LogFacilities.Default, e.Message);
					return null;
				}
			}

			// SQL Server and Oracle settings come from the mmdb.ini file found through the
			// SystemPath of the update.crm.base settings section.
			var crmApplicationSettings = new CrmBaseApplicationSettings();
			var crmConfigSrcXmlNode = _services.Get<IXmlSettingsProvider>().GetSection("update.crm.base");
			crmApplicationSettings.ExtendFrom(crmConfigSrcXmlNode);

			//Resolve system path used by 'mmdb.ini' for system settings
			string resolvedSystemPath = null;
			// An empty SystemPath falls back to the "system" folder under the application base
			// directory; otherwise environment variables in the path are expanded.
			if (string.IsNullOrEmpty(crmApplicationSettings.SystemPath))
			{
				resolvedSystemPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "system");
			}
			else
			{
				resolvedSystemPath = Environment.ExpandEnvironmentVariables(crmApplicationSettings.SystemPath);
			}

			var iniReader = new IniReader(Path.Combine(resolvedSystemPath, "sys\\mmdb.ini"));

			string readUserName, readPassword, readDbSourceHostString, microsoftCrmSecuredPwdFile, readConnectionString, tablePrefix, pwdEncrypted;
			// secureRead becomes true only when MM_PWD_FILE equals "on" in any case and
			// PWD_ENCRYPTED is empty; the case then skips every connection attempt and the method
			// returns null.
			var secureRead = false;

			bool isConnectionStringMode, isMicrosoftCrmSecuredPwdFile;

			switch (databaseType)
			{
				case DatabaseType.SqlServer:
					readUserName = iniReader.GetString("MM ODBC MSS", "LOGINID");
					readPassword = iniReader.GetString("MM ODBC MSS", "PASSWORD");
					readDbSourceHostString = iniReader.GetString("MM ODBC MSS", "DATASOURCE");
					microsoftCrmSecuredPwdFile = iniReader.GetString("MM ODBC MSS", "MM_PWD_FILE");
					readConnectionString = iniReader.GetString("MM ODBC MSS", "CONNECTION");
					tablePrefix = iniReader.GetString("MM ODBC MSS", "TABLE_PREFIX");
					isConnectionStringMode = !string.IsNullOrEmpty(readConnectionString);
					isMicrosoftCrmSecuredPwdFile = string.Compare(microsoftCrmSecuredPwdFile, "on", StringComparison.OrdinalIgnoreCase) == 0;
					pwdEncrypted = iniReader.GetString("MM ODBC MSS", "PWD_ENCRYPTED");
					// A PWD_ENCRYPTED value takes precedence over PASSWORD and is decrypted
					// through the host's IApplication service.
					if (!string.IsNullOrEmpty(pwdEncrypted))
					{
						readPassword = Services.Get<IApplication>().DecryptString(pwdEncrypted);
					}
					else
					{
						secureRead = isMicrosoftCrmSecuredPwdFile;
					}
					if (!secureRead)
					{
						var dataSourceServer = string.Empty;
						var initCatalog = string.Empty;
						var attachedDbFilename = string.Empty;
						var uid = string.Empty;
						var intSecurity = string.Empty;

						try
						{
							var builder = new SqlConnectionStringBuilder();

							// In field mode, DATASOURCE, LOGINID and PASSWORD go straight into the
							// builder together with the pool settings.
							if (!isConnectionStringMode)
							{
								builder.DataSource = readDbSourceHostString;
								builder.Password = readPassword;
								builder.UserID = readUserName;
								ApplyConnectionPoolSettings(builder);
							}
							else
							{
								// In connection-string mode the CONNECTION value is parsed with a
								// generic builder, and only the keys looked up below are copied
								// into a fresh SqlConnectionStringBuilder.
								readConnectionString = ApplyConnectionPoolSettings(readConnectionString);
								var conBuilder = new DbConnectionStringBuilder { ConnectionString = readConnectionString };
								builder = new SqlConnectionStringBuilder();

								object srv;
								// Because of short-circuiting, Server wins over Data Source when
								// both are present; the same holds for Database over Initial
								// Catalog.
								if (conBuilder.TryGetValue("Server", out srv) || conBuilder.TryGetValue("Data Source", out srv))
								{
									dataSourceServer = (srv as string) ?? string.Empty;
									builder.DataSource = dataSourceServer;
								}

								object file;
								if (conBuilder.TryGetValue("AttachDbFileName", out file))
								{
									attachedDbFilename = (file as string) ?? string.Empty;
									if (!string.IsNullOrEmpty(attachedDbFilename))
									{
										builder.AttachDBFilename = attachedDbFilename;
									}
								}

								object crmDb;
								if (conBuilder.TryGetValue("Database", out crmDb) || conBuilder.TryGetValue("Initial Catalog", out crmDb))
								{
									initCatalog = (crmDb as string) ?? string.Empty;
									builder.InitialCatalog = initCatalog;
								}

								object intSecurityKeyValue;
								if (conBuilder.TryGetValue("Integrated Security", out intSecurityKeyValue))
								{
									intSecurity = (intSecurityKeyValue as string) ?? string.Empty;
									// Only "true", "sspi" or "yes", in any case, enable integrated
									// security; any other value, such as "false", disables it.
									builder.IntegratedSecurity = intSecurity.ToUpperInvariant() == "TRUE" || intSecurity.ToUpperInvariant() == "SSPI" || intSecurity.ToUpperInvariant() == "YES";
								}

								object uidValue = null;
								var uidValueWasFound = false;
								foreach (var uidKeyName in new[] { "UID", "User Id" })
								{
									if (conBuilder.TryGetValue(uidKeyName, out uidValue))
									{
										uidValueWasFound = true;
										break;
									}
								}

								// The decrypted password is set first. A PWD or Password key in
								// CONNECTION overrides it, but only when a UID or User Id key was
								// also found.
								if (!string.IsNullOrEmpty(pwdEncrypted))
								{
									builder.Password = readPassword;
								}

								if (uidValueWasFound)
								{
									uid = (uidValue as string) ?? string.Empty;
									builder.UserID = uid;

									foreach (var pwdKeyName in new[] { "PWD", "Password" })
									{
										object pwdValue;
										if (conBuilder.TryGetValue(pwdKeyName, out pwdValue))
										{
											readPassword = (pwdValue as string) ?? string.Empty;
											builder.Password = readPassword;

											break;
										}
									}
								}
							}

							// The candidate is rejected without a connection attempt when there is
							// no data source, or no user while integrated security is off. For
							// example, "Server=db1;Integrated Security=SSPI" passes, while
							// "Server=db1" alone returns null.
							if (string.IsNullOrEmpty(builder.DataSource) || (string.IsNullOrEmpty(builder.UserID) && !builder.IntegratedSecurity))
							{
								return null;
							}

							// The rebuilt string, not the raw ini value, is what gets tested and
							// returned.
							readConnectionString = builder.ConnectionString;

							using (var conn = new SqlConnection(readConnectionString))
							{
								conn.Open();
								conn.Close();
							}

							return new CrmApplicationConnectionContext
							{
								ConnectionString = readConnectionString,
								TablePrefix = tablePrefix,
								DatabaseType = "SqlServer"
							};
						}
						catch (Exception e)
						{
							Log.Current.Error(LogFacilities.Default, e.Message);
							return null;
						}
					}
					// Reached only in secure-read mode; it falls through to the final return null.
					break;
				case DatabaseType.Oracle:
					readUserName = iniReader.GetString("MM ORA", "ID");
					readPassword = iniReader.GetString("MM ORA", "PASSWORD");
					readDbSourceHostString = iniReader.GetString("MM ORA", "HOSTSTRING");
					microsoftCrmSecuredPwdFile = iniReader.GetString("MM ORA", "MM_PWD_FILE");
					readConnectionString = iniReader.GetString("MM ORA", "CONNECTION");
					tablePrefix = iniReader.GetString("MM ORA", "TABLE_PREFIX");
					isConnectionStringMode = !string.IsNullOrEmpty(readConnectionString);
					isMicrosoftCrmSecuredPwdFile = string.Compare(microsoftCrmSecuredPwdFile, "on", StringComparison.OrdinalIgnoreCase) == 0;
					pwdEncrypted = iniReader.GetString("MM ORA", "PWD_ENCRYPTED");
					if (!string.IsNullOrEmpty(pwdEncrypted))
					{
						readPassword = Services.Get<IApplication>().DecryptString(pwdEncrypted);
					}
					else
					{
						secureRead = isMicrosoftCrmSecuredPwdFile;
					}

					if (!secureRead)
					{
						// Check for empty values first
						try
						{
							// Without a CONNECTION value, both HOSTSTRING and ID are required.
							if (string.IsNullOrEmpty(readConnectionString))
							{
								if (string.IsNullOrEmpty(readDbSourceHostString) || string.IsNullOrEmpty(readUserName))
								{
									return null;
								}
							}

							// A CONNECTION value is used unchanged, so PASSWORD, PWD_ENCRYPTED and
							// the pool settings affect only the string built here, such as "Data
							// Source=h;User Id=u;Password=p;".
							if (!isConnectionStringMode)
							{
								readConnectionString = string.Format("Data Source={0};User Id={1};Password={2};", readDbSourceHostString, readUserName, readPassword);
								readConnectionString = ApplyConnectionPoolSettings(readConnectionString);
							}

							using (var connection = new OracleConnection(readConnectionString))
							{
								connection.Open();
								connection.Close();
							}

							return new CrmApplicationConnectionContext
							{
								ConnectionString = readConnectionString,
								TablePrefix = tablePrefix,
								DatabaseType = "Oracle"
							};
						}
						catch (Exception e)
						{
							Log.Current.Error(LogFacilities.Default, e.Message);
							return null;
						}
					}
					break;

				default:
					// Postgres returns earlier, so only other enum values reach this point.
					throw new NotSupportedException(string.Format("Unsupported database type '{0}'!", databaseType));
			}

			return null;
		}

		/// <summary>
		/// An element that is present but empty keeps the default. A non-integer value makes
		/// ValueAsInt throw, and the int it returns is widened to long.
		/// </summary>
		private void ReadNotificationEngineSessionPoolParams(out long maxPoolSize, out long sessionTimeout)
		{
			var defaultMaxPoolSize = 16L;
			var defaultSessionTimeout = 30000L;

			maxPoolSize = defaultMaxPoolSize;
			sessionTimeout = defaultSessionTimeout;

			var sessionPoolLimitNode = _settingsNavigator.SelectSingleNode("NHibernateSettings/SessionPoolLimit");
			if (sessionPoolLimitNode != null && !sessionPoolLimitNode.IsEmptyElement)
			{
				maxPoolSize = sessionPoolLimitNode.ValueAsInt;
			}

			var sessionTimeoutNode = _settingsNavigator.SelectSingleNode("NHibernateSettings/SessionTimeout");
			if (sessionTimeoutNode != null && !sessionTimeoutNode.IsEmptyElement)
			{
				sessionTimeout = sessionTimeoutNode.ValueAsInt;
			}
		}

		#endregion

		/// <summary>
		/// Carries the tested connection string, the table prefix (empty for Postgres) and one of
		/// the names "Postgres", "SqlServer" or "Oracle" into the engine's connection arguments.
		/// </summary>
		internal class CrmApplicationConnectionContext
		{
			public string ConnectionString { get; set; }
			public string TablePrefix { get; set; }
			public string DatabaseType { get; set; }
		}
	}
}
