/*
 * Reads the contacts-synchronization templates from a session configuration value and checks them
 * against the session's database schema. The provider fetches the XML text on every Get call and
 * deserializes it with one shared serializer. It always returns a non-null Templates array, and
 * GetTemplate builds on Get, so it parses again on each lookup. The validator first checks each
 * template on its own: its name, whether its info areas exist, whether its mapped fields exist and
 * whether each mapping has an Exchange field name. It then keeps only the valid templates whose
 * name is unique, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.ContactsSynchronization.Templates;
using update.Crm.Contracts.ContactsSynchronization.Templates.Validation;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The templates of the contacts synchronization with Exchange: the XML of the web configuration parameter
    /// "ContactsSynchronization.Templates" (a serialized <see cref="TemplatesConfiguration"/>); none when it is not set.
    /// </summary>
    [Export(typeof(IContactsSynchronizationTemplatesConfigurationProvider), Scope = "update/Session/CrmBase")]
    internal sealed class ContactsSynchronizationTemplatesConfigurationProvider : IContactsSynchronizationTemplatesConfigurationProvider
    {
        /// <summary>
        /// Public, so the same configuration key is visible outside the class.
        /// </summary>
        public const string ParameterName = "ContactsSynchronization.Templates";

        /// <summary>
        /// Built once for the type and shared by all instances, since constructing an XmlSerializer
        /// is costly.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(TemplatesConfiguration));
        private readonly IServiceLocator _services;

        public ContactsSynchronizationTemplatesConfigurationProvider(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            _services = services;
        }

        public TemplatesConfiguration Get()
        {
            // Read on each call; nothing is cached in this class.
            string xml = _services.Get<IConfigurationSession>().Configuration[ParameterName];
            // Missing, empty or whitespace-only text is not an error: it yields a configuration
            // with zero templates.
            if (string.IsNullOrWhiteSpace(xml))
            {
                return new TemplatesConfiguration { Templates = new Template[0] };
            }

            using (var reader = new StringReader(xml))
            {
                // Malformed XML makes Deserialize throw InvalidOperationException, which is not
                // caught here and reaches the caller.
                var configuration = (TemplatesConfiguration)Serializer.Deserialize(reader);
                // XML without template elements can leave Templates null; replacing it with an
                // empty array keeps the non-null guarantee that GetTemplate relies on.
                configuration.Templates = configuration.Templates ?? new Template[0];
                return configuration;
            }
        }

        /// <exception cref="ArgumentException">No template has the name.</exception>
        public Template GetTemplate(string templateName)
        {
            // Ordinal match ignoring case. When several templates share a name, the first in XML
            // order is returned, because duplicates are not rejected here. A null templateName
            // matches a template whose Name is null.
            var template = Get().Templates.FirstOrDefault(t => string.Equals(t.Name, templateName, StringComparison.OrdinalIgnoreCase));
            if (template == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The contacts synchronization template '{0}' is not configured.", templateName), "templateName");
            }

            return template;
        }
    }

    /// <summary>
    /// A template is valid when it has a name that no other template has, maps at least one info area, and each of its
    /// info areas is one of the data model with mappings of its fields to named Exchange fields. The configuration is
    /// usable when a template is valid and, unless the user may choose one, the default template is among them.
    /// </summary>
    [Export(typeof(IContactsSynchronizationTemplatesConfigurationValidator), Scope = "update/Session/CrmBase")]
    internal sealed class ContactsSynchronizationTemplatesConfigurationValidator : IContactsSynchronizationTemplatesConfigurationValidator
    {
        private readonly IServiceLocator _services;

        public ContactsSynchronizationTemplatesConfigurationValidator(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            _services = services;
        }

        public TemplatesConfigurationValidationResult Validate(TemplatesConfiguration templatesConfiguration)
        {
            if (templatesConfiguration == null)
            {
                throw new ArgumentNullException("templatesConfiguration");
            }

            // A null Templates array counts as empty, so the result is simply not usable instead
            // of throwing.
            var templates = templatesConfiguration.Templates ?? new Template[0];
            // A template is kept only if it passes its own checks and its name occurs exactly once
            // among all templates, valid or not, ignoring case. For example, two templates both
            // named "Default" are both dropped even if each is valid on its own.
            var valid = templates
                .Where(t => Validate(t).Valid && templates.Count(o => string.Equals(o.Name, t.Name, StringComparison.OrdinalIgnoreCase)) == 1)
                .ToArray();
            // With selection allowed, any valid template suffices. Otherwise DefaultTemplateName
            // must match one of the valid templates, ignoring case, so a default that names a
            // duplicate or invalid template makes the configuration unusable.
            bool usable = valid.Length > 0 &&
                (templatesConfiguration.AllowTemplateSelection || valid.Any(t => string.Equals(t.Name, templatesConfiguration.DefaultTemplateName, StringComparison.OrdinalIgnoreCase)));
            return new TemplatesConfigurationValidationResult { Usable = usable, ValidTemplates = valid };
        }

        /// <summary>
        /// Collects every problem instead of stopping at the first, so the result lists all
        /// messages for the template.
        /// </summary>
        public TemplateValidationResult Validate(Template template)
        {
            var errors = new List<string>();
            if (string.IsNullOrEmpty(template.Name))
            {
                errors.Add("The template has no name.");
            }

            // Null and empty count as one error; the loop below then runs over an empty array and
            // adds nothing more.
            if (template.InfoAreaConfigurations == null || template.InfoAreaConfigurations.Length == 0)
            {
                errors.Add("The template maps no info area.");
            }

            var schema = _services.Get<IDatabaseSchema>();
            foreach (var infoAreaConfiguration in template.InfoAreaConfigurations ?? new InfoAreaConfiguration[0])
            {
                // An unknown info area adds one error and skips its mappings, since its fields
                // cannot be looked up.
                if (!schema.InfoAreaIds.Contains(infoAreaConfiguration.InfoArea))
                {
                    errors.Add(string.Format(CultureInfo.InvariantCulture, "The info area '{0}' does not exist.", infoAreaConfiguration.InfoArea));
                    continue;
                }

                var infoArea = schema[infoAreaConfiguration.InfoArea];
                foreach (var mapping in infoAreaConfiguration.Mappings ?? new FieldMapping[0])
                {
                    // Field names compare case-sensitively here, unlike template names.
                    if (!infoArea.Fields.Any(f => string.Equals(f.Name, mapping.CRMFieldName, StringComparison.Ordinal)))
                    {
                        errors.Add(string.Format(CultureInfo.InvariantCulture, "The info area '{0}' has no field '{1}'.", infoAreaConfiguration.InfoArea, mapping.CRMFieldName));
                    }

                    // Both checks run for each mapping, so one mapping can add two errors.
                    if (mapping.ExchangeField == null || string.IsNullOrEmpty(mapping.ExchangeField.Name))
                    {
                        errors.Add(string.Format(CultureInfo.InvariantCulture, "The field '{0}' is mapped to no Exchange field.", mapping.CRMFieldName));
                    }
                }
            }

            // Valid exactly when no message was collected.
            return new TemplateValidationResult { Valid = errors.Count == 0, ErrorMessages = errors.ToArray() };
        }
    }
}
