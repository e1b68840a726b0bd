using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Units;
using TextGroup = update.Configuration.Contracts.TextGroup;
using TextGroupEntity = update.Configuration.Entities.TextGroup;
using LanguageText = update.Configuration.Contracts.LanguageText;

namespace update.Configuration.Lib
{
    /// <summary>TextTools Class</summary>
    public static class TextTools
    {
        #region Constants

        /// <summary>Text identifier prefix</summary>
        public const String TextIdPrefix = "TXT_";

        #endregion

        #region Fields

        //
        // Private constant member variables
        //

        private static readonly EntityLookupOptions<TextGroupEntity> _defaultTextGroupEntityLookupOptions = new EntityLookupOptions<TextGroupEntity>(EntityLookupScope.ThisOrParentConfiguration, CachePolicy.UseCache);

        #endregion

        #region Methods

        //
        // Public methods
        //

        /// <summary>Returns the appropriate localized text for the specified text identifier.</summary>
        /// <param name="config">The config.</param>
        /// <param name="textId">The text identifier.</param>
        /// <returns>A System.String.</returns>
        public static String GetString(IConfiguration config, String textId)
        {
            // Text ids have the form "TXT_<group>_<index>"; anything else yields null rather than
            // an exception.
            String groupName;
            Int32 index;

            if (!TryParseTextId(textId, out groupName, out index))
            {
                return null;
            }

            // Uses the configuration's own language; the overload below takes an explicit one.
            return GetString(config, groupName, index, config.Language);
        }

        /// <summary>
        /// Returns the appropriate localized text for the specified text identifier if the text exists in
        /// Text Management for the language specified, otherwise returns the appropriate localized text for the
        /// specified text identifier in the default language.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="textId">The text identifier.</param>
        /// <param name="crmLanguage">The CRM language to use.</param>
        /// <returns></returns>
        public static String GetString(IConfiguration config, String textId, LanguageUid crmLanguage)
        {
            String groupName;
            Int32 index;

            if (!TryParseTextId(textId, out groupName, out index))
            {
                return null;
            }

            return GetString(config, groupName, index, crmLanguage);
        }

        /// <summary>
        ///  Returns the appropriate localized text for the specified text group name and text index.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="textGroupName">Name of the text group.</param>
        /// <param name="textIndex">Index of the text.</param>
        /// <returns></returns>
        public static String GetString(this IConfiguration config, String textGroupName, Int32 textIndex)
        {
            return GetString(config, textGroupName, textIndex, config.Language);
        }

        /// <summary> Returns the appropriate localized text for the specified text group name and text index.</summary>
        /// <param name="config">The configuration.</param>
        /// <param name="textGroupName">Name of the text group.</param>
        /// <param name="textIndex">Index of the text.</param>
        /// <param name="crmLanguage">The CRM language to use.</param>
        /// <returns></returns>
        public static String GetString(IConfiguration config, String textGroupName, Int32 textIndex, LanguageUid crmLanguage)
        {
            // The language is converted to its numeric id here, and TryGetText applies the
            // fallback chain and then the default text.
            return TryGetText(config, textGroupName, textIndex, LanguageCache.Current.ToLanguageId(crmLanguage));
        }

        /// <summary>Returns the specified text group populated with its respective text entries and texts.</summary>
        /// <param name="config">The configuration.</param>
        /// <param name="textGroupName">Name of the text group.</param>
        /// <returns>A TextGroup.</returns>
        public static TextGroup GetTextGroup(IConfiguration config, String textGroupName)
        {
            return GetTextGroup(config, textGroupName, config.Language);
        }

