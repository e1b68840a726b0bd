/*
 * Bundles an info area service with optional sort field and output field collections; only the
 * info area is required when the object is built.
 */
using System;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.InfoAreaServices;

namespace update.Crm.Data {
    public class BusinessObjectTemplate {
        public BusinessObjectTemplate(IInfoAreaService infoArea) {
            // A null info area is rejected here, so a new template always has one, while sort and
            // output fields start as null.
            if (infoArea == null) {
                throw new ArgumentNullException("infoArea");
            }
            InfoArea = infoArea;
        }

        public IInfoAreaService InfoArea {
            get;
            set;
        }

        public QuerySortFieldCollection SortFields {
            get;
            set;
        }

        public OutputFieldsCollection OutputFields {
            get;
            set;
        }
    }
}
