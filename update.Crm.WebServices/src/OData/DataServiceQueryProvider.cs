/*
 * Answers the data service's runtime questions about the model built by
 * DataServiceMetadataProvider. It supplies a query root for each resource set, maps a record back
 * to its entity type through the info area id, and reads property values from business objects.
 * The key comes from the record id; other properties are read through the field id stored in each
 * property's FieldCustomState.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data.Services.Providers;
using System.Linq;
using System.Xml;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Linq;

#endregion

namespace update.Crm.WebServices.OData
{
	internal class DataServiceQueryProvider : IDataServiceQueryProvider
	{
        private readonly DataServiceMetadataProvider _metadataProvider;
	    private ODataContext _context;

        public DataServiceQueryProvider(DataServiceMetadataProvider metadataProvider)
        {
            _metadataProvider = metadataProvider;
        }

	    #region IDataServiceQueryProvider Members

		/// <summary>
		/// Builds the query against Session.Current, so a session must be active when the data
		/// service asks for a root.
		/// </summary>
		public IQueryable GetQueryRootForResourceSet(ResourceSet resourceSet)
		{
			return ODataQueryable.Create(resourceSet);
		}

        /// <summary>
        /// The target must be an IBusinessObject, or the cast throws; an info area with no
        /// registered type throws from the metadata lookup.
        /// </summary>
        public ResourceType GetResourceType(object target)
        {
            var infoAreaId = ((IBusinessObject)target).InfoArea.InfoAreaId;

	        return _metadataProvider.GetResourceTypeFromInfoAreaId(infoAreaId);
        }

        public object GetPropertyValue(object target, ResourceProperty resourceProperty)
        {
	        return GetValue(target, resourceProperty);
        }

	    /// <summary>
	    /// RecordId is matched by name because the key carries no field id. A TimeSpan of 1 hour 30
	    /// minutes is returned as "PT1H30M", which matches the string type that Time and Duration
	    /// fields get in the metadata.
	    /// </summary>
	    public static object GetValue(object target, ResourceProperty resourceProperty)
	    {
            var businessObject = (IBusinessObject)target;

            if (resourceProperty.Name == "RecordId")
            {
                return businessObject.Uid.RecordId.ToInt64();
            }

	        var fieldId = resourceProperty.GetFieldId();
	        var value = businessObject.GetObject(fieldId);

	        if (value is TimeSpan)
	        {
	            return XmlConvert.ToString((TimeSpan) value);
	        }

		    return value;
	    }

        public object GetOpenPropertyValue(object target, string propertyName)
        {
            var businessObject = (IBusinessObject)target;

            // Resolves the property name through the info area schema rather than the metadata,
            // and reads with Get instead of GetObject.
            var fieldId = businessObject.InfoArea.Schema.ToFieldId(propertyName);

            return businessObject.Get(fieldId);
        }

        public IEnumerable<KeyValuePair<string, object>> GetOpenPropertyValues(object target)
        {
            throw new NotImplementedException();
        }

        public object InvokeServiceOperation(ServiceOperation serviceOperation, object[] parameters)
        {
            throw new NotImplementedException();
        }

		public object CurrentDataSource
		{
			get
			{
                return _context;
			}
			set 
			{
                // Any value that is not an ODataContext throws InvalidCastException; null is
                // accepted.
                _context = (ODataContext) value;
			}
		}

		/// <summary>
		/// Returns true if implementation of the provider will return null for all
		/// extension methods. This could avoid expensive null checks in WebDataService. 
		/// </summary>
		public bool IsNullPropagationRequired
		{
            get { return true; }
		}

	    #endregion
	}
}
