/*
 * Keeps a computed document key field filled in for one info area by handling that area's
 * event-hub topics. Init subscribes five handlers and Dispose unsubscribes the same five. Before
 * reads, finds and queries that ask for the key field, the handlers add the key's part fields to
 * the requested output. After reads and finds, they build the key from those parts through the key
 * schema and write it onto each business object. Only info areas backed by DocumentsServiceBase,
 * or IDocumentsInfoAreaService for queries, are changed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Data;
using update.Crm.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Crm.Events
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    internal sealed class DocumentKeyEventHandler : IDisposable
    {
        
        /// <summary>
        /// Set in Init and cleared in Dispose, so a Dispose before Init or a second Dispose does
        /// nothing.
        /// </summary>
        private IEventHub _events;
        public DocumentKeyEventHandler(string infoAreaId)
        {
            if (infoAreaId == null)
                throw new ArgumentNullException("infoAreaId");
            InfoAreaId = infoAreaId;
        }

        public string InfoAreaId { get; private set; }

        public void Init(IServiceLocator services)
        {
            _events = services.Get<IEventHub>();
            // Topic prefix per info area, e.g. id "D1" gives "/InfoAreas/D1/" and so
            // "/InfoAreas/D1/PreRead".
            string topic = string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/", InfoAreaId);
            _events.StartObserving<ReadEventArgs>(topic+"PreRead", OnPreRead);
            _events.StartObserving<PreFindEventArgs>(topic+"PreFind", OnPreFind);
            _events.StartObserving<PostFindEventArgs>(topic + "PostFind", OnPostFind);
            _events.StartObserving<ReadEventArgs>(topic + "Read", OnRead);
            // The query topic is shared by all info areas, so OnPreQueryExecute picks out this
            // area's nodes itself.
            _events.StartObserving<QueryEventArgs>("/Queries/PreExecute", OnPreQueryExecute);
        }
        
        #region IDisposable implementation
        
        public void Dispose()
        {
            if (_events == null)
                return;
            // Rebuilds the same topics and handlers as Init so each StopObserving matches an
            // earlier subscription.
            string topic = string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/", InfoAreaId);
            _events.StopObserving<ReadEventArgs>(topic + "PreRead", OnPreRead);
            _events.StopObserving<PreFindEventArgs>(topic + "PreFind", OnPreFind);
            _events.StopObserving<PostFindEventArgs>(topic + "PostFind", OnPostFind);
            _events.StopObserving<ReadEventArgs>(topic + "Read", OnRead);
            _events.StopObserving<QueryEventArgs>("/Queries/PreExecute", OnPreQueryExecute);
            _events = null;
            GC.SuppressFinalize(this);
        }
        #endregion
        
        [Metadata("update.Lib.Events/NoLogging")]
        private void OnPreQueryExecute(object sender, QueryEventArgs args)
        {
            var cmd = sender as IQueryCommand;
            if (cmd == null) return;
            
            // Every node of this info area is handled on its own alias, so the same area joined
            // twice gets parts added for both aliases.
            foreach (var m in cmd.Statement.AllNodes().Where(n => string.CompareOrdinal(n.InfoAreaId, InfoAreaId) == 0))
            {
                // Assumes the service for this id implements IDocumentsInfoAreaService; otherwise
                // the cast throws InvalidCastException.
                var infoArea = (IDocumentsInfoAreaService) args.Services.GetInfoAreaService(m.InfoAreaId);
                var keySchema = infoArea.KeySchema;
                
                // The double negative is true when any output field of this node is the document
                // key field.
                if (!m.OutputFields().All(of => of.FieldId != keySchema.DocumentKeyFieldId))
                {
                    int cnt = 0;
                    foreach (var fieldId in keySchema.PartsFieldIds)
                    {
                        // Parts already output for this alias are skipped, so no field is added
                        // twice. Added ones are tagged AutoAdded.
                        if (!cmd.Statement.OutputFields.Contains(m.Alias, fieldId))
                        {
                            var qf = new QueryField(m.Alias, fieldId);
                            qf.Attributes.Add("AutoAdded", "1");
                            cnt++;
                            cmd.Statement.OutputFields.Add(qf);
                        }
                    }
                    
                    // Logs only when something was added, e.g. a three-part key with one part
                    // already requested logs 2.
                    if(cnt>0)
                        Log.Current.DebugFormat(LogFacilities.Events, "DocumentKeyEventHandler added {0} fields to the query output-fields", cnt);
                }
            }
        }

        private static void OnPreRead(Object sender, ReadEventArgs args)
        {
            var cmd = sender as IReadCommand;
            if (cmd == null) return;
            // Part fields are forced into the output only when the key itself is requested, so
            // OnRead can build it afterwards.
            if (HasDocumentKey(cmd.InfoArea,cmd.OutputFields))
                AssertOutputFields(cmd.InfoArea, cmd.OutputFields);
        }

        private static void OnPreFind(Object sender, PreFindEventArgs args)
        {
            var cmd = sender as IFindCommand;
            if (cmd == null) return;
            if (HasDocumentKey(cmd.InfoArea, cmd.OutputFields))
                AssertOutputFields(cmd.InfoArea, cmd.OutputFields);
        }

        private static void OnRead(Object sender, ReadEventArgs args)
        {
            var cmd = sender as IReadCommand;
            if (cmd == null) return;
            if (!HasDocumentKey(cmd.InfoArea, cmd.OutputFields))
                return;
            // Builds the key from the part values loaded because OnPreRead included them.
            UpdateDocumentKey(args.BusinessObject);
        }

        private static void OnPostFind(Object sender, PostFindEventArgs args)
        {
            var cmd = sender as IFindCommand;
            // A find without a result set has nothing to update.
            if (cmd == null || cmd.Results == null) return;
            if (!HasDocumentKey(cmd.InfoArea, cmd.OutputFields))
                return;
            foreach (IBusinessObject res in cmd.Results)
                UpdateDocumentKey(res);
        }

        private static void AssertOutputFields(IInfoAreaService infoArea, IOutputFieldsCollection outputFields)
        {
            // Info areas not derived from DocumentsServiceBase keep their output fields unchanged.
            var schema = infoArea as DocumentsServiceBase;
            if(schema == null)
                return;
            foreach (int fieldId in schema.KeySchema.PartsFieldIds)
                outputFields.Include(fieldId);
        }

        private static void UpdateDocumentKey(IBusinessObject bo)
        {
            var infoArea = bo!=null ? bo.InfoArea as DocumentsServiceBase : null;
            if(infoArea == null)
                return;
            var schema = infoArea.KeySchema;
            string s = schema.ToKey(bo);
            // A null or empty key leaves the existing key field value in place.
            if (!string.IsNullOrEmpty(s))
                bo.Set(schema.DocumentKeyFieldId, s); 
        }

        private static bool HasDocumentKey(IInfoAreaService infoArea, IOutputFieldsCollection outputFields)
        {
            var schema = infoArea as DocumentsServiceBase;
            if(schema == null)
                return false;
            var dks = schema.KeySchema;
            // The key counts as requested only if its field id is in the output collection.
            return outputFields.Contains(dks.DocumentKeyFieldId);
        }
    }
}
