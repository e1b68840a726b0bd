/*
 * Resolves field names, numeric IDs and $-aliases of one info area into field IDs, and builds
 * commands bound to that info area. CreateCommand obtains a command from the service factory,
 * composes it and initializes it with this service, then passes it through OnCommandCreated.
 * There, local CommandCreated handlers may replace the command before a hub event named after the
 * info area is raised. The locator and session are fetched once in the constructor, while the
 * schema is loaded lazily from the session and cached for later calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.InfoAreaServices
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class InfoAreaServiceBase : IInfoAreaService
    {
        /// <summary>
        /// Captures the digits inside the square brackets, so "$Key[2]" yields the group "2".
        /// </summary>
        private static readonly Regex _rexKeyNumber = new Regex(@"\$Key\[([0-9]+)\]", RegexOptions.Singleline);

        private static readonly ServiceScope _scope = "update/Session/CrmBase/Logout";

        private readonly String _infoAreaId;
        private readonly IServiceLocator _services;
        private readonly ICrmBaseSession _session;
        private IInfoAreaSchema _schema;

        /// <summary>
        /// Both arguments are required, and the session is looked up here once, so the locator must
        /// already provide ICrmBaseSession when the service is built.
        /// </summary>
        public InfoAreaServiceBase(IServiceLocator services, String infoAreaId)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            if (infoAreaId == null)
            {
                throw new ArgumentNullException("infoAreaId");
            }

            _services = services;
            _infoAreaId = infoAreaId;
            _session = _services.Get<ICrmBaseSession>();

        }

        internal static ServiceScope Scope
        {
            get { return _scope; }
        }

        #region IInfoAreaService Members

        public IServiceLocator Services
        {
            get { return _services; }
        }

        public ICrmBaseSession Session
        {
            get { return _session; }
        }

        /// <summary>
        /// Unlike Schema, this reads the database service schema on every access and is never
        /// cached.
        /// </summary>
        protected IInfoAreaSchema StaticSchema
        {
            [DebuggerStepThrough]
            get
            {
                return _services.Get<IDatabaseService>().Schema[InfoAreaId];
            }
        }

        public String InfoAreaId
        {
            [DebuggerStepThrough]
            get { return _infoAreaId; }
        }

        /// <summary>
        /// Loaded from the session's database schema on first access and reused after that;
        /// subclasses may override it to supply another schema.
        /// </summary>
        public virtual IInfoAreaSchema Schema
        {
            get { return _schema ?? (_schema = _session.DatabaseSchema[InfoAreaId]); }
        }

        public event EventHandler<InfoAreaCommandCreatedEventArgs> CommandCreated;

        #endregion

        #region IInfoAreaService Members

        /// <summary>
        /// The cast throws InvalidCastException if the factory returns an object that is not a T.
        /// </summary>
        public T CreateCommand<T>() where T : IInfoAreaCommand
        {
            return (T)CreateCommand(typeof(T));
        }

        /// <summary>
        /// Lazy iterator: a null sequence yields nothing, and null or empty entries are skipped.
        /// Entries starting with '$' expand to zero or more IDs through ResolveFieldIds, and all
        /// others give exactly one ID. For example, "$PrimaryKey", "7", "Name" yields the primary
        /// key fields, then 7, then the schema ID of Name.
        /// </summary>
        public virtual IEnumerable<int> ToFieldIds(IEnumerable<String> fieldNamesOrIds)
        {
            if (fieldNamesOrIds == null) yield break;

            foreach (var fieldNameOrId in fieldNamesOrIds)
            {
                if (String.IsNullOrEmpty(fieldNameOrId)) continue;

                if (fieldNameOrId[0] == '$')
                {
                    foreach (var fieldId in ResolveFieldIds(fieldNameOrId))
                    {
                        yield return fieldId;
                    }
                }
                else
                {
                    yield return ResolveFieldId(fieldNameOrId);
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public virtual int ToFieldId(string fieldNameOrId)
        {
            return ResolveFieldId(fieldNameOrId);
        }

        #endregion

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public virtual IInfoAreaCommand CreateCommand(Type commandType)
        {
            if (commandType == null)
            {
                throw new ArgumentNullException("commandType");
            }

            // The command type is converted to a ServiceId, so the factory decides which
            // implementation is built; a null result is reported as unsupported.
            var command = _services.Get<IServiceFactory>().CreateInstance((ServiceId)commandType);

            if (command == null)
            {
                throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "Commands of type '{0}' are not supported by info area service '{1}'.", commandType.FullName, this));
            }

            // Composition runs before the interface check and before Init, so whatever Compose
            // supplies is already in place when Init runs.
            _services.Compose(command);

            var infoAreaCommand = command as IInfoAreaCommand;

            if (infoAreaCommand == null)
            {
                throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "Type '{0}' does not implement interface {1} for info area '{2}'.", commandType.FullName, typeof(IInfoAreaCommand).Name, this));
            }

            // Init binds the command to this info area before any creation listener sees it;
            // NewCommand.Init, for one, throws when called a second time.
            infoAreaCommand.Init(this);

            // The caller receives whatever OnCommandCreated returns, which can be a replacement
            // set by a CommandCreated handler.
            return OnCommandCreated(infoAreaCommand);
        }

        /// <summary>
        /// Returns the info area ID, which the exception messages in CreateCommand embed.
        /// </summary>
        public override string ToString()
        {
            return _infoAreaId;
        }

        /// <summary>
        /// Local subscribers run first and may swap the command through eventArgs.Command. Then the
        /// hub event "/InfoAreas/{id}/PostCreateCommand" is raised, if it is registered, with fresh
        /// args holding that command.
        /// </summary>
        protected virtual IInfoAreaCommand OnCommandCreated(IInfoAreaCommand command)
        {
            if (CommandCreated != null)
            {
                var eventArgs = new InfoAreaCommandCreatedEventArgs { Command = command };
                CommandCreated(this, eventArgs);
                command = eventArgs.Command;
            }

            var eventHub = _services.Get<IEventHub>();
            String eventName = String.Format(CultureInfo.InvariantCulture, "/InfoAreas/{0}/PostCreateCommand", InfoAreaId);

            var eventHandler = eventHub.TryGetEvent<InfoAreaCommandCreatedEventArgs>(eventName);

            if (eventHandler != null)
            {
                var eventArgs = new InfoAreaCommandCreatedEventArgs { Command = command };
                eventHandler.Raise(this, eventArgs);
            }

            return command;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        protected virtual RecordUid OnGetLinkRecord(RecordId recordId, String linkName)
        {
            var linkService = _services.Get<ILinkBuildersService>();
            // The link is built from this info area, the record ID and the link name. When no read
            // builder is registered for it, the result is RecordUid.Invalid rather than an
            // exception.
            var link = RecordUid.From(InfoAreaId, recordId).AsLink(linkName);
            var builder = linkService.TryGet<IReadLinkBuilder>(link);

            if (builder == null)
            {
                return RecordUid.Invalid;
            }

            return builder.ReadLink(this, link);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods"), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected virtual IEnumerable<int> ResolveFieldIds(String fieldAlias)
        {
            if (String.IsNullOrEmpty(fieldAlias)) yield break;

            if ("$PrimaryKey" == fieldAlias)
            {
                IKeySchema schema = Schema.GetPrimaryKey();
                foreach (var currentField in schema.Fields)
                {
                    yield return currentField.FieldId;
                }
            }
            else if (fieldAlias.StartsWith("$Key"))
            {
                Match m = _rexKeyNumber.Match(fieldAlias);
                // Without a bracketed number, as in plain "$Key", key 0 is used; "$Key[3]" selects
                // Schema.Keys[3].
                int keyNumber = 0;

                if (m.Success)
                {
                    keyNumber = m.Groups[1].Value.TryParseInt32();
                }

                IKeySchema schema = Schema.Keys[keyNumber];
                foreach (var currentField in schema.Fields)
                {
                    yield return currentField.FieldId;
                }
            }
            else if ("$All" == fieldAlias)
            {
                foreach (var fieldId in Schema.FieldIds)
                {
                    yield return fieldId;
                }
            }
        }

        /// <summary>
        /// If StringExtensions.IsDigit accepts the text, it is parsed as the ID itself, so "12"
        /// gives 12 without consulting the schema; otherwise the schema maps the name.
        /// </summary>
        protected virtual int ResolveFieldId(String fieldNameOrId)
        {
            if (StringExtensions.IsDigit(fieldNameOrId))
            {
                return Int32.Parse(fieldNameOrId, System.Globalization.CultureInfo.CurrentCulture);
            }

            return Schema.ToFieldId(fieldNameOrId);
        }
    }
}
