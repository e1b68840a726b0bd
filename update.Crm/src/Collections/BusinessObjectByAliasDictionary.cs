/*
 * Dictionary of business objects by alias. Keys are compared ordinally and case-sensitively, so
 * "Person" and "person" are separate aliases.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;

namespace update.Crm.Collections
{
    class BusinessObjectByAliasDictionary : 
        Dictionary<string, IBusinessObject>, 
        IBusinessObjectByAliasDictionary
    {
        public BusinessObjectByAliasDictionary() : base (StringComparer.Ordinal)
        {
        }
    }
}
