/*
 * Narrows finds on one info area to what the "$Owner" named filter admits, for every user except
 * super users. Init subscribes OnPreFind to the area's PreFind topic, and Dispose unsubscribes it.
 * The owner filter is joined with AND to whatever filter the find already carries, so existing
 * criteria still apply.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.InfoAreaServices;
using update.Lib;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Crm.Events
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    internal sealed class DocumentOwnerEventHandler : IDisposable
    {
        /// <summary>
        /// Null before Init and after Dispose; Dispose returns early in both cases.
        /// </summary>
        private IEventHub _events;
        public DocumentOwnerEventHandler(string infoAreaId)
        {
            if (infoAreaId == null)
                throw new ArgumentNullException("infoAreaId");
            InfoAreaId = infoAreaId;
        }

        public string InfoAreaId { get; private set; }
        
        #region IDisposable implementation

        public void Dispose()
        {
            if (_events == null)
                return;
            string topic = string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/", InfoAreaId);
            _events.StopObserving<PreFindEventArgs>(topic + "PreFind", OnPreFind);
            _events = null;
            GC.SuppressFinalize(this);
        }

        #endregion

        public void Init(IServiceLocator services)
        {
            _events = services.Get<IEventHub>();
            string topic = string.Format(CultureInfo.CurrentCulture, "/InfoAreas/{0}/", InfoAreaId);
            _events.StartObserving<PreFindEventArgs>(topic + "PreFind", OnPreFind);
        }

        public void OnPreFind(object sender, PreFindEventArgs args)
        {
            var find = sender as IFindCommand;
            if (find == null)
                return;
            // Super users skip the owner restriction and get unfiltered results.
            if (find.InfoArea.Session.User.IsSuperUser)
                return;

            // Info areas not derived from DocumentsServiceBase get no owner filter.
            var infoArea = find.InfoArea as DocumentsServiceBase;
            if (infoArea == null)
                return;

            // The current filter stays the left operand and is narrowed, not replaced.
            find.Filter = Filters.Filter.Combine(Contracts.Filters.BooleanOperator.And, find.Filter, infoArea.CreateNamedFilter("$Owner"));
        }
    }
}
