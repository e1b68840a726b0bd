using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Entities;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Configuration.Services.Maintenance.CrmProcessUpdate;
using update.Lib;
using update.Lib.Logging;

namespace update.Configuration.Services.Maintenance {
	/// <summary>
	/// Looks at crm processes in the given configuration and updates table CM_DYN, so they appear correctly in the designer
	/// </summary>
	internal sealed class CrmProcessUpdater : MaintenanceBase {
		private readonly IConfigurationSession _session;
		private readonly Texts _texts;
		private ICrmProcessUpdateDao? _dao;
		private Dictionary<ProcessOrRoleKey, int>? _processIdsByKey;
		private int _nextIndex = 1;

		/// <summary>
		/// Determines if processes should be updated. Default is <c>true</c>.
		/// </summary>
		public bool UpdateProcesses { get; set; }

		/// <summary>
		/// Determines if roles should be updated. Default is <c>true</c>.
		/// </summary>
		public bool UpdateRoles { get; set; }

		public IEnumerable<ICrmRole> Roles { get; set; }

		public IEnumerable<ICrmProcess> Processes { get; set; }

		/// <summary>
		/// Determines if database tables should be upgraded. If this flag is <c>false</c>, only temporary
		/// tables will filled. Default is <c>true</c>.
		/// </summary>
		public bool UpgradeDatabase { get; set; }

		/// <summary>
		/// Creates new CrmProcessUpdater instance
		/// </summary>
		/// <param name="session">to work on</param>
		public CrmProcessUpdater(IConfigurationSession session)
			: base((update.Configuration.Configuration)session.Configuration) {
			_session = session;
			_texts = new Texts(session.Configuration);

			UpdateProcesses = true;
			UpdateRoles = true;
			UpgradeDatabase = true;
		}

		/// <summary>
		/// Creates new CrmProcessUpdater instance
		/// </summary>
		/// <param name="session">to work on</param>
		/// <param name="dao"><see cref="ICrmProcessUpdateDao"/> to be used.</param>
		public CrmProcessUpdater(IConfigurationSession session, ICrmProcessUpdateDao dao)
			: this(session) {
			_dao = dao;
		}

		/// <summary>
		/// Runs crm process information upgrade
		/// </summary>
		public void Execute() {
			IList<Process>? processes = null;
			IList<Role>? roles = null;
			if (UpdateRoles && Roles != null) {
				roles = BuildRoles(Roles).ToList();
			}
			if (UpdateProcesses && Processes != null) {
				processes = BuildProcesses(Processes);
			}

			// reset identifier generation
			_processIdsByKey = new Dictionary<ProcessOrRoleKey, int>(new ProcessOrRoleComparer());

			Log.Write(LogFacilities.Processes, LogLevel.Always, _texts.StartTransaction);
			if (_dao == null) {
				_dao = new CrmProcessUpdateDao();
			}
			try {
				Log.Write(LogFacilities.Processes, LogLevel.Always, _texts.DeleteTempTable);
				_dao.Initialize(_session.Configuration.Vertical);

				// all relevant processes and roles in this configuration have been collected
				// fill temp tables
				if (processes != null && processes.Any()) {
					Log.Write(LogFacilities.Processes, LogLevel.Always, _texts.FillProcesses);
					foreach (Process process in processes) {
						InsertProcess(process);
					}
				}

				if (roles != null && roles.Any()) {
					Log.Write(LogFacilities.Processes, LogLevel.Always, _texts.FillRoles);
					foreach (Role role in roles) {
						InsertProcess(role);
					}
				}

				// insert dependencies
				Log.Write(LogFacilities.Processes, LogLevel.Always, _texts.FillLinks);
				if (processes != null) {
					foreach (Process process in processes) {
						InsertProcessDependencies(process);
					}
				}

				if (roles != null) {
					foreach (Role role in roles) {
						InsertProcessDependencies(role);
					}
				}

				if (UpgradeDatabase) {
					Log.Write(LogFacilities.Processes, LogLevel.Always, _texts.UpgradeProcesses);
					_dao.UpgradeDatabase();
				}

				_dao.Commit();
				Log.Write(LogFacilities.Processes, LogLevel.Always, UpgradeDatabase ? _texts.SuccessfullyUpgraded : Texts.TempTablesFilled);
			}
			catch (Exception e) {
				_dao.Rollback();
				Log.Error(LogFacilities.Catalogs, string.Format(CultureInfo.CurrentCulture, _texts.Error, e.Message));
				Log.Error(LogFacilities.Catalogs, null, e);
			}
			finally {
				string userEntry = string.Format(CultureInfo.CurrentCulture, "User '{0}' initiated a crm process upload on '{1}'",
					(!string.IsNullOrEmpty(Environment.UserName)) ? Environment.UserName : "Unknown",
					(!string.IsNullOrEmpty(Environment.MachineName) ? Environment.MachineName : "Unknown"));
				_dao.LogUpgrade(userEntry);
				_dao.Cleanup();
			}
		}