        /// <summary>Returns the specified text group populated with its respective text entries and texts.</summary>
        /// <param name="config">The configuration.</param>
        /// <param name="textGroupName">Name of the text group.</param>
        /// <param name="crmLanguage">The CRM language to use.</param>
        /// <returns>A TextGroup.</returns>
        [CanBeNull]
        public static TextGroup GetTextGroup(IConfiguration config, String textGroupName, LanguageUid crmLanguage)
        {
            // Only the concrete Configuration type carries the entity caches; any other
            // IConfiguration throws on this cast.
            Configuration cfg = (Configuration) config;

            // Is this the number of a text group?
            if (textGroupName[0] == '#')
            {
                // A leading '#' means the rest is a numeric group id, e.g. "#42" looks up id 42. A
                // non-numeric suffix throws FormatException, and an empty name throws before this
                // on textGroupName[0].
                Int32 textGroupId = Int32.Parse(textGroupName.Substring(1), CultureInfo.CurrentCulture);
                TextGroupEntity textGroupEntity;
                if (!EntityHierarchy.TryGetById(cfg, textGroupId, _defaultTextGroupEntityLookupOptions, out textGroupEntity))
                {
                    return null;
                }

                TextUsageLogger.Log(textGroupEntity);
                // A group found by id is built alone; it is not merged with groups of the same
                // name elsewhere in the hierarchy.
                return BuildTextGroup(cfg, textGroupEntity, crmLanguage);
            }
            else
            {
                // The text groups are reversed so that the inherited texts of the parent configurations
                // come first and the texts of the closer configurations are appended to them.
                var textGroupEntities = EntityHierarchy.GetEntities(cfg, textGroupName, _defaultTextGroupEntityLookupOptions).Reverse().ToList();
                if (textGroupEntities.Count > 0)
                {
                    // After the reversal, index 0 is the group from the most distant
                    // configuration, so that is the one logged.
                    TextUsageLogger.Log(textGroupEntities[0]);
                }
                
                // With no matching groups this returns null, which is why the method is marked
                // CanBeNull.
                return BuildConcatenatedTextGroup(cfg, textGroupEntities, crmLanguage);
            }
        }

        /// <summary>
        ///  Returns all text groups for all channels in the hierarchy, populated with its respective text entries and texts.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns></returns>
        public static IEnumerable<TextGroup> GetTextGroups(IConfiguration config)
        {
            return GetTextGroups(config, config.Language);
        }

        /// <summary>
        ///  Returns all text groups for all channels in the hierarchy, populated with its respective text entries and texts.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="crmLanguage">The CRM language to use.</param>
        /// <returns></returns>
        public static IEnumerable<TextGroup> GetTextGroups(IConfiguration config, LanguageUid crmLanguage)
        {
            return GetTextGroups(config, null, crmLanguage);
        }

// ReSharper disable RedundantNameQualifier
        /// <summary>
        ///  Returns the text groups with the specified names for all channels in the hierarchy, populated with their respective text entries and texts.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="textGroupNames">Name of the text groups. Can be null.</param>
        /// <returns></returns>
        public static IEnumerable<TextGroup> GetTextGroups(IConfiguration config, String[] textGroupNames)
        {
            return GetTextGroups(config, textGroupNames, config.Language);
        }
// ReSharper restore RedundantNameQualifier

        /// <summary>
        ///  Returns the text groups with the specified names for all channels in the hierarchy, populated with their respective text entries and texts.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="textGroupNames">Name of the text groups. Can be null.</param>
        /// <param name="crmLanguage">The CRM language to use.</param>
        /// <returns></returns>
// ReSharper disable RedundantNameQualifier
        public static IEnumerable<TextGroup> GetTextGroups(IConfiguration config, String[] textGroupNames, LanguageUid crmLanguage)
        {
            // Get all text groups in the hierarchy?
            if (textGroupNames == null)
            {
                Configuration cfg = (Configuration) config;
                // A null name list means every group in this configuration and its parents; groups
                // sharing a name come back separately, not merged.
                IEnumerable<TextGroupEntity> textGroups = EntityHierarchy.GetEntities(cfg, _defaultTextGroupEntityLookupOptions);
                foreach (TextGroupEntity textGroup in textGroups)
                {
                    TextUsageLogger.Log(textGroup);
                    // This is an iterator, so lookups and usage logging only run as the caller
                    // enumerates.
                    yield return BuildTextGroup(cfg, textGroup, crmLanguage);
                }
                yield break;
            }

            foreach (String textGroupName in textGroupNames)
            {
                // Named groups go through GetTextGroup, so each can be null and names with '#' are
                // treated as ids.
                yield return GetTextGroup(config, textGroupName, crmLanguage);
            }
        }
// ReSharper restore RedundantNameQualifier

