/*
 * Builds and owns the application's database schema and keeps it in step with loaded assemblies.
 * Init reads the CrmBase "DataBase" settings section and opens a special user session. It then
 * builds the virtual schema, followed by the static schema from those settings and from files in
 * the settings path. Loaded assemblies whose field-id attributes match the schema's vertical get
 * schema attributes applied and triggers registered, both at init and later through the
 * AssemblyLoad handler. Each dynamic schema returned by CreateDatabaseSchema filters its added
 * fields through the hide and lock attribute sets read at init.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Xml;

using update.Configuration.Contracts;

using update.Crm.Base.Extensions;

using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;

using update.Crm.Core.Contracts;

using update.Crm.Extensions;

using update.Crm.Schema;
using update.Crm.Schema.Dynamic;
using update.Crm.Schema.Static;
using update.Crm.Schema.Virtual;

using update.Crm.Data.Triggers;

using ExportAttribute = update.Lib.Contracts.ExportAttribute;
using FieldAttributes = update.Crm.Contracts.Schema.FieldAttributes;

namespace update.Crm.Services
{
	/// <summary>
	/// Registered as IDatabaseService in the CrmBase application scope; Current caches one resolved
	/// instance, and Dispose clears that cache when it holds this instance.
	/// </summary>
	[Export(typeof(IDatabaseService), Scope = "update/Application/CrmBase")]
	internal sealed class DatabaseService : IDatabaseService, IInitAndDisposableService
	{
		/// <summary>
		/// Fields whose attributes share any flag with this set are cancelled when added to a
		/// dynamic schema; parsed from the HideFieldAttributes setting, default None.
		/// </summary>
		private FieldAttributes _hideFieldAttributes;
		/// <summary>
		/// Fields sharing a flag with this set stay in dynamic schemas but lose the Change right;
		/// it has no effect on fields already hidden.
		/// </summary>
		private FieldAttributes _lockFieldAttributes;
		/// <summary>
		/// When true, name mismatches found while applying the schema to an assembly are logged as
		/// a warning instead of thrown as a SchemaException.
		/// </summary>
		private bool _ignoreSchemaConsistencyErrors;
		private bool _isDisposed;
		private ICrmBaseSession _session;

		private ICrmBaseSession Session
		{
			get { return _session; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				// The session can only be set while no schema exists, so Init must assign it
				// before building the static schema.
				if (Schema != null)
					throw new InvalidOperationException("Once the database schema is set, it is not allowed to set the session on the database service.");
				_session = value;
			}
		}

		private StaticDatabaseSchema _schema;
		public IDatabaseSchema Schema { get { return _schema; } }

		private static IDatabaseService _current;
		public static IDatabaseService Current
		{
			get
			{
				// Double-checked lookup: the unlocked read serves the common case, and the second
				// read inside the lock keeps two threads from both resolving the service.
				IDatabaseService current = _current;
				if (current != null)
					return current;
				lock (typeof (DatabaseService))
				{
					current = _current;
					if (current == null)
						current = _current = ApplicationBase<ICrmBaseApplication>.Current.Services.Get<IDatabaseService>();
				}
				return current;
			}
		}

		public static VirtualDatabaseSchema CurrentVirtualDatabaseSchema
		{
			get
			{
				// Null when the current service is another IDatabaseService implementation.
				DatabaseService current = Current as DatabaseService;
				return current == null ? null : current.VirtualSchema;
			}
		}

		public VirtualDatabaseSchema VirtualSchema { get; private set; }

		public IDatabaseSchema CreateDatabaseSchema(IServiceLocator services)
		{
			if (services == null)
				throw new ArgumentNullException("services");
			// Each call gets a fresh dynamic copy over the static schema; subscribing before
			// returning makes every field it adds pass the hide and lock filter.
			DynamicDatabaseSchema copy = new DynamicDatabaseSchema(services, _schema);
			copy.PreAddField += OnSchemaPreAddField;
			return copy;
		}

		public void AssertSchemaIsAvailable()
		{
		}

		public void Init(IServiceLocator services)
		{
			if (services == null)
				throw new ArgumentNullException("services");
			XmlNode nodeSettings = services.Get<IXmlSettingsProvider>().GetCrmBaseSection("DataBase");
			// Both attribute settings are parsed by enum name, so a flags list such as "A, B" is
			// accepted; an unknown name makes Enum.Parse throw and Init fails.
			_hideFieldAttributes = (FieldAttributes)Enum.Parse(typeof(FieldAttributes), nodeSettings.GetElementText("HideFieldAttributes", FieldAttributes.None.ToString()));
			_lockFieldAttributes = (FieldAttributes)Enum.Parse(typeof(FieldAttributes), nodeSettings.GetElementText("LockFieldAttributes", FieldAttributes.None.ToString()));
			// A missing section yields false; otherwise the element text must be a valid XML
			// boolean or XmlConvert throws.
			_ignoreSchemaConsistencyErrors = nodeSettings != null && XmlConvert.ToBoolean(nodeSettings.GetElementText("IgnoreDataModelConsistencyErrors", "false"));
			ICrmBaseApplication application = services.Get<ICrmBaseApplication>();
			// The special user session needs a loaded application, so creating the service earlier
			// is rejected.
			if (!application.IsLoaded)
				throw new InvalidOperationException("The database service must not be created before the application has reached state 'Loaded'.");
			Session = application.CreateSpecialUserSession("Special");
			// The virtual schema is built first because the static schema builder is handed it.
			VirtualSchema = CreateVirtualDatabaseSchema(nodeSettings);
			_schema = CreateStaticDatabaseSchema(Session.Services, nodeSettings);
			// Only assemblies carrying at least one FieldIdsAttribute, all matching the schema's
			// vertical, get schema attributes and triggers; the AssemblyLoad subscription below
			// covers assemblies loaded later.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				FieldIdsAttribute[] infoAreaIdsAttribute = (FieldIdsAttribute[])assembly.GetCustomAttributes(typeof(FieldIdsAttribute), false);
				if (infoAreaIdsAttribute.Length == 0 || !MatchVertical(infoAreaIdsAttribute, Schema.Vertical))
					continue;
				ApplySchema(assembly);
				RegisterTriggers(Session.Services, assembly);
			}
			AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;
			// The virtual schema is initialised only after all currently loaded assemblies have
			// been processed.
			if (VirtualSchema != null)
				VirtualSchema.Init(Session.Services);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool isDisposing)
		{
			// Cleanup runs once and only on the explicit Dispose path.
			if (_isDisposed || !isDisposing)
				return;
			// Clearing the cached instance lets Current resolve a new service instead of handing
			// out this disposed one.
			if (ReferenceEquals(_current, this)) _current = null;
			AppDomain.CurrentDomain.AssemblyLoad -= OnAssemblyLoad;
			if (_schema != null)
			{
				_schema.Dispose();
				_schema = null;
			}
			if (_session != null)
			{
				_session.Dispose();
				_session = null;
			}
			_isDisposed = true;
		}

		private void RegisterTriggers(Assembly assembly)
		{
			RegisterTriggers(Session.Services, assembly);
		}

		private void ApplySchema(Assembly assembly)
		{
			if (Schema != null)
				ApplySchema(Schema, assembly, _ignoreSchemaConsistencyErrors);
		}

		private void OnAssemblyLoad(object sender, AssemblyLoadEventArgs args)
		{
			Assembly assembly = args.LoadedAssembly;
			string name = assembly.FullName;
			// Framework assemblies are skipped by name before their custom attributes are read.
			if (name.StartsWith("System.", StringComparison.Ordinal) ||
					name.StartsWith("Microsoft.", StringComparison.Ordinal))
				return;
			FieldIdsAttribute[] infoAreaIdsAttribute = (FieldIdsAttribute[]) assembly.GetCustomAttributes(typeof(FieldIdsAttribute), false);
			if (infoAreaIdsAttribute.Length == 0 || !MatchVertical(infoAreaIdsAttribute, Schema.Vertical))
				return;
			ApplySchema(assembly);
			RegisterTriggers(assembly);
		}

		private void OnSchemaPreAddField(object sender, FieldAddingEventArgs args)
		{
			IFieldSchema data = args.Field;
			// Hiding wins over locking: a field whose attributes hit both sets is cancelled, and
			// only a field matching the lock set alone has Change cleared from its rights.
			if ((data.Attributes & _hideFieldAttributes) != FieldAttributes.None)
			{
				args.Cancel = true;
			}
			else if ((data.Attributes & _lockFieldAttributes) != FieldAttributes.None)
			{
				data.Rights &= ~RightsFlags.Change;
			}
		}

		private static VirtualDatabaseSchema CreateVirtualDatabaseSchema(XmlNode nodeSettings)
		{
			// An existing process-wide virtual schema is reused; otherwise one is built only when
			// the settings contain a VirtualSchema element.
			VirtualDatabaseSchema schema = VirtualDatabaseSchema.Current;
			if (schema != null)
				return schema;
			if (nodeSettings == null)
				return null;
			XmlElement node = nodeSettings.SelectSingleNode("VirtualSchema") as XmlElement;
			if (node == null)
				return null;
			schema = new VirtualDatabaseSchema();
			schema.Add(node);
			return schema;
		}

		private StaticDatabaseSchema CreateStaticDatabaseSchema(IServiceLocator services, XmlNode nodeSettings)
		{
			XmlElement nodeSchema = nodeSettings == null ? null : nodeSettings.SelectSingleNode("Schema") as XmlElement;
			// The base schema comes from the Schema element; optional custom fields, custom links,
			// triggers and object templates are then layered on it in that order.
			StaticDatabaseSchemaBuilder builder = new StaticDatabaseSchemaBuilder(nodeSchema) {VirtualSchema = VirtualSchema};

			StaticDatabaseSchema schema = builder.Build(services);
			string path = services.Get<ICrmBaseApplication>().SettingsPath;

			// The custom fields file name comes from the CustomFields element, default
			// CustomFields.xml; the link and template file names are fixed.
			string customFieldsFile = MakePath(path, nodeSchema.GetElementText("CustomFields", "CustomFields.xml"));
			if (File.Exists(customFieldsFile))
			{
				XmlDocument docCustomFields = new XmlDocument();
				// With no resolver set, external entities and DTDs referenced in these files are
				// not fetched.
				docCustomFields.XmlResolver = null;
				docCustomFields.Load(customFieldsFile);
				builder.BuildCustomFields(schema, docCustomFields.DocumentElement);
			}
			string customLinksFile1 = MakePath(path, "CustomLinks.xml");
			if (File.Exists(customLinksFile1))
			{
				XmlDocument docCustomLinks1 = new XmlDocument();
				docCustomLinks1.XmlResolver = null;
				docCustomLinks1.Load(customLinksFile1);
				builder.BuildCustomLinks(schema, docCustomLinks1.DocumentElement);
			}
			XmlNode nodeTriggers = nodeSettings == null ? null : nodeSettings.SelectSingleNode("Triggers");
			if (nodeTriggers != null)
				builder.BuildTriggers(schema, nodeTriggers);

			string templatesFile = MakePath(path, "ObjectTemplates.xml");
			if (File.Exists(templatesFile))
			{
				XmlDocument docTemplates = new XmlDocument();
				docTemplates.XmlResolver = null;
				docTemplates.Load(templatesFile);
				// Each info area that can supply templates gets the class node matching its name;
				// when none matches, SelectSingleNode yields null and that null is passed on.
				foreach (string infoAreaId in schema.InfoAreaIds)
				{
					IInfoAreaSchema infoAreaData = schema[infoAreaId];
					IBusinessObjectTemplateProvider provider = infoAreaData as IBusinessObjectTemplateProvider;
					if (provider != null)
					{
						XmlNode nodeClass = docTemplates.SelectSingleNode("update.net/class[@name='" + infoAreaData.InfoAreaName + "']");
						provider.InitTemplates(nodeClass);
					}
				}
			}
			return schema;
		}

		private static void ApplySchema(IDatabaseSchema schema, Assembly assembly, bool lenient)
		{
			// Unknown field and info area names found while applying the schema are gathered into
			// one text; an empty report returns quietly, otherwise lenient decides between a
			// warning and a SchemaException.
			Log.Current.Info(LogFacilities.Database, string.Format(CultureInfo.InvariantCulture, "Applying the database schema to assembly '{0}'.", assembly.CodeBase));
			SchemaAttributesErrorReport log = new SchemaAttributesErrorReport();
			SchemaAttributesTools.ApplySchema(assembly, schema, log);
			string s;
			using (StringWriter mem = new StringWriter(CultureInfo.CurrentCulture))
			{
				if (log.UnknownFields.Count > 0)
				{
					mem.Write("The names of the following fields used in assembly '{0}' did not match the database schema:\r\n", assembly.CodeBase);
					foreach (KeyValuePair<string, UnknownFieldReference> kvp in log.UnknownFields)
					{
						// Each entry lists its key, its comma-joined field names, then one
						// indented line per type that used them.
						mem.Write("{0}: {1}\r\n{2}\r\n",
							kvp.Key, 
							kvp.Value.FieldNames.Join(","),							
							kvp.Value.Types.Select(t => string.Format(CultureInfo.InvariantCulture, "    ...in {0}", t.FullName)).Join("\r\n")
						);
					}
				}
				if (log.UnknownInfoAreas.Count > 0)
				{
					mem.Write("The names of the following infoareas used in assembly '{0}' did not match the database schema:\r\n", assembly.CodeBase);
					foreach (UnknownInfoAreaReference kvp in log.UnknownInfoAreas.Values)
					{
						mem.Write("{0}: {1}\r\n", kvp.InfoAreaName,
							kvp.Types.Select(t => string.Format(CultureInfo.InvariantCulture, "    ...in {0}", t.FullName)).Join("\r\n")
						);
					}
				}
				s = mem.ToString();
			}
			if (string.IsNullOrEmpty(s))
				return;
			if (lenient)
				Log.Current.Warning(LogFacilities.Database, s);
			else
				throw new SchemaException(s);
		}

		private void RegisterTriggers(IServiceLocator services, Assembly assembly)
		{
			// Only schemas that also act as trigger managers accept triggers; for others
			// registration is skipped.
			ITriggerManager manager = Schema as ITriggerManager;
			if (manager == null)
				return;

			Log.Current.Info(LogFacilities.Database, string.Format(CultureInfo.InvariantCulture, "Registering triggers from assembly '{0}'.", assembly.CodeBase));
			IServiceFactory services2 = services.Get<IServiceFactory>();
			// The assembly appears only in the log line; the triggers come from every factory
			// registration whose id starts with "Trigger/", each instantiated and registered.
			foreach (var triggerReg in services2.Registrations.Where(r => r.Id.ToString().StartsWith("Trigger/", StringComparison.CurrentCulture)))
			{
				ITrigger trigger = (ITrigger)services2.CreateInstance(triggerReg.Id);
				manager.Register(trigger);
			}
		}

		private static string MakePath(string baseDirectory, string fileName)
		{
			// Environment variables are expanded first; a rooted result is kept, while a relative
			// one such as "CustomFields.xml" is combined with the settings path.
			fileName = Environment.ExpandEnvironmentVariables(fileName);
			return Path.IsPathRooted(fileName) ? fileName : Path.Combine(baseDirectory, fileName);
		}

		private static bool MatchVertical(IEnumerable<FieldIdsAttribute> attributes, VerticalType vertical)
		{
			// Every attribute must be vertical-neutral or match; an assembly with one None
			// attribute and one attribute for another vertical is rejected.
			return attributes.All(attribute => attribute.Vertical == VerticalType.None || attribute.Vertical == vertical);
		}
	}
}
