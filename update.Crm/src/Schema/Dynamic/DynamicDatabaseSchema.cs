/*
 * Provides info area schemas that depend on the current session, layered over a static parent
 * schema. Info area id lookups, trigger lookups and trigger registrations all go to that parent.
 * The class raises a cancellable event before each field is added to an info area schema.
 * CreateInfoAreaSchema first checks the virtual schema of the current DatabaseService; a virtual
 * info area is built over its base info area's data model. Any other id is resolved against the
 * real schema and combined with the data model of the authenticated session, so it needs a session
 * in the service locator.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Xml.Schema;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data.Triggers;
using update.Crm.Schema.Static;
using update.Crm.Schema.Virtual;
using update.Crm.Services;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Schema.Dynamic
{
    /// <summary>
    /// Acts as schema callback handler, trigger manager and trigger source; only the callback
    /// handling is done here, the trigger members delegate to Parent.
    /// </summary>
    internal sealed class DynamicDatabaseSchema : DatabaseSchemaBase, ISchemaCallbackHandler, ITriggerManager, ITriggerSource
    {
        public DynamicDatabaseSchema(IServiceLocator services, StaticDatabaseSchema parent)
            : base(services, parent)
        {
        }

        /// <summary>
        /// Info area ids are not session-specific and come straight from the static parent.
        /// </summary>
        public override IEnumerable<string> InfoAreaIds
        {
            get { return Parent.InfoAreaIds; }
        }

        public override bool TryGetInfoAreaId(int infoAreaIndex, out string infoAreaId)
        {
            return Parent.TryGetInfoAreaId(infoAreaIndex, out infoAreaId);
        }

        public event EventHandler<FieldAddingEventArgs> PreAddField;

        /// <summary>
        /// Returns true when nothing subscribes to PreAddField. Otherwise every handler runs on the
        /// same args, and any one of them setting Cancel makes the result false.
        /// </summary>
        public bool OnPreAddFieldSchema(IInfoAreaSchema infoAreaSchema, IFieldSchema fieldSchema)
        {
            var handler = PreAddField;
            if (handler == null)
            {
                return true;
            }
            var args = new FieldAddingEventArgs
            {
                Field = fieldSchema
            };

            handler(this, args);
            if (args.Cancel)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Intentionally empty hook; nothing is done after a field has been added.
        /// </summary>
        public void OnPostAddFieldSchema(IInfoAreaSchema infoAreaSchema, IFieldSchema fieldSchema)
        {
        }

        /// <summary>
        /// Field schema creation is never vetoed here.
        /// </summary>
        public bool OnPreCreateFieldSchemata(IInfoAreaSchema infoAreaSchema)
        {
            return true;
        }

        public void OnPostCreateFieldSchemata(IInfoAreaSchema infoAreaSchema)
        {
        }

        /// <summary>
        /// The explicit casts require Parent to implement ITriggerSource and ITriggerManager;
        /// otherwise these calls throw InvalidCastException.
        /// </summary>
        IEnumerable<TriggerScope> ITriggerSource.Find(TriggerScope match)
        {
            return ((ITriggerSource)Parent).Find(match);
        }

        bool ITriggerSource.TryGet(string triggerName, out ITrigger trigger)
        {
            return ((ITriggerSource)Parent).TryGet(triggerName, out trigger);
        }

        void ITriggerManager.Register(ITrigger trigger)
        {
            ((ITriggerManager) Parent).Register(trigger);
        }

        void ITriggerManager.Register(TriggerScope triggerScope)
        {
            ((ITriggerManager)Parent).Register(triggerScope);
        }

        /// <summary>
        /// A virtual info area wins over a real one with the same id, because the virtual schema is
        /// checked before db.Schema.
        /// </summary>
        protected override IInfoAreaSchema CreateInfoAreaSchema(string infoAreaId)
        {
            var db = DatabaseService.Current;

            // Only the concrete DatabaseService can supply a virtual schema; any other
            // implementation goes straight to the real schema lookup.
            var virtualDatabaseService = db as DatabaseService;
            var virtualDatabaseSchema = virtualDatabaseService != null ? virtualDatabaseService.VirtualSchema : null;
            if (virtualDatabaseSchema != null)
            {
                // A null result means the id is not virtual, and the real schema path is taken.
                var virtualInfoArea = virtualDatabaseSchema.TryGetInfoArea(infoAreaId);
                if (virtualInfoArea != null)
                {
                    return CreateVirtualInfoAreaSchema(virtualInfoArea);
                }
            }

            var infoAreaSchema = db.Schema[infoAreaId];

            // Unknown ids are reported as ArgumentException rather than returning null.
            if (infoAreaSchema == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                                                          "Failed to retrieve schema for invalid/unknown info area id '{0}'.",
                                                          infoAreaId));
            }

            // TryGet is used so that a missing session can be turned into a clear
            // InvalidOperationException.
            var session = this.Services.TryGet<ISession>();
            if (session == null)
            {
                throw new InvalidOperationException(
                    "Failed to access the database schema! No user is authenticated with the current session.");
            }
            // The session's data model is matched to the schema by info area index, not by id.
            var dataModelInfoArea = session.DataModel.GetInfoArea(infoAreaSchema.InfoAreaIndex);
            var schema = new DynamicInfoAreaSchema(this.Services, this);
            // Create must run before the schema is returned; it fills the schema from the data
            // model and the real schema.
            schema.Create(dataModelInfoArea, infoAreaSchema);
            return schema;
        
        }

        /// <summary>
        /// Both the virtual id and its base id are resolved through Parent, the static schema. The
        /// data model, however, is taken from the base info area and wrapped so that it carries the
        /// virtual area's own index.
        /// </summary>
        private IInfoAreaSchema CreateVirtualInfoAreaSchema(VirtualInfoArea virtualInfoArea)
        {
            var collection = this.Parent;
            var infoAreaSchema = collection[virtualInfoArea.InfoAreaId];
            var baseInfoAreaSchema = collection[virtualInfoArea.BaseInfoAreaId];
            // Unlike CreateInfoAreaSchema, this uses Get and has no explicit check for a missing
            // session.
            var dataModelInfoArea = this.Services.Get<ISession>()
                                        .DataModel.GetInfoArea(baseInfoAreaSchema.InfoAreaIndex);
            dataModelInfoArea = new VirtualDataModelInfoArea(infoAreaSchema.InfoAreaIndex,
                                                                  virtualInfoArea,
                                                                  dataModelInfoArea);
            var implementation = new update.Crm.Schema.Virtual.VirtualDynamicInfoAreaSchema(Services, this,
                                                                                            virtualInfoArea);
            implementation.Create(dataModelInfoArea, infoAreaSchema);
            return implementation;
        }
    }
}