		private void InsertProcess(ProcessOrRole process) {
			// Ids start at 1 and are shared by processes and roles, e.g. 3 processes get 1..3 and
			// the first role gets 4.
			int processId = _nextIndex++;
			int type = process.Type == ProcessOrRoleType.Process ? (int)CrmProcessType.Process : (int)CrmProcessType.Role;
			_dao!.InsertProcess(processId, process.Id!, type, process.Label, process.ExtraInfo, process.VerticalId);
			// remember id
			_processIdsByKey!.Add(process, processId);
		}

		private int ToProcessId(ProcessOrRoleKey process) {
			int id;
			// -1 marks an unknown key; the generated ids are always positive.
			return _processIdsByKey!.TryGetValue(process, out id) ? id : -1;
		}

		private void InsertProcessDependencies(ProcessOrRole process) {
			// insert children and dependencies into COMPLETE
			ProcessRoleChildrenList? children = process.Children;
			if (children == null) {
				return;
			}

			// resolve process id
			int processId = ToProcessId(process);
			if (processId < 0) {
				throw new NotSupportedException("Process has no id.");
			}

			// Dependency ids are numbered per parent, starting at 1, and only children that
			// resolve advance the counter.
			int depId = 0;
			foreach (ChildProcessOrRole item in children.Children) {
				// resolve process id
				int itemId = ToProcessId(item);
				// A child that was never inserted, e.g. a role child when UpdateRoles is false, is
				// logged as a warning and skipped instead of failing the run.
				if (itemId < 0) {
					string unknownItem = item.Type == ProcessOrRoleType.Process ? Texts.UnknownProcess : Texts.UnknownRole;
					Log.Write(LogFacilities.Processes, LogLevel.Warning, string.Format(CultureInfo.CurrentCulture, unknownItem, item.Id));
					continue;
				}

				// insert dependency
				_dao!.InsertProcessDependency(++depId, processId, itemId, item.Flags);
			}
		}

