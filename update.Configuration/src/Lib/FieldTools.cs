/*
 * Supports editing of field controls. GetConfigurableFieldAttributes turns a web configuration
 * parameter's options into the attribute types an editor may offer, and ApplyChanges merges edited
 * field attributes and panel labels into a submitted field control. ApplyChanges first indexes the
 * previous version's fields by a key built from info area, field and link, then lets the incoming
 * fields replace entries with the same key, and finally copies attributes from that index onto
 * every field of the source panels. The source control is changed in place and returned.
 */
namespace update.Configuration.Lib
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using update.Configuration.Contracts;
    using update.Configuration.Contracts.Services;
    using update.Configuration.Extensions;
    using update.Lib.Extensions;

    #endregion

    /// <summary>
    ///   Tool provider for fields
    /// </summary>
    public static class FieldTools
    {
        /// <summary>
        /// Attribute names withheld from the configurable list unless
        /// ConfigurableFieldAttributesSkipCheck is set in the web configuration.
        /// </summary>
        private static readonly HashSet<string> _hideFieldDetails = new HashSet<string>() { "Field_Hook", "Field_RenderHook", "Field_SelectFunction", "Field_MaskConfiguration", "Field_Control", "Field_DeleteLink" };

        /// <summary>
        /// Prefers a parameter specific to the control,
        /// FieldControlEditor.ConfigurableFieldAttributes.&lt;controlName&gt;, and falls back to
        /// the general one. Null means no parameter or no options; an empty list means no current
        /// ConfigurationApplication or no option matched a cached attribute type. Results keep the
        /// option order.
        /// </summary>
        public static IList<FieldAttributeType> GetConfigurableFieldAttributes(IConfigurationSession session, string controlName)
        {
            var service = session.GetUnitService<IWebConfigParameterService>();

            var webConfigParameter = service.GetUnit("FieldControlEditor.ConfigurableFieldAttributes." + controlName) ??
                                     service.GetUnit("FieldControlEditor.ConfigurableFieldAttributes");

            if (webConfigParameter == null || webConfigParameter.Options == null || webConfigParameter.Options.Length == 0)
            {
                return null;
            }

            HashSet<string> hideDetails = null;

            // A non-empty skip-check value disables the hidden-name filter.
            if (FieldTools._hideFieldDetails != null && string.IsNullOrEmpty(session.Configuration.GetWebConfigValue("ConfigurableFieldAttributesSkipCheck")))
            {
                hideDetails = FieldTools._hideFieldDetails;
            }

            var allowedTypes = new List<FieldAttributeType>();

            var app = ConfigurationApplication.Current;

            if (app == null)
            {
                return allowedTypes;
            }

            var fieldAttributeTypes = app.GetCachedEntities<update.Configuration.Entities.FieldAttributeType>();

            // Add only existing fieldAttributes

            foreach (var option in webConfigParameter.Options)
            {
                if (hideDetails != null && hideDetails.Contains(option.Value))
                {
                    continue;
                }

                var label = option.Label == null ? null : option.Label.Text;

                update.Configuration.Entities.FieldAttributeType entity;

                // Options naming no cached FieldAttributeType are skipped without notice.
                if (fieldAttributeTypes.TryGetByName(option.Value, out entity))
                {
                    var attributeType = new FieldAttributeType();
                    ((UnitBase)attributeType).UnitId = entity.InternalId;
                    attributeType.Id = entity.Id;
                    attributeType.Name = entity.Name;
                    attributeType.AdditionalLabel = entity.AdditionalLabel;
                    // The option label is used only when the entity has no label of its own; a
                    // non-empty entity label is kept.
                    attributeType.Label = string.IsNullOrEmpty(entity.Label) ? label : entity.Label;
                    allowedTypes.Add(attributeType);
                }
            }

            return allowedTypes;
        }

        /// <summary>
        /// Joins area, field and link ids with underscores, adding the link part only when LinkId
        /// is positive: area A, field 3, link 2 gives A_3_2, while link 0 gives A_3.
        /// </summary>
        private static string BuildFieldKey(FieldInfo fieldInfo)
        {
            if (fieldInfo.LinkId > 0)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}", fieldInfo.InfoAreaId, fieldInfo.FieldId, fieldInfo.LinkId);
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", fieldInfo.InfoAreaId, fieldInfo.FieldId);
        }

        /// <summary>
        /// Strips attributes whose EditMode is above 7 or whose id is Disable. With no attributes,
        /// or none to strip, the same instance is returned; otherwise a new FieldInfo copies area,
        /// field, link and panel ids and takes the filtered attributes.
        /// </summary>
        private static FieldInfo GetFieldInfoMinusHidden(FieldInfo fieldInfo)
        {
            if (fieldInfo.Attributes == null || fieldInfo.Attributes.Length == 0)
            {
                return fieldInfo;
            }

            if (!fieldInfo.Attributes.Any(a => (int)a.EditMode > 7 || a.AttributeId == FieldAttributeId.Disable))
            {
                return fieldInfo;
            }

            var attributes = fieldInfo.Attributes.Where(a => (int)a.EditMode <= 7 && !(a.AttributeId == FieldAttributeId.Disable));

            return new FieldInfo
            {
                Attributes = attributes.ToArray(),
                InfoAreaId = fieldInfo.InfoAreaId,
                FieldId = fieldInfo.FieldId,
                LinkId = fieldInfo.LinkId,
                PanelId = fieldInfo.PanelId
            };
        }

        /// <summary>
        /// With specialHidden, the previous version's entries carry only the attributes that
        /// survive GetFieldInfoMinusHidden. Previous panels are indexed by label text so a source
        /// panel whose label has text but no valid text uid can reuse the earlier label object.
        /// </summary>
        public static FieldControl ApplyChanges(FieldControl source, IEnumerable<FieldInfo> fields, FieldControl previousVersion, bool specialHidden)
        {
            var dictionary = new Dictionary<string, FieldInfo>();
            var panels = new Dictionary<string, FieldPanel>();

            if (previousVersion != null && previousVersion.Panels != null)
            {
                foreach (var panel in previousVersion.Panels)
                {
                    if (panel.Label != null && !string.IsNullOrEmpty(panel.Label.Text))
                    {
                        // If the previous version has two panels with the same label text, the
                        // later one is kept.
                        panels[panel.Label.Text] = panel;
                    }

                    if (panel.Fields != null)
                    {
                        foreach (var fieldInfo in panel.Fields)
                        {
                            var fi = specialHidden ? FieldTools.GetFieldInfoMinusHidden(fieldInfo) : fieldInfo;

                            if (fi == null)
                            {
                                continue;
                            }

                            // The key comes from the unfiltered field; the filtered copy keeps the
                            // same ids, so both give the same key.
                            dictionary[FieldTools.BuildFieldKey(fieldInfo)] = fi;
                        }
                    }
                }
            }

            // Incoming fields replace previous entries with the same key, and for duplicate keys
            // among them the last one wins.
            foreach (var field in fields)
            {
                string key = FieldTools.BuildFieldKey(field);

                if (specialHidden && dictionary.ContainsKey(key) && FieldTools.GetFieldInfoMinusHidden(field) == null)
                {
                    var oldField = dictionary[key];

                    field.Attributes = oldField.Attributes.Union(field.Attributes).ToArray();
                }

                dictionary[key] = field;
            }

            if (source.Panels != null)
            {
                foreach (FieldPanel panel in source.Panels)
                {
                    // Only labels with text but no valid text uid are touched: they take the
                    // previous version's label with the same text, or otherwise receive the unit
                    // name user_tabtexts when they have none.
                    if (panel.Label != null && !string.IsNullOrEmpty(panel.Label.Text) && !panel.Label.TextUid.IsValid)
                    {
                        FieldPanel srcPanel;
                        if (panels.TryGetValue(panel.Label.Text, out srcPanel))
                        {
                            panel.Label = srcPanel.Label;
                        }
                        else if (((UnitBase)panel.Label).UnitName == null)
                        {
                            ((UnitBase)panel.Label).UnitName = "user_tabtexts";
                        }
                    }

                    if (panel.Fields != null)
                    {
                        foreach (var fieldInfo in panel.Fields)
                        {
                            FieldInfo fi;

                            string key = FieldTools.BuildFieldKey(fieldInfo);

                            // Fields of the source panels with no entry in the index keep their
                            // own attributes.
                            if (dictionary.TryGetValue(key, out fi))
                            {
                                fieldInfo.Attributes = fi.Attributes;
                            }
                        }
                    }
                }
            }
            return source;
        }
    }
}
