/*
 * Reads and writes per-configuration custom texts, which are portal_text_custom rows joined to
 * their text group entry. It can read them for one configuration, along a configuration hierarchy,
 * or by text id alone. Copy, Delete and Update each check permissions, run their statements inside
 * one transaction, and write a unit-history entry against the owning text group after its ConfigId
 * is set to the configuration being changed. Copy and Update first check the target configuration
 * with AssertConfig, and Update also requires the text group through AssertTextGroup. All three
 * read methods run ConvertPlaceholders on the collection before returning it.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Lib;
using update.Lib.Extensions;
using update.Lib.Contracts;
using TextGroup = update.Configuration.Entities.TextGroup;
using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;

namespace update.Configuration.Dao
{
    [Export(typeof (Contracts.IFindDao<TextGroupCustomText>), Scope = ExportScope.Transient)]
    internal class TextGroupCustomTextDao : SimpleDaoBase<TextGroupCustomText>
    {
        /// <summary>
        /// Language id used for the default text. Copy stores portal_text.default_text under it,
        /// read methods use it when no language is given, and Update's history text treats any
        /// negative LanguageId as the default text.
        /// </summary>
        private const int DefaultTextLanguageId = -1;

        /// <summary>
        /// Only the configuration id filters rows here; the vertical id is not used. Results are
        /// ordered by text group, entry number and language, and every language row of every custom
        /// text in that configuration is returned.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<TextGroupCustomText> Find(IConfigAndVerticalId configAndVertical)
        {
            var writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
            Entities.EntityDataTools.Read<TextGroupCustomText>(
                Connection.ExecuteQuery(@"SELECT tge.textgroupid, tge.nr, tc.text, tc.langid, tc.textid, tc.configid, tc.is_sealed, tc.meaning 
FROM portal_textgroup_entry tge, portal_text_custom tc 
WHERE tge.textid = tc.textid 
AND tc.configid = ? 
ORDER BY tge.textgroupid, tge.nr, langid", configAndVertical.ConfigId), writer);

            var customTexts = writer.GetRootCollectionOrEmpty<TextGroupCustomText>();
            customTexts.ConvertPlaceholders();
            return customTexts;
        }


        /// <summary>
        /// Looks in every configuration the hierarchy's IN clause covers for one text and one
        /// language (the default text unless langId is given). Rows are ordered by configid
        /// descending, so FirstOrDefault yields the row with the highest matching configid, or null
        /// when none match.
        /// </summary>
        public TextGroupCustomText Read(IConfigIdHierarchy hierarchy, int textId, int langId = DefaultTextLanguageId)
        {
            var writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
            Entities.EntityDataTools.Read<TextGroupCustomText>(
                Connection.ExecuteQuery(@"SELECT tge.textgroupid, tge.nr, tc.text, tc.langid, tc.textid, tc.configid, tc.is_sealed, tc.meaning 
FROM portal_textgroup_entry tge, portal_text_custom tc
WHERE tge.textid = tc.textid 
AND tc.configid IN " + Data.Sql.InClause(hierarchy)+@"
AND tge.textid = ?
AND tc.langid = ?
ORDER BY tc.configid DESC", textId, langId), writer);

            var customTexts = writer.GetRootCollectionOrEmpty<TextGroupCustomText>();
            customTexts.ConvertPlaceholders();
            return customTexts.FirstOrDefault();
        }

        /// <summary>
        /// Same lookup as Read but across all configurations, so the row with the highest configid
        /// holding this text and language wins; null when there is none.
        /// </summary>
        public TextGroupCustomText ReadById(int textId, int langId = DefaultTextLanguageId)
        {
            var writer = Entities.EntityWriterProvider.Default.CreateEntityWriter();
            Entities.EntityDataTools.Read<TextGroupCustomText>(
                Connection.ExecuteQuery(@"SELECT tge.textgroupid, tge.nr, tc.text, tc.langid, tc.textid, tc.configid, tc.is_sealed, tc.meaning 
FROM portal_textgroup_entry tge, portal_text_custom tc
WHERE tge.textid = tc.textid
AND tge.textid = ?
AND tc.langid = ?
ORDER BY tc.configid DESC", textId, langId), writer);

            var customTexts = writer.GetRootCollectionOrEmpty<TextGroupCustomText>();
            customTexts.ConvertPlaceholders();
            return customTexts.FirstOrDefault();
        }
        /// <summary>
        /// Gives the hierarchy's target configuration its own copy of a custom text in all
        /// languages. The source is the highest configid in the hierarchy that already has the
        /// text, or the base texts when no configuration has it. Nothing is copied if that highest
        /// configid is the target itself.
        /// </summary>
        public void Copy(IConfigAndVerticalIdHierarchy hierarchy, int textId, UnitHistoryInfo historyInfo = null)
        {
            Security.Permission.DemandCopyAccess(typeof(TextGroupCustomText));
            Security.Permission.DemandCreateAccess(hierarchy);

            int targetConfigId = hierarchy.ConfigId;

            // Runs before the transaction, so a missing or root target configuration throws before
            // anything is written.
            AssertConfig(targetConfigId);

            TextGroupDao textGroupDao = DaoTools.CreateDao<TextGroupDao>(Connection);
            TextGroup currentTextGroup = textGroupDao.ReadByTextId(textId);
            // The text group is required both for the history entry and as the clone source;
            // without it the copy is refused before the transaction starts.
            if (currentTextGroup == null)
            {
                throw new ConfigurationUnitNotFoundException(
                    "Failed to copy custom text! The text group of the source text was not found!");
            }

            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                // -1 marks "no custom text found in the hierarchy" and sends the copy down the
                // seeding branch below.
                int currentConfigId = -1;
                string query = "SELECT textid, configid FROM portal_text_custom WHERE textid = ? AND configid IN " +
                               Data.Sql.InClause(hierarchy) +
                               " ORDER BY configid DESC";

                using (DataTable table = Connection.ExecuteQuery(query, textId))
                {
                    if (!table.IsEmpty())
                    {
                        // With configid ordered descending, the first row holds the highest
                        // configid. For example, if the covered configs 1 and 5 hold the text,
                        // currentConfigId becomes 5.
                        currentConfigId = table.Rows[0].GetInt32("configid");
                    }
                }

                // The target already owns the text, so the method leaves the using block without
                // Commit; no statement has run, so nothing needs keeping.
                if (currentConfigId == targetConfigId)
                {
                    return;
                }

                if (currentConfigId < 0)
                {
                    // Seeding from base texts: first the default text from portal_text under
                    // language -1, keeping its meaning and is_sealed.
                    Connection.ExecuteStatement(
                        @"INSERT INTO portal_text_custom (textid, langid, configid, text, meaning, is_sealed) SELECT textid, ?, ?, default_text, meaning, is_sealed FROM portal_text WHERE textid = ?",
                        DefaultTextLanguageId, targetConfigId, textId);

                    // Then one row per portal_text_lang language, each with meaning null and
                    // is_sealed 0, so only the default-language row carries those values.
                    Connection.ExecuteStatement(
                        @"INSERT INTO portal_text_custom (textid, langid, configid, text, meaning, is_sealed) SELECT textid, langid, ?, text, null, 0 FROM portal_text_lang WHERE textid = ?",
                        targetConfigId, textId);
                }
                else
                {
                    // Copies every language row of the source configuration into the target,
                    // keeping meaning and is_sealed unchanged.
                    Connection.ExecuteStatement(
                        @"INSERT INTO portal_text_custom (textid, langid, configid, text, meaning ,is_sealed) SELECT textid, langid, ?, text, meaning, is_sealed FROM portal_text_custom WHERE textid = ? AND configid = ?", targetConfigId, textId, currentConfigId);

                    // Makes the "before" side of the history entry point at the source
                    // configuration. In the seeding branch it keeps the ConfigId that ReadByTextId
                    // returned.
                    currentTextGroup.ConfigId = currentConfigId;
                }

                // Cloned so the "after" text group can carry the target ConfigId while
                // currentTextGroup keeps the source one.
                var newTextGroup = (TextGroup)currentTextGroup.Clone();
                var configurationDao = new ConfigurationInfoDao
                {
                    Connection = Connection
                };

                // Configuration names are read only to build the default history text below.
                var currentInfo = configurationDao.ReadById(currentTextGroup.ConfigId);
                var newInfo = configurationDao.ReadById(targetConfigId);
                newTextGroup.ConfigId = targetConfigId;

                var currentText = textGroupDao.ReadTextByTextId(textId);
                // The history entry records the change from currentTextGroup to newTextGroup. The
                // default message quotes the default text shortened with Ellipses(20), and names
                // the source and target configurations.
                UnitHistory.Writer.Write(Connection, UnitModificationMode.Update, newTextGroup, currentTextGroup,
                    historyInfo ?? new UnitHistoryInfo
                    {
                        Text =
                            string.Format(CultureInfo.InvariantCulture, "Copied text \"{0}\" (all languages) from {1} to {2}",
                                currentText != null ? currentText.DefaultText.Ellipses(20) : string.Empty,
                                currentInfo.Name ?? string.Empty, newInfo.Name ?? string.Empty)
                    });

                transaction.Commit();
            }
        }

       /// <summary>
       /// Removes every language row of a text from exactly one configuration. History is written
       /// only when at least one row was deleted and the text group exists; the transaction is
       /// committed either way.
       /// </summary>
       public void Delete(IConfigId config, int textId, UnitHistoryInfo historyInfo = null)
        {
            Security.Permission.DemandDeleteAccess(typeof(TextGroupCustomText));
            Security.Permission.DemandDeleteAccess(config);

            int configId = config.ConfigId;

            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                if (Connection.ExecuteStatement("DELETE FROM PORTAL_TEXT_CUSTOM WHERE textid = ? AND configid = ?", textId, configId) > 0)
                {
                    var textGroupDao = DaoTools.CreateDao<TextGroupDao>(Connection);
                    TextGroup currentTextGroup = textGroupDao.ReadByTextId(textId);
                    if (currentTextGroup != null)
                    {
                        // Points the logged text group at the configuration the text was removed
                        // from. Writer.Write gets null as the second text group here, where Copy
                        // passes the previous state.
                        currentTextGroup.ConfigId = configId;
                        var currentText = textGroupDao.ReadTextByTextId(textId);
                        var export = new ConfigurationInfoDao
                        {
                            Connection = Connection
                        }.ReadById(configId);
                        UnitHistory.Writer.Write(Connection, UnitModificationMode.Update, currentTextGroup, null,
                                                  historyInfo ??
                                                  new UnitHistoryInfo
                                                  {
                                                      Text =
                                                          string.Format(CultureInfo.InvariantCulture,
                                                                        "Removed text \"{0}\" (all languages) from {1}",
                                                                        currentText != null ? currentText.DefaultText.Ellipses(20) : string.Empty,
                                                                        export.Name ?? string.Empty)
                                                  });
                    }
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Same as the other Delete but removes only the row for one language. The default history
        /// text names that language through LanguageDao.ToLanguageName.
        /// </summary>
        public void Delete(IConfigId config, int textId, int langId, UnitHistoryInfo historyInfo = null)
        {
            Security.Permission.DemandDeleteAccess(typeof(TextGroupCustomText));
            Security.Permission.DemandDeleteAccess(config);

            int configId = config.ConfigId;

            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                if (Connection.ExecuteStatement("DELETE FROM PORTAL_TEXT_CUSTOM WHERE textid = ? AND configid = ? AND langid = ?", textId, configId, langId) > 0)
                {
                    TextGroup currentTextGroup = DaoTools.CreateDao<TextGroupDao>(Connection).ReadByTextId(textId);
                    if (currentTextGroup != null)
                    {
                        currentTextGroup.ConfigId = configId;
                        UnitHistory.Writer.Write(Connection, UnitModificationMode.Update, currentTextGroup, null,
                                                  historyInfo ??
                                                  new UnitHistoryInfo
                                                  {
                                                      Text =
                                                          string.Format(CultureInfo.CurrentCulture,
                                                                        "Removed text for language '{0}'.",
                                                                        LanguageDao.ToLanguageName(Connection, langId))
                                                  });
                    }
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Saves the entity as an update-or-insert on the key (textid, configid, langid). The
        /// configuration and text group checks run before the transaction opens, so those failures
        /// leave the database untouched.
        /// </summary>
        public void Update([update.Lib.Contracts.Annotations.NotNull] TextGroupCustomText entity, UnitHistoryInfo historyInfo = null)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            Security.Permission.DemandUpdateAccess(entity);

            AssertConfig(entity.ConfigId);
            TextGroup currentTextGroup = AssertTextGroup(entity.TextId);

            using (IDatabaseTransaction transaction = Connection.BeginTransaction())
            {
                // The text is read only to quote its default text, shortened with Ellipses(20), in
                // the history message. When it is missing, the quote is left out.
                TextGroupText textGroupText = DaoTools.CreateDao<TextGroupDao>(Connection).ReadTextByTextId(entity.TextId);

                string textGroupTextInfoEllips = string.Empty;
                if (textGroupText != null)
                {
                    textGroupTextInfoEllips = textGroupText.DefaultText.Ellipses(20);
                }

                // A count of zero or less means no row existed for this text, configuration and
                // language, so the insert path runs and the history says "Added". Otherwise it
                // says "Changed".
                if (Connection.ExecuteStatement("UPDATE portal_text_custom SET meaning=?, text=?, is_sealed=? WHERE textid=? AND configid=? AND langid=?", entity.Meaning, entity.Text, entity.IsSealed, entity.TextId, entity.ConfigId, entity.LanguageId) <= 0)
                {
                    // The insert stores the text together with the entity's meaning and is_sealed.
                    Connection.ExecuteStatement("INSERT INTO PORTAL_TEXT_CUSTOM (textid, langid, configid, text, meaning, is_sealed) VALUES (?,?,?,?,?,?)", entity.TextId, entity.LanguageId, entity.ConfigId, entity.Text, entity.Meaning, entity.IsSealed);
                    // A negative LanguageId yields "Added default text". Otherwise the language
                    // name is used, for example "Added text for language X of \"...\"" when a
                    // default text exists to quote.
                    historyInfo = historyInfo ?? new UnitHistoryInfo
                                                    {
                                                        Text =
                                                            (entity.LanguageId < 0
                                                                 ? "Added default text"
                                                                 : string.Format(
                                                                     CultureInfo.InvariantCulture,
                                                                     "Added text for language {0}",
                                                                     LanguageDao.ToLanguageName(Connection, entity.LanguageId))) +
                                                            (!string.IsNullOrEmpty(textGroupTextInfoEllips) ? " of \"" + textGroupTextInfoEllips + "\"" : string.Empty)
                                                    };
                }
                else
                {
                    historyInfo = historyInfo ?? new UnitHistoryInfo
                                                    {
                                                        Text =
                                                            (entity.LanguageId < 0
                                                                 ? "Changed default text"
                                                                 : string.Format(
                                                                     CultureInfo.InvariantCulture,
                                                                     "Changed text for language {0}",
                                                                     LanguageDao.ToLanguageName(Connection, entity.LanguageId))) +
                                                            (!string.IsNullOrEmpty(textGroupTextInfoEllips) ? " of \"" + textGroupTextInfoEllips + "\"" : string.Empty)
                                                    };
                }

                // The history entry is filed under the configuration that was edited, not the one
                // ReadByTextId reported.
                currentTextGroup.ConfigId = entity.ConfigId;

                UnitHistory.AddUpdate(Connection, currentTextGroup, historyInfo);

                transaction.Commit();
            }
        }

        /// <summary>
        /// Throws InvalidOperationException when the configuration does not exist or is a root. A
        /// root is recognized by a negative ParentId; a configuration with ParentId -1, for
        /// example, is rejected. Copy runs this on its target and Update on the entity's
        /// configuration.
        /// </summary>
        private void AssertConfig(int configId)
        {
            ConfigurationInfo currentConfigInfo = new ConfigurationInfoDao { Connection = Connection }.ReadById(configId);
            if (currentConfigInfo == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                                                                   "Failed to modify custom text! The target configuration {0} does not exist."
                                                                   , configId));
            }
            if (currentConfigInfo.ParentId < 0)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                                                                   "Failed to modify custom text! An attempt was made to copy a custom text into root configuration {0}. Root configurations must not contain custom texts!"
                                                                   , configId));
            }
        }

        /// <summary>
        /// Returns the text group that owns the text, or throws ConfigurationUnitNotFoundException.
        /// Update uses the returned group later as the unit named in its history entry.
        /// </summary>
        private TextGroup AssertTextGroup(int textId)
        {
            TextGroup currentTextGroup = DaoTools.CreateDao<TextGroupDao>(Connection).ReadByTextId(textId);
            if (currentTextGroup == null)
            {
                throw new ConfigurationUnitNotFoundException("Failed to update custom text! The associated text group cannot be found.");
            }

            return currentTextGroup;
        }
    }
}