		private IList<Process> BuildProcesses(IEnumerable<ICrmProcess> crmProcessSource) {
			List<ICrmProcess> crmProcesses = crmProcessSource.ToList();
			List<Process> processes = new List<Process>();

			// NOTE: there may be a lot of .g. processes with the same virtual CRM id. We cannot insert the same item twice in CM_DYN so we check if a virtual id has already been added and rename following ids to '?' + original id.

			HashSet<string> processIds = new HashSet<string>(); // the generated ids
			// Maps each renamed id back to the shared ProcessId, so the renamed entry still
			// carries the original CRM id as its extra info.
			SortedList<string, string> modifiedProcessIds = new SortedList<string, string>(); // we need the original name later
			Dictionary<string, string> processNamesById = new Dictionary<string, string>(); // translation table, from Id to process.g.Id

			// generate ids for every process
			foreach (ICrmProcess process in crmProcesses) {
				// Processes without a ProcessId still get a "?"-prefixed name, so children can
				// reference them and they are still inserted.
				if (string.IsNullOrEmpty(process.ProcessId)) {
					// process does not have an id, because it is not used in any process chain, see ECRMREQ-26472
					processNamesById.Add(process.Id, "?" + process.Id); // we do not insert id since the label will not be shown
				}
				else {
					// Only the first process with a given ProcessId keeps it as its name; later
					// ones become "?" + Id, e.g. two processes A and B with ProcessId P become "P"
					// and "?B".
					if (processIds.Contains(process.ProcessId)) {
						// this is the copy of an already defined process
						string modifiedProcessName = "?" + process.Id;
						modifiedProcessIds.Add(modifiedProcessName, process.ProcessId);
						processNamesById.Add(process.Id, modifiedProcessName);
					}
					else {
						// new process
						processIds.Add(process.ProcessId);
						processNamesById.Add(process.Id, process.ProcessId);
					}
				}
			}

			// insert children
			foreach (ICrmProcess item in crmProcesses) {
				// Every item was registered by the loop above, so this lookup cannot miss unless
				// Id values repeat, which would already have thrown in that loop's Add.
				string processName = processNamesById[item.Id];

				// build a dependency list
				List<string>? dependencies = null;
				if (item.ChildIds != null) {
					// this process has dependencies, add them to element array
					dependencies = new List<string>();
					foreach (string childId in item.ChildIds) {
						string itemName;
						// Child ids that name no process in this list are dropped without a
						// warning.
						if (processNamesById.TryGetValue(childId, out itemName)) {
							// check for duplicates
							if (!dependencies.Contains(itemName)) {
								dependencies.Add(itemName);
							}
						}
					}
				}

				string? crmProcessName;
				// Only renamed duplicates have an entry here; for all other names crmProcessName
				// stays null.
				modifiedProcessIds.TryGetValue(processName, out crmProcessName); // may be null

				// NOTE: use label from the item table so changes from the CRM hold within the configuration
				processes.Add(new Process(processName, item.Label, dependencies, crmProcessName,
					item.IsBase ? 0 : _session.Configuration.Vertical));
			}
			return processes;
		}

		private static IEnumerable<Role> BuildRoles(IEnumerable<ICrmRole> crmRoles) {
			// Roles without a RoleId are skipped because they cannot be keyed or referenced.
			foreach (ICrmRole crmRole in crmRoles.Where(r => !string.IsNullOrEmpty(r.RoleId))) {
				yield return new Role(crmRole.RoleId, crmRole.Label);
			}
		}

		/// <summary>
		/// Contains texts used by NetDesignerUpgrader
		/// </summary>
		private class Texts {
			public static string UnknownProcess {
				get { return "Process {0} was referenced but is unknown"; }
			}

			public static string UnknownRole {
				get { return "Role {0} was referenced but is unknown"; }
			}

			public static string TempTablesFilled {
				get { return "TMP tables successfully filled, database transaction committed"; }
			}

			private readonly Contracts.TextGroup _texts;

			public Texts(IConfiguration config) {
				// Each text below is taken from this group by index, and the literal is used as a
				// fallback.
				_texts = TextTools.GetTextGroup(config, "net_designer_upgrade_texts");
			}

			public string StartTransaction {
				get { return _texts.GetText(0, "Starting database transaction"); }
			}

			public string DeleteTempTable {
				get { return _texts.GetText(1, "Deleting all temporary tables"); }
			}

			public string FillProcesses {
				get { return _texts.GetText(7, "Inserting processes to table TMP_PORTAL_PROCESS"); }
			}

			public string FillRoles {
				get { return _texts.GetText(8, "Inserting roles to table TMP_PORTAL_PROCESS"); }
			}

			public string FillLinks {
				get { return _texts.GetText(9, "Inserting dependencies to table TMP_PORTAL_PROCESS_DEP"); }
			}

			public string UpgradeProcesses {
				get { return _texts.GetText(10, "Upgrading Role and Process information"); }
			}