        /// <summary>Attempts to parse the text id as a text group name and text index.</summary>
        /// <param name="name">The name.</param>
        /// <param name="textGroupName">Name of the text group.</param>
        /// <param name="textIndex">Index of the text.</param>
        /// <returns>true if success.</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        public static Boolean TryParseTextId(String name, out String textGroupName, out Int32 textIndex)
        {
            textGroupName = null;
            textIndex = 0;

            // A null name throws here rather than returning false.
            if (!name.StartsWith(TextIdPrefix, StringComparison.CurrentCulture))
            {
                return false;
            }
            Int32 index = TextIdPrefix.Length;

            // The last underscore splits group from index, so group names may contain underscores.
            // For "TXT_MY_GROUP_3" the group is "MY_GROUP" and the index is 3.
            Int32 seperatorIndex = name.LastIndexOf('_');
            // The prefix's own underscore also counts, so "TXT_5" gives an empty group name with
            // index 5.
            if (seperatorIndex < 0 || seperatorIndex == name.Length - 1)
            {
                return false;
            }

            // Uses the current culture; a sign such as "-1" is accepted, so the index can be
            // negative.
            if (!Int32.TryParse(name.Substring(seperatorIndex + 1), out textIndex))
            {
                return false;
            }

            textGroupName = name.Substring(index, seperatorIndex - index);
            return true;
        }

        /// <summary>Converts a text entry to a text identifier.</summary>
        /// <param name="config">The configuration.</param>
        /// <param name="text">The text.</param>
        /// <returns>A String.</returns>
        public static String TextEntryToTextId(this IConfiguration config, TextEntry text)
        {
            if (text == null)
            {
                return null;
            }

            TextGroupEntity textGroup;
            if (!EntityHierarchy.TryGetById(((Configuration) config), text.TextUid.TextGroupId, _defaultTextGroupEntityLookupOptions, out textGroup))
            {
                return null;
            }

            // Builds the inverse of TryParseTextId, e.g. group "Main" with id 7 becomes
            // "TXT_Main_7".
            return String.Format(CultureInfo.InvariantCulture, "{0}{1}_{2}", TextIdPrefix, textGroup.Name, text.TextUid.TextId);
        }

        //
        // Internal methods
        //

        internal static String TryGetText(IConfiguration config, String textGroupName, Int32 textId, Int32 languageId)
        {
            var textGroupText = TryGetText(config, textGroupName, textId);
            if (textGroupText == null)
            {
                return null;
            }

            return TryGetTextForLanguage(textGroupText, languageId);
        }

        internal static String TryGetText(IConfiguration config, Int32 textGroupId, Int32 textId, Int32 languageId)
        {
            var textGroupText = TryGetText(config, textGroupId, textId);
            if (textGroupText == null)
            {
                return null;
            }

            return TryGetTextForLanguage(textGroupText, languageId);
        }

        internal static TextGroupText TryGetText(IConfiguration config, String textGroupName, Int32 textIndex)
        {
            // Configurations are visited from this one towards the root, so the closest group that
            // holds the index wins.
            foreach (var cfg in EntityHierarchy.GetConfigurations(config, _defaultTextGroupEntityLookupOptions.Scope))
            {
                TextGroupEntity textGroup;
                // Each level is searched on its own so a group lacking this index lets the search
                // go on to the parent.
                if (!EntityHierarchy.TryGetByName(cfg, textGroupName, new EntityLookupOptions<TextGroupEntity>(EntityLookupScope.ThisConfigurationOnly), out textGroup))
                {
                    continue;
                }

                var text = textGroup.TryGetText(textIndex);
                if (text != null)
                {
                    TextUsageLogger.Log(text, textGroup);

                    // Try to get a potential custom text overriding the standard text
                    var customText = TryGetCustomText(config, textGroup, text.Id);
                    // A custom text, when present, replaces the standard text as a whole,
                    // including its default text and languages.
                    return (customText != null) ? customText : text;
                }
            }

            return null;
        }

        internal static TextGroupText TryGetText(IConfiguration config, Int32 textGroupId, Int32 textIndex)
        {
            foreach (var cfg in EntityHierarchy.GetConfigurations(config, _defaultTextGroupEntityLookupOptions.Scope))
            {
                TextGroupEntity textGroup;
                if (!EntityHierarchy.TryGetById(cfg, textGroupId, new EntityLookupOptions<TextGroupEntity>(EntityLookupScope.ThisConfigurationOnly), out textGroup))
                {
                    continue;
                }

                var text = textGroup.TryGetText(textIndex);
                if (text != null)
                {
                    TextUsageLogger.Log(text, textGroup);

                    // Try to get a potential custom text overriding the standard text
                    var customText = TryGetCustomText(config, textGroup, text.Id);
                    return (customText != null) ? customText : text;
                }
            }

            return null;
        }

