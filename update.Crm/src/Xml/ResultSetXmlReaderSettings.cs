/*
 * Plain mutable settings bag with no behaviour of its own, holding a service locator, a per-object
 * field predicate, lists of field ids keyed by string, a type converter, a base-field-id flag and
 * XML names.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Xml
{
    public class ResultSetXmlReaderSettings
    {
        public IServiceLocator Services { get; set; }

        public Func<IBusinessObject, int, bool> FieldFilter { get; set; }

        public IDictionary<string, List<int>> IncludeFields { get; set; }

        public ITypeConverter TypeConverter { get; set; }

        public bool UseBaseFieldIds { get; set; }

        public IXmlNames XmlNames { get; set; }
    }
}
