using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The service management: the reps of a ticket (KM) are the reps its fields RepID (the ticket's rep) and
    /// ProcessedByID (the rep processing it) name, each once, a rep id 0 or an empty field naming none.
    /// Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IServiceManagementService), Scope = "update/Session/CrmBase")]
    internal sealed class ServiceManagementService : IServiceManagementService, IInitAndDisposableService
    {
        private static readonly int[] TicketRepFieldIds = { ProblemResolutionFieldIds.RepID, ProblemResolutionFieldIds.ProcessedByID };
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        public IList<int> GetTicketRepIds(RecordId ticketRecordId)
        {
            IBusinessObject ticket = _services.GetInfoAreaService(InfoAreaIds.ProblemResolution).Read(ticketRecordId, TicketRepFieldIds);
            var repIds = new List<int>();
            foreach (int fieldId in TicketRepFieldIds)
            {
                int repId;
                if (int.TryParse(ticket.Get(fieldId), NumberStyles.Integer, CultureInfo.InvariantCulture, out repId) && repId != 0 && !repIds.Contains(repId))
                {
                    repIds.Add(repId);
                }
            }
            return repIds;
        }

        /// <summary>
        /// The reps of the tickets, each once, in the order of the tickets; with limitToRepIds, only those reps.
        /// </summary>
        public IList<int> GetTicketsRepIds(IEnumerable<RecordId> ticketRecordIds, int[] limitToRepIds)
        {
            if (ticketRecordIds == null)
            {
                throw new ArgumentNullException("ticketRecordIds");
            }
            return ticketRecordIds.SelectMany(GetTicketRepIds)
                .Where(repId => limitToRepIds == null || limitToRepIds.Contains(repId))
                .Distinct()
                .ToList();
        }
    }
}
