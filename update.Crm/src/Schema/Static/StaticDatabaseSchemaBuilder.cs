/*
 * Builds a StaticDatabaseSchema from the session's data model, leaving out excluded info areas. It
 * then adds virtual info areas described by the optional VirtualSchema. Afterwards, custom fields,
 * custom links and triggers read from XML are added to the built schema. The exclusion set is
 * fixed once in the constructor, either from excludeInfoArea nodes or from a built-in list. Build
 * has to run before BuildCustomFields, BuildCustomLinks and BuildTriggers, because they look up
 * info areas in the schema it returns. Virtual areas only receive custom fields and links if
 * VirtualSchema is set when those methods run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Xml;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Data.Triggers;
using update.Crm.Extensions;
using update.Crm.Schema.Virtual;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Xml;

namespace update.Crm.Schema.Static
{
    internal class StaticDatabaseSchemaBuilder
    {
        /// <summary>
        /// Used as a set keyed by info area id; the values are always null. Lookups use the default
        /// ordinal, case-sensitive string comparison.
        /// </summary>
        private readonly IDictionary<string, object> _excludedInfoAreaIds = new Dictionary<string, object>();

        public StaticDatabaseSchemaBuilder(XmlNode nodeSettings)
        {
            // Set defaults
            var useDefaultSettings = false;
            // The flag becomes true as soon as any excludeInfoArea node exists, and true then
            // makes the configured ids replace the built-in exclusions below.
            if (nodeSettings != null)
            {
                var expludedInfoAreaNodes = nodeSettings.SelectNodes("excludeInfoArea");
                if (expludedInfoAreaNodes != null && 0 < expludedInfoAreaNodes.Count)
                {
                    useDefaultSettings = true;

                    foreach (XmlNode expludedInfoAreaNode in expludedInfoAreaNodes)
                    {
                        var infoAreaId = expludedInfoAreaNode.InnerText;
                        // Blank or whitespace-only ids are ignored, and repeated ids collapse into
                        // one entry because the indexer overwrites.
                        if (!String.IsNullOrEmpty(infoAreaId) &&
                            !infoAreaId.IsWhiteSpace())
                        {
                            _excludedInfoAreaIds[infoAreaId] = null;
                        }
                    }
                }
            }
            if (!useDefaultSettings)
            {
                _excludedInfoAreaIds["S1"] = null; // Simulated virtual info areas
                _excludedInfoAreaIds["S2"] = null; // Simulated virtual info areas
                _excludedInfoAreaIds["O1"] = null; // Simulated virtual info areas
                _excludedInfoAreaIds["O2"] = null; // Simulated virtual info areas
            }
            else
            {
                if (_excludedInfoAreaIds.ContainsKey("KW"))
                    _excludedInfoAreaIds.Remove("KW"); // Call allocation always has to be included (for 'mass allocation' workflow!)
            }
        }

        /// <summary>
        /// Optional. It must be assigned before Build for virtual areas to be created, and before
        /// the custom field and link methods for virtual areas to receive copies.
        /// </summary>
        public VirtualDatabaseSchema VirtualSchema { get; set; }

        /// <summary>
        /// Throws ArgumentNullException for null services and SchemaException when the data model
        /// returns no info areas. Prepare receives the full filtered list before any schema is
        /// added, and all static areas are added before any virtual one, because virtual areas look
        /// up their base schema.
        /// </summary>
        public StaticDatabaseSchema Build(IServiceLocator services)
        {
            if (services == null)
                throw new ArgumentNullException("services");

            var databaseSchema = new StaticDatabaseSchema(services);

            var session = services.Get<ISession>();
            var dataModel = session.DataModel;
            var infoAreas = dataModel.GetInfoAreas(false); // Exclude info areas without permissions
            if (infoAreas == null || infoAreas.Length == 0)
                throw new SchemaException("The data model returned no info areas.");

            // Materialized once so that Prepare and the add loop see the same filtered areas.
            var filteredInfoAreas = infoAreas.Where(infoArea => !this.IsExcluded(infoArea)).ToList();

            databaseSchema.Prepare(filteredInfoAreas);
            foreach (var infoArea in filteredInfoAreas)
                databaseSchema.Add(CreateInfoAreaSchema(databaseSchema, infoArea));

            if (this.VirtualSchema == null) return databaseSchema;

            // The lookup uses the unfiltered list; virtual areas based on an excluded area are
            // skipped below. ToDictionary throws on duplicate ids.
            var ids = infoAreas.ToDictionary(ia => ia.InfoAreaId);
            // Virtual area numbers start above this value because of the pre-increment: the first
            // virtual area gets 10001 and the third gets 10003, even if the first two were
            // skipped.
            var virtualId = 10000;

            foreach (var virtualInfoArea in this.VirtualSchema.InfoAreas)
            {
                // Virtual areas whose base area is not in the data model result or is excluded are
                // skipped; they still use up their number, as an excluded virtual area does.
                var virtualInfoAreaIndex = ++virtualId;
                if (!ids.TryGetValue(virtualInfoArea.BaseInfoAreaId, out var baseInfoArea) || this.IsExcluded(baseInfoArea))
                    continue;
                var virtualDataModelInfoArea =
                    new VirtualDataModelInfoArea(virtualInfoAreaIndex, virtualInfoArea, baseInfoArea);
                // Besides its base area, a virtual area is also checked against the exclusion set
                // by its own id.
                if (this.IsExcluded(virtualDataModelInfoArea))
                    continue;
                var infoAreaSchema = CreateVirtualInfoAreaSchema(databaseSchema, virtualDataModelInfoArea, virtualInfoArea);
                databaseSchema.Add(infoAreaSchema);
            }

            return databaseSchema;
        }

        private bool IsExcluded(IDataModelInfoArea infoArea)
        {
            return this._excludedInfoAreaIds != null && this._excludedInfoAreaIds.ContainsKey(infoArea.InfoAreaId);
        }

        /// <summary>
        /// Selects both InfoArea and class elements, and each must carry a non-empty name attribute
        /// or an ArgumentException is thrown. Unlike custom links, an area whose schema is not an
        /// ICustomFieldManager stops processing with NotSupportedException. A null settings node or
        /// an empty selection does nothing.
        /// </summary>
        public void BuildCustomFields(DatabaseSchemaBase databaseSchema, XmlNode nodeCustomFields)
        {
            if (databaseSchema == null)
                throw new ArgumentNullException("databaseSchema");
            if (nodeCustomFields == null)
                return;

            var classNodes = nodeCustomFields.SelectNodes("InfoArea|class");
            if (classNodes == null)
                return;

            foreach (XmlElement classNode in classNodes)
            {
                var attrName = classNode.Attributes["name"];
                if (attrName == null || attrName.Value.Length == 0)
                    throw new ArgumentException("Missing attribute 'name' on element <class />");
                var infoAreaId = attrName.Value;

                // Add custom fields for the info area (informant)
                var customFieldManager = databaseSchema[infoAreaId] as ICustomFieldManager;
                if (customFieldManager == null)
                {
                    throw new NotSupportedException(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "The database schema for info area '{0}' does not support custom fields.", infoAreaId));
                }

                var fieldNodes = classNode.SelectNodes("CustomField|customfield");
                if (fieldNodes != null)
                {
                    foreach (XmlNode fieldNode in fieldNodes)
                    {
                        // A new CustomFieldSchema is parsed for every registration, because From
                        // binds it to one info area id. StaticInfoAreaSchema rejects custom fields
                        // whose schema belongs to another area.
                        var customFieldSchema = new CustomFieldSchema();
                        customFieldSchema.From(infoAreaId, fieldNode);
                        customFieldManager.RegisterCustomField(new GenericCustomField(customFieldSchema));
                    }

                    if (this.VirtualSchema != null)
                    {
                        // Also add custom field to virtual info areas based on the original/physical info area
                        var baseInfoArea = this.VirtualSchema.GetBaseInfoAreaOrDefault(infoAreaId);
                        if (baseInfoArea != null)
                        {
                            var virtualInfoAreaIds = baseInfoArea.VirtualInfoAreas.Select(via => via.InfoAreaId);
                            foreach (var virtualInfoAreaId in virtualInfoAreaIds)
                            {
                                IInfoAreaSchema virtualInfoAreaSchema;
                                // The result of the lookup is not checked. When it leaves no
                                // ICustomFieldManager, the virtual area is skipped by the test
                                // below.
                                databaseSchema.TryGetInfoArea(virtualInfoAreaId, out virtualInfoAreaSchema);
                                customFieldManager = virtualInfoAreaSchema as ICustomFieldManager;
                                if (customFieldManager == null)
                                    continue;

                                // The same XML field nodes are parsed again with the virtual
                                // area's id, so each virtual area owns its own field schemas.
                                foreach (XmlNode fieldNode in fieldNodes)
                                {
                                    var customFieldSchema = new CustomFieldSchema();
                                    customFieldSchema.From(virtualInfoAreaId, fieldNode);
                                    customFieldManager.RegisterCustomField(new GenericCustomField(customFieldSchema));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Areas whose schema is not an ICustomLinkManager are skipped silently. A missing
        /// infoAreaId attribute reads as an empty string, because GetAttribute returns empty for
        /// absent attributes.
        /// </summary>
        public void BuildCustomLinks(DatabaseSchemaBase databaseSchema, XmlNode nodeCustomLinks)
        {
            var infoAreaNodes = nodeCustomLinks.SelectNodes("infoArea");
            if (infoAreaNodes == null)
                return;

            foreach (XmlElement infoAreaNode in infoAreaNodes)
            {
                var infoAreaId = infoAreaNode.GetAttribute("infoAreaId");

                var customLinkManager = databaseSchema[infoAreaId] as ICustomLinkManager;
                if (customLinkManager == null)
                    continue;

                var linkNodes = infoAreaNode.SelectNodes("customLink");
                if (linkNodes != null)
                {
                    foreach (XmlElement linkNode in linkNodes)
                    {
                        // Each manager gets its own CustomLinkSchema instance. In
                        // StaticInfoAreaSchema a later link with the same name replaces an earlier
                        // one.
                        var customLink = new CustomLinkSchema(linkNode);
                        customLinkManager.RegisterCustomLink(customLink);
                    }

                    if (this.VirtualSchema != null)
                    {
                        // Also add custom links to virtual info areas based on the original/physical info area
                        var baseInfoArea = this.VirtualSchema.GetBaseInfoAreaOrDefault(infoAreaId);
                        if (baseInfoArea != null)
                        {
                            var virtualInfoAreaIds = baseInfoArea.VirtualInfoAreas.Select(via => via.InfoAreaId);
                            foreach (var virtualInfoAreaId in virtualInfoAreaIds)
                            {
                                customLinkManager = databaseSchema[virtualInfoAreaId] as ICustomLinkManager;
                                if (customLinkManager == null)
                                    continue;

                                foreach (XmlElement linkNode in linkNodes)
                                {
                                    var customLink = new CustomLinkSchema(linkNode);
                                    customLinkManager.RegisterCustomLink(customLink);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the schema is not an ITriggerManager. It walks the direct child nodes
        /// of the triggers node, each of which must be an element. A missing field attribute gives
        /// -1, and that trigger is skipped just like one whose field name does not resolve to an
        /// id.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void BuildTriggers(DatabaseSchemaBase databaseSchema, XmlNode nodeTriggers)
        {
            var triggerManager = databaseSchema as ITriggerManager;
            if (triggerManager == null)
                return;

            foreach (XmlElement triggerNode in nodeTriggers)
            {
                var infoAreaId = triggerNode.GetAttribute("infoAreaId");
                // Areas that are excluded or not in the schema are skipped; the indexer would throw.
                IInfoAreaSchema infoAreaSchema;
                if (!databaseSchema.TryGetInfoArea(infoAreaId, out infoAreaSchema))
                    continue;
                var fieldName = triggerNode.GetAttribute("field");
                var fieldId = string.IsNullOrEmpty(fieldName) ? -1 : infoAreaSchema.ToFieldId(fieldName);
                if (fieldId < 0)
                    continue;
                // The trigger name is optional and stays null when the attribute is absent.
                var triggerName = triggerNode.GetAttributeValue("triggerName", null);
                var triggerScope = new TriggerScope
                                       {
                                           InfoAreaId = infoAreaSchema.InfoAreaId,
                                           FieldId = fieldId,
                                           TriggerName = triggerName
                                       };
                triggerManager.Register(triggerScope);
            }
        }

        /// <summary>
        /// Each static area gets a fresh StaticInfoAreaSchema owned by the database schema and
        /// filled from the data model area by Create.
        /// </summary>
        private static IInfoAreaSchema CreateInfoAreaSchema(DatabaseSchemaBase databaseSchema, IDataModelInfoArea infoArea)
        {
            var infoAreaSchema = new StaticInfoAreaSchema(databaseSchema.Services, databaseSchema);
            infoAreaSchema.Create(infoArea);
            return infoAreaSchema;
        }

        /// <summary>
        /// The base schema must already be in the database schema, which Build ensures by adding
        /// static areas first and skipping virtual areas with an excluded base. The base must
        /// implement ISupportsVirtualChildren, or an ArgumentException is thrown. The virtual
        /// schema is fully created from the virtual data model area before it is announced to its
        /// base.
        /// </summary>
        private static IInfoAreaSchema CreateVirtualInfoAreaSchema(
            DatabaseSchemaBase databaseSchema, 
            IDataModelInfoArea infoArea, 
            VirtualInfoArea virtualInfoArea)
        {
            var baseInfoAreaSchema = databaseSchema[virtualInfoArea.BaseInfoAreaId];
            var supportsVirtualChild = baseInfoAreaSchema as ISupportsVirtualChildren;
            if (supportsVirtualChild == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Failed to add virtual info area '{0}' to its base '{1}'. The base info area does not support virtual children.",
                        virtualInfoArea.InfoAreaId,
                        baseInfoAreaSchema));
            }

            var virtualInfoAreaSchema = new VirtualStaticInfoAreaSchema(
                databaseSchema.Services,
                databaseSchema, 
                virtualInfoArea, 
                baseInfoAreaSchema);
            virtualInfoAreaSchema.Create(infoArea);

            supportsVirtualChild.AddVirtualChild(virtualInfoAreaSchema);

            return virtualInfoAreaSchema;
        }

    }
}
