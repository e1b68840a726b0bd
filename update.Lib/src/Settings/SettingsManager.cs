/*
 * Resolves settings values across an ordered list of ISettingsProvider instances. GetValueAs
 * either sends a path to the provider whose Schema matches the path's schema prefix, or asks each
 * provider in list order and takes the first non-null answer. GetSettings<T> builds an object and
 * fills its writable public properties from the providers. SettingAttribute on the type and its
 * properties can override the section, name, parser and deserialization mode for each provider,
 * and class-typed properties are filled recursively as nested sections. Provider order sets
 * precedence, because a property filled by an earlier provider is skipped by later ones.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using update.Lib.Contracts;
using update.Lib.Contracts.Parse;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

#endregion

namespace update.Lib.Settings
{
    /// <summary>
    /// Manages settings settings providers by aggregating multiple providers
    /// into a single manager, allowing settings schema-based lookup or straight
    /// lookups in type-order.
    /// </summary>
    public class SettingsManager : ISettingsManager
    {
        #region Constants and Fields

        /// <summary>
        /// The providers for this manager.
        /// </summary>
        private readonly List<ISettingsProvider> _providers = new List<ISettingsProvider>();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the <see cref="ISettingsProvider"/> instances maintained by this
        /// manager.
        /// </summary>
        public IList<ISettingsProvider> Providers
        {
            // The live list is returned, so callers add, remove or reorder providers directly, and
            // that order decides which provider wins.
            get { return _providers; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Attempts to extract the value associated with the specified <paramref name="path"/> as
        /// the specified type.
        /// </summary>
        /// <typeparam name="T">The type of output required.</typeparam>
        /// <param name="services">The service locator to use in case any additional references are needed.</param>
        /// <param name="path">The settings path to follow.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// Returns an object read from settings corresponding to the 
        /// specified <typeparamref name="T"/>.
        /// </returns>
        public T GetValueAs<T>(IServiceLocator services, string path, T defaultValue)
        {
            // A non-null schema means the path starts with a provider prefix; otherwise every
            // provider is consulted.
            string schema = SettingsPath.GetSchema(path);
            if (schema != null)
            {
                // The prefix is cut by its length alone, so GetSchema must return exactly the
                // leading text of path for the remainder to be right.
                path = path.Substring(schema.Length);
                // Schemas are compared ordinally and case-insensitively; if several providers
                // share a schema, only the first in list order is used.
                ISettingsProvider provider = Providers.FirstOrDefault(
                    p => string.Compare(schema, p.Schema, StringComparison.OrdinalIgnoreCase) == 0);
                if (provider == null)
                {
                    // An unknown schema returns the default at once, with no fallback to the other
                    // providers.
                    return defaultValue;
                }

                object o = provider.GetValueAs(services, path, typeof (T));
                // A null from the matched provider falls through to defaultValue; a non-null
                // object that is not a T makes the cast throw InvalidCastException.
                if (o != null) return (T) o;
            }
            else
            {
                // Without a schema, providers are tried in list order and the first non-null
                // result wins.
                foreach (ISettingsProvider provider in Providers)
                {
                    object o = provider.GetValueAs(services, path, typeof (T));
                    if (o == null) continue;
                    return (T) o;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Populates an object using settings by analyzing the type for <see cref="SettingAttribute"/>
        /// instances.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="services">The services.</param>
        /// <param name="parentSection">The container section name.</param>
        /// <returns>
        /// Returns an instance of the requested object populated with values from settings.
        /// </returns>
        public T GetSettings<T>(IServiceLocator services, string parentSection = null) where T : new()
        {
            // Any property that no provider supplies keeps the value set by T's parameterless
            // constructor.
            var value = new T();
            GetSettings(services, value, parentSection);
            return value;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Populates the settings using an object.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="o">The object.</param>
        /// <param name="parentSection">The parent section.</param>
        private void GetSettings(IServiceLocator services, object o, string parentSection)
        {
            Type type = o.GetType();

            string typeName = type.Name;
            var typeAttrs = (SettingAttribute[]) type.GetCustomAttributes(typeof (SettingAttribute), false);

            PropertyInfo[] infos = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // isSet records properties already filled by an earlier provider, and propAttrsSets
            // caches each property's attributes the first time they are needed, so reflection runs
            // once per property.
            var isSet = new bool[infos.Length];
            var propAttrsSets = new SettingAttribute[infos.Length][];

            foreach (ISettingsProvider provider in _providers)
            {
                // The section starts as the type's simple name and is rebuilt for each provider,
                // because attributes can target one provider type.
                string sectionName = typeName;
                foreach (SettingAttribute typeAttr in typeAttrs)
                {
                    // An attribute without ProviderType applies to every provider; one with it
                    // applies only when the runtime type matches exactly, so subclasses do not
                    // match.
                    if (typeAttr.ProviderType != null && typeAttr.ProviderType != provider.GetType())
                    {
                        continue;
                    }

                    // If several applicable attributes set Section, the last one enumerated wins.
                    if (!string.IsNullOrEmpty(typeAttr.Section))
                    {
                        sectionName = typeAttr.Section;
                    }
                }

                for (int index = 0; index < infos.Length; index++)
                {
                    if (isSet[index]) continue;
                    PropertyInfo info = infos[index];
                    if (!info.CanWrite)
                    {
                        continue;
                    }

                    string section = sectionName;
                    string name = info.Name;
                    Type parserType = null;
                    // An attribute whose DeserializationType is Default leaves this
                    // DeserializeAsSettings value in place.
                    var deserializationType = SettingsDeserializationType.DeserializeAsSettings;

                    SettingAttribute[] propAttrs = propAttrsSets[index];
                    if (propAttrs == null)
                    {
                        propAttrs = (SettingAttribute[]) info.GetCustomAttributes(typeof (SettingAttribute), false);
                        propAttrsSets[index] = propAttrs;
                    }

                    foreach (SettingAttribute propAttr in propAttrs)
                    {
                        if (propAttr.ProviderType != null && propAttr.ProviderType != provider.GetType())
                        {
                            continue;
                        }

                        if (!string.IsNullOrEmpty(propAttr.Section))
                        {
                            section = propAttr.Section;
                        }
                        if (!string.IsNullOrEmpty(propAttr.Name))
                        {
                            name = propAttr.Name;
                        }
                        if (propAttr.ParserType != null)
                        {
                            parserType = propAttr.ParserType;
                        }
                        if (propAttr.DeserializationType != SettingsDeserializationType.Default)
                        {
                            deserializationType = propAttr.DeserializationType;
                        }
                    }

                    // With a parent section, a leading '/' marks the section as absolute: the
                    // slash is dropped and the parent ignored. For example, parent "App" with
                    // section "Db" becomes Combine("App", "Db"), but "/Db" becomes "Db". Without a
                    // parent, the '/' is kept.
                    if (parentSection != null)
                    {
                        if (!string.IsNullOrEmpty(section) && section[0] == '/')
                        {
                            section = section.Substring(1);
                        }
                        else
                        {
                            section = SettingsPath.Combine(parentSection, section);
                        }
                    }

                    Type propType = info.PropertyType;

                    object value;
                    if (parserType != null)
                    {
                        // attempt to parse the setting value
                        string parseValue = provider.GetValueAs<string>(services, SettingsPath.Combine(section, name));
                        // A missing raw string means this provider has no value, so the property
                        // stays unset and the next provider can try.
                        if (parseValue == null) continue;
                        // A new parser is created for each property and provider; a type that does
                        // not implement IParser causes the ArgumentException below.
                        var parser = Activator.CreateInstance(parserType) as IParser;
                        if (parser == null)
                        {
                            throw new ArgumentException(
                                string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Invalid parser type '{0}' specified for property '{1}' on object '{2}'.",
                                    parserType.FullName,
                                    info.Name,
                                    type.FullName));
                        }
                        value = parser.Parse(parseValue);
                    }
                    else
                    {
                        if (deserializationType == SettingsDeserializationType.DeserializeAsSettings)
                        {
                            // Classes other than string are treated as nested settings sections
                            // rather than as single values.
                            if (propType.IsClass &&
                                (!propType.IsPrimitive && (propType != typeof (string))))
                            {
                                // The nested object is only built if this provider returns a
                                // string at section/name, so the nested node must exist here.
                                if (provider.GetValueAs<string>(services, SettingsPath.Combine(section, name)) == null)
                                    continue;

                                // nested settings
                                object nvalue = Activator.CreateInstance(propType);
                                string nsection = SettingsPath.Combine(section, name);
                                // The recursive call queries all providers, not just the current
                                // one, with the nested path as its parent section.
                                GetSettings(services, nvalue, nsection);
                                value = nvalue;
                            }
                            else
                            {
                                // Strings and value types are converted directly by the provider.
                                value = provider.GetValueAs(services, SettingsPath.Combine(section, name), propType);
                                if (value == null)
                                    continue;
                            }
                            
                        }
                        // attempt to deserialize an object
                        else
                        {
                            // Other modes ask the provider to convert straight to the property
                            // type, class types included, with no recursion.
                            value = provider.GetValueAs(services, SettingsPath.Combine(section, name), propType);
                            if (value == null) continue;
                        }
                    }

                    info.SetValue(o, value, null);
                    // Marking the property as set stops later providers from overwriting it.
                    isSet[index] = true;
                }
            }
        }

        #endregion
    }
}
