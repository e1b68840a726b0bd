/*
 * Serializes a web configuration layout for an editor, with the shape layout, tabs, fields,
 * options. Each field takes its current value from the IWebConfigurationValueService, using the
 * parameter name as the key. Options come from one of three places, tried in order. The first is
 * the parameter's own list. The second is an external catalog, found by OptionsFrom or, for
 * Catalog fields, by a key built from the field. If neither applies, "options" is written
 * explicitly as null, so the member is always present.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Configuration.Web.Extensions
{
    public static class WebConfigExtensions
    {
        public static void Feed( this WebConfigLayout layout, IChannelWriter writer,
            IWebConfigurationValueService config, IDictionary<string, ExternalCatalog> externalCatalogs )
        {
            writer.WriteArrayStart( "tabs" );
            if (layout.Tabs != null)
            {
                foreach (WebConfigTab tab in layout.Tabs)
                    tab.Feed( writer, config, externalCatalogs );
            }
            writer.WriteArrayEnd();
        }

        public static void Feed( this WebConfigTab tab, IChannelWriter writer, IWebConfigurationValueService config,
            IDictionary<string, ExternalCatalog> externalCatalogs )
        {
            writer.WriteElementStart( "tab" );
            writer.WriteIfNotNull( "tabLabel", tab.TabLabel );
            writer.WriteArrayStart( "fields" );
            if (tab.Fields != null)
            {
                foreach (WebConfigParameter parm in tab.Fields)
                    parm.Feed( writer, config, externalCatalogs );
            }
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }

        public static void WriteOptionsArray( this WebConfigParameter parameter, IChannelWriter writer,
            IWebConfigurationValueService config, IDictionary<string, ExternalCatalog> externalCatalogs )
        {
            if(parameter.Options != null)
            {
                writer.WriteArrayStart( "options" );
                // For "Check:Menu" parameters, each option also carries its checked state. That
                // state is read under the key name_value: parameter "Menus" with option value "A"
                // reads "Menus_A". An empty label falls back to the option's value.
                if (parameter.Type == "Check:Menu")
                {
                    foreach (WebConfigOption option in parameter.Options)
                    {
                        string optionLabel = option.Label.GetText();
                        writer.WriteElementStart( "option" );
                        writer.Write("value", option.Value);
                        writer.Write("label", optionLabel.IfEmpty(option.Value));
                        writer.Write("checked", config[parameter.Name + "_" + option.Value]);
                        writer.WriteElementEnd();
                    }
                }
                else
                {
                    foreach (WebConfigOption option in parameter.Options)
                        option.Feed(writer);
                }
                writer.WriteArrayEnd();
            }
            else if(externalCatalogs != null)
            {
                // && binds tighter than ||, so the test reads as (OptionsFrom is non-null and
                // starts with "$") or Type is "Catalog". A Catalog field therefore goes to the
                // catalog even when it has no OptionsFrom.
                if (parameter.OptionsFrom != null && parameter.OptionsFrom.StartsWith( "$", StringComparison.CurrentCulture ) || parameter.Type == "Catalog")
                {
                    string backupOptionsFrom;
                    if (parameter.Type == "Catalog")
                    {
                        // The key is built from the field. For example, InfoAreaId "XY" with
                        // FieldId 5 gives "$CAT;XY;5".
                        backupOptionsFrom = $"$CAT;{parameter.InfoAreaId};{parameter.FieldId}";
                    }
                    else
                    {
                        backupOptionsFrom = parameter.OptionsFrom;
                    }
                    ExternalCatalog catalog;
                    // A catalog is used only if it is found under that key and has at least one
                    // entry. Otherwise "options" is written as null.
                    if (backupOptionsFrom != null &&
                        externalCatalogs.TryGetValue(backupOptionsFrom, out catalog) &&
                        catalog.Entries != null && catalog.Entries.Count > 0)
                    {
                        writer.WriteArrayStart("options");
                        foreach (ExternalCatalogEntry entry in catalog.Entries)
                        {
                            writer.WriteElementStart( "option" );
                            writer.Write( "value", entry.Key );
                            writer.Write( "label", entry.Text );
                            writer.Write( "accessRights", entry.AccessRights );
                            writer.WriteElementEnd();
                        }
                        writer.WriteArrayEnd();
                    }
                    else
                    {
                        writer.WriteNull("options");
                    }
                }
                else
                {
                    // A parameter with no catalog reference also gets an explicit null.
                    writer.WriteNull("options");
                }
            }
            else
            {
                // With no catalogs supplied and no inline options, "options" is null as well.
                writer.WriteNull("options");
            }
        }

        public static void Feed( this WebConfigParameter parameter, IChannelWriter writer,
            IWebConfigurationValueService config, IDictionary<string, ExternalCatalog> externalCatalogs )
        {
            writer.WriteElementStart( "Field" );
            writer.WriteIfNotNull( "label", parameter.Label );
            writer.WriteIfNotNull( "name", parameter.Name );
            // The value is always written, and it is read under the parameter's plain name.
            writer.Write( "value", config[parameter.Name] );
            // Any type that begins with "Combo", and the "Catalog" type, are reported to the
            // reader as "Combobox". Every other type passes through unchanged.
            if (parameter.Type.StartsWith( "Combo", StringComparison.CurrentCulture ) ||
                parameter.Type == "Catalog")
            {
                writer.Write( "type", "Combobox" );
            }
            else
            {
                writer.Write( "type", parameter.Type );
            }
            parameter.WriteOptionsArray( writer, config, externalCatalogs );
            writer.WriteElementEnd();
        }

        public static void Feed( this WebConfigOption option, IChannelWriter writer )
        {
            writer.WriteElementStart( "Option" );
            writer.Write( "value", option.Value );
            string text = option.Label.GetText();
            // The label falls back in order: first the localized text, then LabelString, then the
            // option value.
            if(string.IsNullOrEmpty( text ))
            {
                text = option.LabelString.IfEmpty( option.Value );
            }
            writer.Write( "label", text );
            writer.WriteElementEnd();
        }
    }
}
