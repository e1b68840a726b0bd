/*
 * Holds a last write time, the one extra kept per entry in ExpandViewItem.ValueExtras.
 */
using System;

namespace update.Crm.Contracts.Views
{
    public class FieldValueExtras
    {
        public DateTime LastWriteTime { get; set; }
    }
}
