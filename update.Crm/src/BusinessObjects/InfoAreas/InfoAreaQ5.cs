/*
 * Holds one query-information record as plain settable values: no member computes, validates or
 * relates one value to another, e.g. IsPrivate versus SharedToAll.
 */
using System;

using update.Crm.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Extensions;

namespace update.Crm.BusinessObjects.InfoAreas
{
    public class InfoAreaQ5
    {
        public int StatNo { get; set; }

        public int SeqNo { get; set; }

        public long EntityId { get; set; }

        public string SharedWith { get; set; }

        public string UsedInfoArea { get; set; }

        public bool ReadOnly { get; set; }

        public string Description { get; set; }
        
        public string Name { get; set; }

        public string CreatedBy { get; set; }

        public bool IsPrivate { get; set; }

        public string UsedFields { get; set; }

        public bool SharedToAll { get; set; }

        public long ReferencedQ5 { get; set; }

        /// <summary>
        /// Type is a public field, not a property, so reflection that enumerates only properties
        /// will not see it.
        /// </summary>
        public QueryInformationType Type;
    }
}