        internal static TextEntry BuildTextEntry(this IConfiguration config, Int32 textGroupId, Int32 textIndex)
        {
            // Negative ids or indexes and a null configuration mean "no text", not an error.
            if (textGroupId < 0 || textIndex < 0 || config == null)
            {
                return null;
            }

            var textGroupText = TryGetText(config, textGroupId, textIndex);
            if (textGroupText == null)
            {
                return null;
            }

            // With caches disabled, -1 matches no language and the fallback step is skipped, so
            // the default text is used.
            Int32 languageId = -1;
            if (!ConfigurationApplication.Current.DisableCaches)
            {
                languageId = config.LanguageId;
            }

            TextEntry textEntry = new TextEntry
            {
                Meaning = textGroupText.Meaning,
                TextUid = TextUid.From(textGroupText.TextGroupId, textGroupText.Index),
                Text = TryGetTextForLanguage(textGroupText, languageId),
            };
            // Marks the entry as a Text unit of this configuration, based on the resolved text.
            UnitTools.Init(textEntry, config, UnitType.Text, textGroupText);
            return textEntry;
        }

        internal static TextEntry BuildTextEntry(this IConfiguration config, String textGroupName, Int32 textIndex)
        {
            if (textGroupName == null || textIndex < 0)
            {
                return null;
            }
            var textGroupText = TryGetText(config, textGroupName, textIndex);
            if (textGroupText == null)
            {
                return null;
            }

            Int32 languageId = -1;
            if (!ConfigurationApplication.Current.DisableCaches)
            {
                languageId = config.LanguageId;
            }

            TextEntry textEntry = new TextEntry
            {
                Meaning = textGroupText.Meaning,
                TextUid = TextUid.From(textGroupText.TextGroupId, textGroupText.Index),
                Text = TryGetTextForLanguage(textGroupText, languageId),
            };
            UnitTools.Init(textEntry, config, UnitType.Text, textGroupText);
            return textEntry;
        }

        internal static TextEntry CreateTextEntry(IDatabaseConnection connection, IConfiguration config, TextEntry textEntry, String textGroupName)
        {
            // A unit name on the entry wins over the group name passed in.
            textGroupName = textEntry.UnitName ?? textGroupName;
            if (String.IsNullOrEmpty(textGroupName))
            {
                throw new InvalidOperationException("Failed to create configuration entity! Unable to create text because no text group name has been specified.");
            }

            TextGroupDao textGroupDao = DaoTools.CreateDao<TextGroupDao>(connection);
            // The group is looked up in the whole hierarchy but, when missing, it is created in
            // this configuration only.
            TextGroupEntity textGroup = textGroupDao.ReadByName(config.Hierarchy, textGroupName);
            if (textGroup == null)
            {
                textGroup = textGroupDao.Create(new TextGroupEntity {ConfigId = config.Id, VerticalId = config.VerticalId, Name = textGroupName});
            }

            TextGroupText newText = new TextGroupText
            {
                TextGroupId = textGroup.Id,
                Meaning = textEntry.Meaning,
                DefaultText = textEntry.Text,
                ConfigId = config.Id,
                VerticalId = config.Vertical
            };
            newText = textGroupDao.AddText(newText);
            // The index is assigned by the store, so the caller's entry gets its identifier only
            // after AddText.
            textEntry.TextUid = TextUid.From(newText.TextGroupId, newText.Index);
            return textEntry;
        }

        //
        // Private methods
        //

        private static String TryGetTextForLanguage(TextGroupText text, Int32 languageId)
        {
            if (text == null)
            {
                return null;
            }

            // Does the language map directly to a language?
            if (text.ContainsLanguage(languageId))
            {
                return text.GetTextForLanguage(languageId);
            }

            // Disable caching? -> Return default text.
            if (ConfigurationApplication.Current.DisableCaches)
            {
                return text.DefaultText;
            }

            // Try to find a fallback language.
            foreach (Int32 fallbackLanguageId in LanguageCache.Current.FindLanguageFallbackIds(languageId))
            {
                if (text.ContainsLanguage(fallbackLanguageId))
                {
                    return text.GetTextForLanguage(fallbackLanguageId);
                }
            }

            // No fallback exists. -> Return default text.
            return text.DefaultText;
        }

