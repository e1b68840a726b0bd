/*
 * Pairs a RecordUid with a string-to-string field map; neither has a default, so both start null.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Crm.Contracts.Services;

namespace update.Crm.Contracts.Views
{
    public class DefaultsFromRecord
    {
        public RecordUid Uid { get; set; }
        public IDictionary<string, string> Fields { get; set; }
    }
}