			public string SuccessfullyUpgraded {
				get { return _texts.GetText(11, "Roles and Processes successfully updated, database transaction committed"); }
			}

			public string Error {
				get { return _texts.GetText(6, "Error: {0}; Transaction rolled back"); }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ProcessOr", Justification = "It is not processor-role but process-or-role!")]
		private enum ProcessOrRoleType {
			Process,
			Role
		}

		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ProcessOr", Justification = "It is not processor-role but process-or-role!")]
		private class ProcessOrRoleComparer : IEqualityComparer<ProcessOrRoleKey> {
			public bool Equals(ProcessOrRoleKey x, ProcessOrRoleKey y) {
				return x.Type == y.Type && x.Id == y.Id;
			}

			public int GetHashCode(ProcessOrRoleKey obj) {
				// Adding the hash codes means the same id gives matching hashes for a process and
				// a role; Equals still tells them apart by Type.
				return obj.Type.GetHashCode() + obj.Id!.GetHashCode();
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ProcessOr", Justification = "It is not processor-role but process-or-role!")]
		private class ProcessOrRoleKey {
			private readonly string? _id;
			private readonly ProcessOrRoleType _type;

			internal ProcessOrRoleKey(string? id, ProcessOrRoleType type) {
				_id = id;
				_type = type;
			}

			public string? Id {
				get { return _id; }
			}

			public ProcessOrRoleType Type {
				get { return _type; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ProcessOr", Justification = "It is not processor-role but process-or-role!")]
		private class ChildProcessOrRole : ProcessOrRoleKey {
			private readonly int _flags;

			internal ChildProcessOrRole(string? id, ProcessOrRoleType type, bool readOnly)
				: base(id, type) {
				_flags = readOnly ? (int)CrmProcessDependencyFlags.ReadOnly : (int)CrmProcessDependencyFlags.None;
			}

			public int Flags {
				get { return _flags; }
			}
		}

		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "ProcessOr", Justification = "It is not processor-role but process-or-role!")]
		private class ProcessOrRole : ProcessOrRoleKey {
			private readonly string? _extraInfo;
			private readonly string _label;
			private readonly int _verticalId;

			internal ProcessOrRole(string? id, ProcessOrRoleType type, string label, string? extraInfo, int verticalId)
				: base(id, type) {
				_label = label;
				_extraInfo = extraInfo;
				_verticalId = verticalId;
			}

			public string Label {
				get { return _label; }
			}

			public string? ExtraInfo {
				get { return _extraInfo; }
			}

			public int VerticalId {
				get { return _verticalId; }
			}

			public ProcessRoleChildrenList? Children { get; private set; }

			protected void AddChildProcess(string? id, bool readOnly) {
				if (Children == null) {
					Children = new ProcessRoleChildrenList();
				}

				Children.Add(id, ProcessOrRoleType.Process, readOnly);
			}
		}

		private class Process : ProcessOrRole {
			public Process(string? id, string label, IEnumerable<string>? childIds, string? extraInfo, int verticalId)
				: base(id, ProcessOrRoleType.Process, label, extraInfo, verticalId) {
				if (childIds == null) {
					return;
				}
				foreach (string item in childIds) {
					AddChildProcess(item, false);
				}
			}
		}

		private class Role : ProcessOrRole {
			public Role(string? id, string label)
				: base(id, ProcessOrRoleType.Role, label, null, 0) {
			}
		}

		private class ProcessRoleChildrenList {
			private readonly List<ChildProcessOrRole> _children = new List<ChildProcessOrRole>();

			public IEnumerable<ChildProcessOrRole> Children {
				get {
					// This is a lazy iterator, so changes made to the list during enumeration are
					// seen by the caller.
					if (_children.Count > 0) {
						foreach (ChildProcessOrRole item in _children) {
							yield return item;
						}
					}
				}
			}

			public void Add(string? id, ProcessOrRoleType type, bool readOnly) {
				_children.Add(new ChildProcessOrRole(id, type, readOnly));
			}
		}
	}
}