        private static TextGroupText TryGetCustomText(IConfiguration config, IEntity textGroup, Int32 textId)
        {
            // With caches disabled, the override is read straight from the database for each text.
            if (ConfigurationApplication.Current.DisableCaches)
            {
                using (IDatabaseConnection connection = Database.OpenConnection())
                {
                    TextGroupCustomTextDao textGroupCustomTextDao = new TextGroupCustomTextDao {Connection = connection};
                    TextGroupCustomText textGroupCustomText = textGroupCustomTextDao.Read(config.Hierarchy, textId);
                    if (textGroupCustomText != null)
                    {
                        return new TextGroupText
                        {
                            Name = textGroupCustomText.Name,
                            ConfigId = textGroupCustomText.ConfigId,
                            Id = textGroupCustomText.TextId,
                            Index = textGroupCustomText.Index,
                            Meaning = textGroupCustomText.Meaning,
                            TextGroupId = textGroupCustomText.TextGroupId,
                            DefaultText = textGroupCustomText.Text,
                        };
                    }
                }
                return null;
            }

            // Overrides are searched from this configuration towards the root; the closest one
            // wins.
            foreach (Configuration cfg in Configuration.ChainToRootSkipDummy(config).OfType<Configuration>())
            {
                TextGroupText textGroupCustomText;
                if (cfg.GetEntityCache<TextGroupEntity, TextGroupCache>().CustomTexts.TryGetValue(textId, out textGroupCustomText))
                {
                    return textGroupCustomText;
                }

                // The loop stops once it reaches the configuration that owns the group.
                if (config.Id == textGroup.ConfigId)
                {
                    break;
                }
            }

            return null;
        }

        private static TextGroup BuildTextGroup(IConfiguration config, TextGroupEntity textGroupEntity, LanguageUid crmLanguage)
        {
            TextGroup textGroup = new TextGroup();
            UnitTools.Init(textGroup, config, UnitType.TextGroup, textGroupEntity.Id, textGroupEntity.Name, String.Empty, textGroupEntity.ConfigId);
            textGroup.Name = textGroupEntity.Name;
            // Stays null when the group has no texts, so callers see null rather than an empty
            // array.
            textGroup.Texts = null;

            Int32 textCount = (textGroupEntity.Texts != null) ? textGroupEntity.Texts.Count : 0;
            if (textCount <= 0)
            {
                return textGroup;
            }

            Int32 languageId = -1;
            IEnumerable<Int32> languageIdFallbacks = new Int32[0];
            ICollection<Language> languages = null;
            // With caches disabled, no language data is used and every entry gets only its default
            // text.
            if (!ConfigurationApplication.Current.DisableCaches)
            {
                LanguageCache languageCache = LanguageCache.Current;

                // Language specified?
                if (crmLanguage.IsValid)
                {
                    Language language = languageCache.TryGetLanguage(crmLanguage);
                    if (language == null)
                    {
                        #pragma warning disable 612
                        // An unknown language throws here, while the merged build below ignores it
                        // and falls back to default texts.
                        throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Invalid language '{0}'.", crmLanguage));
                        #pragma warning restore 612
                    }

                    languageId = language.Id;
                    languageIdFallbacks = languageCache.FindLanguageFallbackIds(languageId);
                }
                else
                {
                    // With no language given, each entry carries the text of every known language.
                    languages = languageCache.Entities;
                }
            }

            textGroup.Texts = new TextEntry[textCount];
            for (Int32 index = 0; index < textCount; index++)
            {
                // Missing indexes leave null slots, so the array length always equals the entity's
                // text count.
                TextGroupText text = textGroupEntity.TryGetText(index);
                if (text == null)
                {
                    continue;
                }

                // Try to get a potential custom text overriding the standard text
                var customText = TryGetCustomText(config, textGroupEntity, text.Id);
                if (customText != null)
                {
                    text = customText;
                }

                TextEntry textEntry = new TextEntry
                {
                    UnitId = text.Id,
                    ConfigurationId = text.ConfigId,
                    TextUid = TextUid.From(textGroupEntity.Id, text.Index),
                    Meaning = text.Meaning,
                };
                if (languageId >= 0)
                {
                    textEntry.Text = text.GetTextForLanguage(languageId, languageIdFallbacks);
                    textEntry.LanguageTexts = null;
                }
                else if (languages != null && !ConfigurationApplication.Current.DisableCaches)
                {
                    textEntry.Text = text.DefaultText;
                    textEntry.LanguageTexts = new LanguageText[languages.Count];

                    Int32 i2 = 0;
                    foreach (Language language in languages)
                    {
                        LanguageText languageText = new LanguageText
                        {
                            CrmLanguage = language.CrmLanguage,
                            Text = text.GetTextForLanguage(language.Id, LanguageCache.Current.FindLanguageFallbackIds(language.Id)),
                        };
                        textEntry.LanguageTexts[i2++] = languageText;
                    }
                }
                else
                {
                    textEntry.Text = text.DefaultText;
                    textEntry.LanguageTexts = null;
                }
                // Slot positions follow the entity's indexes, not the count of texts found.
                textGroup.Texts[index] = textEntry;
            }
            return textGroup;
        }

