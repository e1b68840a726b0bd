/*
 * Builds the OData metadata for the CRM schema once, from the current session's database schema,
 * and then serves it through IDataServiceMetadataProvider. The constructor turns each info area
 * into an entity type with a RecordId key and one primitive property per plain field. It registers
 * that type by full name and by info area id, and registers a resource set of the same name.
 * CreateAssociations then adds paired navigation properties for standard links, and Freeze makes
 * every type and set read-only. Field ids and association sets travel in each property's
 * CustomState as FieldCustomState, which the query side reads back.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data.Services.Providers;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.ComponentModel;
using update.Lib.Extensions;

#endregion

namespace update.Crm.WebServices.OData
{
    using Application = update.Lib.ComponentModel.Application;
    internal class DataServiceMetadataProvider : IDataServiceMetadataProvider
    {
        /// <summary>
        /// Keyed by set Name, which equals the entity type's short Name, so CreateAssociations can
        /// find a type's set through resourceType.Name.
        /// </summary>
        private readonly Dictionary<string, ResourceSet> _resourceSets =  new Dictionary<string, ResourceSet>();
        /// <summary>
        /// Keyed by FullName, the namespace plus the name (e.g. "Crm.Person"), which is the form
        /// TryResolveResourceType receives.
        /// </summary>
        private readonly Dictionary<string, ResourceType> _resourceTypes =  new Dictionary<string, ResourceType>();
        /// <summary>
        /// Keyed by the info area id stored in each type's CustomState; used to map a record back
        /// to its type and to find link destinations.
        /// </summary>
        private readonly Dictionary<string, ResourceType> _resourceTypesByInfoAreaId = new Dictionary<string, ResourceType>();

        #region Constructors

        public DataServiceMetadataProvider()
        {
            // Metadata is read from the session's schema, so without an active session there is
            // nothing to build from.
            var session = Session.Current;

            if (session == null)
            {
                throw new InvalidOperationException("Failed to create data service meta data provider! No session is active.");
            }

            var schema = session.Get<IDatabaseService>().Schema;

            foreach (var infoAreaId in schema.InfoAreaIds)
            {
                var infoAreaSchema = schema[infoAreaId];
                var infoAreaName = infoAreaSchema.InfoAreaName;

                // Two info area names that differ only by '-' end up with the same entity name,
                // and the dictionary Add in AddResourceType then throws ArgumentException.
                infoAreaName = CreateEntityName(infoAreaName);

                var entity = new BusinessObject(session.GetInfoAreaService(infoAreaSchema.InfoAreaId));
                // CustomState holds the info area id as a string; AddResourceType, GetInfoAreaId
                // and ODataValueProvider.TypeIs all read it back. Every entity shares the
                // BusinessObject CLR type, so reflection on the instance type is switched off and
                // values come through the query provider.
                var entityResourceType = new ResourceType(entity.GetType(), ResourceTypeKind.EntityType, null, "Crm", infoAreaName, false)
                                             {
                                                    CustomState = infoAreaId,
                                                    CanReflectOnInstanceType = false
                                             };
                // The key carries the info area id string, not a FieldCustomState, so GetFieldId
                // returns -1 for it and readers recognise it by the name "RecordId" instead.
                var key = new ResourceProperty("RecordId", ResourcePropertyKind.Primitive | ResourcePropertyKind.Key, ResourceType.GetPrimitiveResourceType(typeof(long)))
                              {
                                    CanReflectOnInstanceTypeProperty = false,
                                    CustomState = infoAreaId
                              };

                entityResourceType.AddProperty(key);

                // Link-category fields and fields with a Link are left out here; standard links
                // become navigation properties in CreateAssociations.
                foreach (var field in infoAreaSchema
                    .Fields
                    .Where(f => (f.FieldId.ToFieldCategory() != FieldCategory.Link)))
                {
                    if (field.Link == null)
                    {
                        // CreateFieldName gives a field named like the entity, or ending in '-', a
                        // trailing underscore.
                        var property = new ResourceProperty(CreateFieldName(field.Name, infoAreaName), ResourcePropertyKind.Primitive, GetPrimitiveResourceType(field))
                                           {
                                                CanReflectOnInstanceTypeProperty = false,
                                                CustomState = new FieldCustomState { FieldId = field.FieldId }
                                           };

                        entityResourceType.AddProperty(property);
                    }
                }

                // A repeated info area id or full name throws ArgumentException from
                // Dictionary.Add.
                AddResourceType(entityResourceType);

                AddResourceSet(new ResourceSet(infoAreaName, entityResourceType));
            }
            
            // Associations can only be added after all info areas were added

            CreateAssociations();

            // Make sure we set everything read-only, causing subsequent use to throw exceptions

            Freeze();
        }

        #endregion

        /// <summary>
        /// Locks what is in the dictionaries at this point; the navigation properties are included
        /// because CreateAssociations runs first.
        /// </summary>
        private void Freeze()
        {
            foreach (var type in _resourceTypes.Values)
            {
                type.SetReadOnly();
            }

            foreach (var set in _resourceSets.Values)
            {
                set.SetReadOnly();
            }
        }

        /// <summary>
        /// For each field with a non-generic link whose destination info area has a type, adds a
        /// single-valued reference on the source type and a collection on the destination type,
        /// both bound to one ResourceAssociationSet. Example: an auto link from Person to Company
        /// yields Person.LinkToCompany, Company.LinkedPersons and the set "PersonCompanyLink".
        /// Links to info areas without a registered type are skipped.
        /// </summary>
        private void CreateAssociations()
        {
            var schema = Application.Current.Get<IDatabaseService>().Schema;

            foreach (var item in _resourceTypesByInfoAreaId)
            {
                var infoAreaId = item.Key;
                var infoAreaSchema = schema[infoAreaId];
                var resourceType = item.Value;
                var resourceSet = _resourceSets[resourceType.Name];

                foreach (var field in infoAreaSchema.Fields)
                {
                    // Only create associations for standard links

                    var link = field.Link;

                    if (link != null)
                    {
                        if (!LinkIds.IsGenericLink(link.LinkId))
                        {
                            // Auto links add no suffix; other links append the id's text, so
                            // several links between the same two info areas produce distinct
                            // names.
                            var linkName = LinkIds.IsAuto(link.LinkId) ? string.Empty : link.LinkId.ToString();
                            var destinationInfoAreaId = link.DestinationInfoAreaId;
                            var destinationInfoAreaSchema = schema[destinationInfoAreaId];
                            ResourceType resourceType2;

                            if (_resourceTypesByInfoAreaId.TryGetValue(destinationInfoAreaId, out resourceType2))
                            {
                                var resourceSet2 = _resourceSets[resourceType2.Name];
                                // The name is built from the raw destination info area name and
                                // then cleaned by CreateFieldName against the destination's entity
                                // name.
                                var fromProperty = new ResourceProperty(
                                    CreateFieldName(
                                        string.Format(
                                            CultureInfo.InvariantCulture,
                                            "LinkTo{0}{1}",
                                            destinationInfoAreaSchema.InfoAreaName,
                                            linkName), resourceType2.Name), ResourcePropertyKind.ResourceReference, resourceType2)
                                                       {
                                                               CanReflectOnInstanceTypeProperty = false,
                                                               CustomState = new FieldCustomState { FieldId = field.FieldId }
                                                       };

                                resourceType.AddProperty(fromProperty);

                                // The reverse collection pluralises the source name with ToPlural.
                                // It gets a FieldCustomState so that SetAssociationSet below can
                                // store the association on it; without one that call would throw.
                                var toProperty = new ResourceProperty(
                                    CreateFieldName(
                                        string.Format(
                                            CultureInfo.InvariantCulture,
                                            "Linked{0}{1}",
                                            ToPlural(infoAreaSchema.InfoAreaName),
                                            linkName), resourceType.Name), ResourcePropertyKind.ResourceSetReference, resourceType)
                                                     {
                                                           CanReflectOnInstanceTypeProperty = false,
                                                           CustomState = new FieldCustomState { FieldId = -99 }
                                                     };

                                resourceType2.AddProperty(toProperty);

                                var resourceAssociationSet = new ResourceAssociationSet(
                                    resourceType.Name + resourceType2.Name + "Link" + linkName,
                                    new ResourceAssociationSetEnd(resourceSet, resourceType, fromProperty),
                                    new ResourceAssociationSetEnd(resourceSet2, resourceType2, toProperty));

                                // Both ends keep the association set in their custom state, where
                                // GetResourceAssociationSet and ODataValueProvider read it back.
                                fromProperty.SetAssociationSet(resourceAssociationSet);
                                toProperty.SetAssociationSet(resourceAssociationSet);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the CRM field data type to an EDM primitive: Counter to short, BigInteger to long,
        /// Number to float, Date to DateTime and Boolean to bool. AlphaNumeric, Time, Duration and
        /// any other type map to string, which matches the query side turning TimeSpan values into
        /// XML duration text.
        /// </summary>
        private static ResourceType GetPrimitiveResourceType(IFieldSchema field)
        {
            switch (field.DataType)
            {
                case FieldDataType.AlphaNumeric:
                    return ResourceType.GetPrimitiveResourceType(typeof(string));
                    return ResourceType.GetPrimitiveResourceType(typeof(string));
                case FieldDataType.Counter:
                    return ResourceType.GetPrimitiveResourceType(typeof(short));
                case FieldDataType.BigInteger:
                    return ResourceType.GetPrimitiveResourceType(typeof(long));
                case FieldDataType.Number:
                    return ResourceType.GetPrimitiveResourceType(typeof(float));
                case FieldDataType.Date:
                    return ResourceType.GetPrimitiveResourceType(typeof(DateTime));
                case FieldDataType.Time:
                    return ResourceType.GetPrimitiveResourceType(typeof(string));
                case FieldDataType.Duration:
                    return ResourceType.GetPrimitiveResourceType(typeof(string));
                case FieldDataType.Boolean:
                    return ResourceType.GetPrimitiveResourceType(typeof(bool));
                default:
                    return ResourceType.GetPrimitiveResourceType(typeof(string));
            }
        }

        #region IDataServiceMetadataProvider Members

        /// <summary>
        /// Looks up by the set name, which is the info area name with '-' removed.
        /// </summary>
        public bool TryResolveResourceSet(string name, out ResourceSet resourceSet)
        {
            return _resourceSets.TryGetValue(name, out resourceSet);
        }

        /// <summary>
        /// Ignores the set and the type; the association comes from the property's
        /// FieldCustomState, so it is null for the key and for primitive fields.
        /// </summary>
        public ResourceAssociationSet GetResourceAssociationSet(ResourceSet resourceSet, ResourceType resourceType, ResourceProperty resourceProperty)
        {
            return resourceProperty.GetAssociationSet();
        }

        /// <summary>
        /// Expects the full name, e.g. "Crm.Person"; a short name finds nothing.
        /// </summary>
        public bool TryResolveResourceType(string name, out ResourceType resourceType)
        {
            return _resourceTypes.TryGetValue(name, out resourceType);
        }

        /// <summary>
        /// Entity types are created with a null base type, so there is never a derived type.
        /// </summary>
        public IEnumerable<ResourceType> GetDerivedTypes(ResourceType resourceType)
        {
            yield break;
        }

        public bool HasDerivedTypes(ResourceType resourceType)
        {
            return false;
        }

        /// <summary>
        /// No service operations are exposed, so every name fails to resolve.
        /// </summary>
        public bool TryResolveServiceOperation(string name, out ServiceOperation serviceOperation)
        {
            serviceOperation = null;
            return false;
        }

        /// <summary>
        /// Matches the namespace given to every entity type in the constructor.
        /// </summary>
        public string ContainerNamespace
        {
            get { return "Crm"; }
        }

        public string ContainerName
        {
            get { return "Container"; }
        }

        public IEnumerable<ResourceSet> ResourceSets
        {
            get
            {
                return _resourceSets.Values;
            }
        }

        public IEnumerable<ResourceType> Types
        {
            get
            {
                return _resourceTypes.Values;
            }
        }

        public IEnumerable<ServiceOperation> ServiceOperations
        {
            get { yield break; }
        }

        #endregion
        
        #region Public methods

        /// <summary>
        /// Indexer lookup: an unknown id throws KeyNotFoundException rather than returning null.
        /// </summary>
        public ResourceType GetResourceTypeFromInfoAreaId(string infoAreaId)
        {
            return _resourceTypesByInfoAreaId[infoAreaId];
        }

        #endregion

        #region Public methods

        /// <summary>
        /// CustomState must be the info area id string; any other non-null object makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public void AddResourceType(ResourceType type)
        {
            _resourceTypes.Add(type.FullName, type);

            _resourceTypesByInfoAreaId.Add((string)type.CustomState, type);
        }

        /// <summary>
        /// Keyed by Name; a duplicate set name throws ArgumentException.
        /// </summary>
        public void AddResourceSet(ResourceSet set)
        {
            _resourceSets.Add(set.Name, set);
        }

        #endregion

        #region Non-public methods

        /// <summary>
        /// E.g. "Sales-Lead" becomes "SalesLead"; null passes through as null.
        /// </summary>
        private static string CreateEntityName(string name)
        {
            // NOTE: The '-' character is not allowed in an entity name

            return name != null ? name.Replace("-", string.Empty) : null;
        }

        /// <summary>
        /// Checks for a trailing '-' before stripping dashes, then appends '_' when the name ended
        /// in '-' or equals entityName. Example: "Name-" becomes "Name_", and "Company" with
        /// entityName "Company" becomes "Company_". A null name throws NullReferenceException.
        /// </summary>
        private static string CreateFieldName(string name, string entityName)
        {
            // NOTE: A property name must not match the enclosing entities name and there may be no duplicate property names

            var tildeSuffix = name.EndsWith("-", StringComparison.CurrentCulture);

            name = name.Replace("-", string.Empty);

            if (tildeSuffix || name == entityName)
            {
                name += "_";
            }

            return name;
        }

        /// <summary>
        /// Appends 's' unless the name already ends in 's': "Person" gives "Persons", "Address"
        /// stays "Address", and null stays null.
        /// </summary>
        private static string ToPlural(string name)
        {
            return (name == null) || name.EndsWith("s", StringComparison.CurrentCulture) ? name : (name + "s");
        }

        #endregion
    }
}
