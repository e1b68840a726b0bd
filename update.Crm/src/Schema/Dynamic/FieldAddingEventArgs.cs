/*
 * Event data holding one settable field schema plus the Cancel flag inherited from
 * CancelEventArgs.
 */
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.Schema.Dynamic
{
    internal class FieldAddingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public IFieldSchema Field { get; set; }
    }
}