        private static TextGroup BuildConcatenatedTextGroup(IConfiguration config, IEnumerable<TextGroupEntity> textGroupEntities, LanguageUid crmLanguage)
        {
            TextGroup textGroup = null;
            foreach (TextGroupEntity textGroupEntity in textGroupEntities)
            {
                // Each group is added on top of the result so far; the first one sets the id, name
                // and owning configuration.
                textGroup = BuildConcatenatedTextGroup(config, textGroupEntity, crmLanguage, textGroup);
            }
            return textGroup;
        }

        private static TextGroup BuildConcatenatedTextGroup(IConfiguration config, TextGroupEntity textGroupEntity, LanguageUid crmLanguage, TextGroup textGroup)
        {
            if (textGroup == null)
            {
                textGroup = new TextGroup();
                UnitTools.Init(textGroup, config, UnitType.TextGroup, textGroupEntity.Id, textGroupEntity.Name, String.Empty, textGroupEntity.ConfigId);
                textGroup.Name = textGroupEntity.Name;
                textGroup.Texts = null;
            }

            Int32 textCount = (textGroupEntity.Texts != null) ? textGroupEntity.Texts.Count : 0;
            if (textCount <= 0)
            { 
                return textGroup;
            }

            Int32 languageId = -1;
            IEnumerable<Int32> languageIdFallbacks = new Int32[0];
            ICollection<Language> languages = null;
            if (!ConfigurationApplication.Current.DisableCaches)
            {
                LanguageCache languageCache = LanguageCache.Current;

                // Language specified?
                if (crmLanguage.IsValid)
                {
                    Language language = languageCache.TryGetLanguage(crmLanguage);
                    // Unlike BuildTextGroup, an unknown language does not throw; default texts are
                    // used.
                    if (language != null)
                    {
                        languageId = language.Id;
                        languageIdFallbacks = languageCache.FindLanguageFallbackIds(languageId);
                    }
                }
                else
                {
                    languages = languageCache.Entities;
                }
            }

            TextEntry[] texts = new TextEntry[textCount];
            for (Int32 index = 0; index < textCount; index++)
            {
                TextGroupText text = textGroupEntity.TryGetText(index);
                if (text == null)
                {
                    continue;
                }

                // Try to get a potential custom text overriding the standard text
                var customText = TryGetCustomText(config, textGroupEntity, text.Id);
                if (customText != null)
                {
                    text = customText;
                }

                TextEntry textEntry = new TextEntry
                {
                    UnitType = UnitType.Text,
                    UnitId = text.Id,
                    ConfigurationId = text.ConfigId,
                    TextUid = TextUid.From(textGroupEntity.Id, text.Index),
                    Meaning = text.Meaning,
                };
                if (languageId >= 0)
                {
                    textEntry.Text = text.GetTextForLanguage(languageId, languageIdFallbacks);
                    textEntry.LanguageTexts = null;
                }
                else if (languages != null && !ConfigurationApplication.Current.DisableCaches)
                {
                    textEntry.Text = text.DefaultText;
                    textEntry.LanguageTexts = new LanguageText[languages.Count];

                    Int32 i2 = 0;
                    foreach (Language language in languages)
                    {
                        LanguageText languageText = new LanguageText
                        {
                            CrmLanguage = language.CrmLanguage,
                            Text = text.GetTextForLanguage(language.Id, LanguageCache.Current.FindLanguageFallbackIds(language.Id)),
                        };
                        textEntry.LanguageTexts[i2++] = languageText;
                    }
                }
                else
                {
                    textEntry.Text = text.DefaultText;
                    textEntry.LanguageTexts = null;
                }
                texts[index] = textEntry;
            }

            //
            // If this text group was already built, just append the texts to the existing texts
            //

            if (textGroup.Texts == null)
            {
                // The first group with texts provides the array as is.
                textGroup.Texts = texts;
            }
            else if (texts.Length > 0)
            {
                TextEntry[] newTexts = textGroup.Texts;
                Int32 insertIndex = newTexts.Length;
                // Later groups are appended, so an entry's array position is not its text index;
                // use TextUid for that.
                Array.Resize(ref newTexts, insertIndex + texts.Length);
                Array.Copy(texts, 0, newTexts, insertIndex, texts.Length);
                textGroup.Texts = newTexts;
            }
            return textGroup;
        }
        #endregion
    }
}
