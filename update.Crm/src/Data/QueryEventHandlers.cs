/*
 * Holds two optional query delegates, PreExecute and PostExecute, each null until assigned.
 */
using System;
using update.Crm.Contracts.Events;

namespace update.Crm.Data {
    public sealed class QueryEventHandlers {
        public EventHandler<QueryEventArgs> PreExecute {
            get;
            set;
        }

        public EventHandler<QueryEventArgs> PostExecute {
            get;
            set;
        }
    }
}
