namespace update.Configuration.Dao
{
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Linq;

	using update.Configuration;
	using update.Configuration.Contracts;
	using update.Configuration.Contracts.Services;
	using update.Configuration.Data;
	using update.Configuration.Dao.Contracts;
	using update.Configuration.Entities;
	using update.Configuration.Exceptions;
	using update.Configuration.Lib;
	using update.Configuration.Security;
	using update.Lib;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;
	using update.Lib.Extensions;
	using update.Lib.Logging;
	using TextGroup = update.Configuration.Entities.TextGroup;
	using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;

	/// <summary>
	///   Implementation for the text group dao.
	/// </summary>
	[Export(typeof(IFindDao<TextGroup>), Scope = "$transient")]
	[Export(typeof(IReadByNameDao<TextGroup>), Scope = "$transient")]
	[Export(typeof(IReadByIdDao<TextGroup>), Scope = "$transient")]
	internal class TextGroupDao : SimpleDaoBase<TextGroup>, IReadByNameDao<TextGroup>, IReadByIdDao<TextGroup>
	{
		/// <summary>
		/// The length to shorten text in history infos to.
		/// </summary>
		private const int EllipsisLength = 20;

		/// <summary>
		/// Reads the default text by identifier.
		/// </summary>
		/// <param name="textGroupId">The text group identifier.</param>
		/// <param name="index">The index.</param>
		/// <returns>The text with the specified group id and index.</returns>
		public string ReadDefaultTextById(int textGroupId, int index)
		{
			return Connection.ExecuteQueryScalar("SELECT default_text FROM PORTAL_TEXTFROMID WHERE textgroupid = ? and nr = ?", textGroupId, index) as string;
		}

		/// <summary>
		/// Updates the default text.
		/// </summary>
		/// <param name="text">The text to update.</param>
		/// <param name="historyInfo">The optional history info</param>
		public void UpdateDefaultText([NotNull] TextGroupText text, UnitHistoryInfo historyInfo = null)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			Permission.DemandUpdateAccess(typeof(TextGroup));
			Permission.DemandUpdateAccess(text);

			IDatabaseConnection connection = Connection;
			using (IDatabaseTransaction transaction = connection.BeginTransaction())
			{
				// The original is read before the UPDATE so the history can show the text it is
				// replacing.
				Entities.TextGroupText original = ReadTextByTextId(text.Id);

				// History is written only when a row was actually updated. An unknown text id
				// commits without any history entry.
				if (connection.ExecuteStatement(
					"UPDATE portal_text SET meaning=?, default_text=?, is_sealed=?, configid=? WHERE textid=?",
					text.Meaning,
					text.DefaultText,
					text.IsSealed,
					text.ConfigId,
					text.Id) > 0)
				{
					TextGroup textGroup = ReadByTextId(text.Id);
					if (textGroup != null)
					{
						if (historyInfo == null)
						{
							string from = original != null ? original.DefaultText.Ellipses(EllipsisLength) : string.Empty;
							string to = text.DefaultText.Ellipses(EllipsisLength);

							historyInfo = new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "Updated default text from \"{0}\" to \"{1}\"", from, to) };
						}

						UnitHistory.AddUpdate(connection, textGroup, historyInfo);
					}
				}

				transaction.Commit();
			}
		}

		/// <summary>
		/// Creates the default text.
		/// </summary>
		/// <param name="text">The text.</param>
		private void CreateDefaultText([NotNull] TextGroupText text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			Permission.DemandCreateAccess(text);

			int textId = Connection.ExecuteIdentityInsert(
				"portal_text",
				"textid",
				"meaning, default_text, is_sealed, configid",
				"VALUES (",
				"?,?,?,?)",
				text.Meaning,
				text.DefaultText,
				text.IsSealed,
				text.ConfigId);

			text.Id = textId;
		}

		/// <summary>
		/// Reads a language text.
		/// </summary>
		[CanBeNull]
		public string ReadLanguageText(int textId, int langId)
		{
			DataTable languageText = Connection.ExecuteQuery("select tl.text from portal_text_lang tl where tl.textid = ? and tl.langid = ?", textId, langId);
			if (languageText.IsEmpty())
			{
				return null;
			}

			return languageText.Rows[0].GetString(0);
		}

		/// <summary>
		/// Deletes all language texts for the given language id.
		/// </summary>
		/// <param name="langId">The language id.</param>
		public void DeleteLanguageTexts(int langId)
		{
			Permission.DemandUpdateAccess(typeof(TextGroup));
			Connection.ExecuteStatement("DELETE FROM PORTAL_TEXT_LANG WHERE langid = ?", langId);
		}

		/// <summary>
		/// Deletes a single language text.
		/// </summary>
		public void DeleteLanguageText(int textId, int langId, UnitHistoryInfo historyInfo = null)
		{
			IDatabaseConnection connection = Connection;
			using (IDatabaseTransaction transaction = connection.BeginTransaction())
			{
				TextGroup textGroup = ReadByTextId(textId);
				TextGroupText text = ReadTextByTextId(textId);
				string langText = ReadLanguageText(textId, langId);

				// The group, text and old translation are read first because the delete removes
				// the translation that the history message quotes.
				DeleteLanguageTextInternal(textId, langId);

				if (textGroup != null)
				{
					UnitHistory.AddDelete(
						Connection,
						textGroup,
						historyInfo ?? new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "Deleted {0} translation for \"{1}\", \"{2}\"", LanguageDao.ToLanguageName(Connection, langId), text != null ? text.DefaultText.Ellipses(EllipsisLength) : string.Empty, langText.Ellipses(EllipsisLength)) });
				}

				transaction.Commit();
			}
		}

		/// <summary>
		/// Updates lang texts.
		/// </summary>
		/// <param name="textGroupText">An entity containing the text and the lang texts.</param>
		/// <param name="historyInfo">The optional unit history info.</param>
		public void UpdateLanguageTexts(TextGroupText textGroupText, UnitHistoryInfo historyInfo = null)
		{
			if (textGroupText == null)
			{
				throw new ArgumentNullException("textGroupText");
			}

			if (!textGroupText.HasLanguageTexts())
			{
				// Nothing to do
				return;
			}

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				int textId = textGroupText.Id;

				TextGroup group = ReadByTextId(textId);
				if (group == null)
				{
					throw new ConfigurationUnitNotFoundException("Failed to update texts for a text that is not part of any textgroup.");
				}

				List<int> updatedLangIds = new List<int>();
				List<string> oldTexts = new List<string>();

				foreach (Tuple<int, string> langText in textGroupText.LanguageTexts)
				{
					int langId = langText.Item1;
					string text = langText.Item2;

					// The old text is read before the delete so the history can show the previous
					// value. Null here means no translation existed.
					oldTexts.Add(ReadLanguageText(textGroupText.Id, langId));

					DeleteLanguageTextInternal(textId, langId);
					CreateLanguageText(textId, langId, text, textGroupText.ConfigId);

					updatedLangIds.Add(langId);
				}

				if (historyInfo == null)
				{
					int updateCount = updatedLangIds.Count;
					string langIdText = updatedLangIds.Distinct().Select(langId => LanguageDao.ToLanguageName(Connection, langId)).Join(", ");

					TextGroupText defaultText = ReadTextByTextId(textId);
					// Only the first language's old and new values go into the single-update
					// message. The message is built only when exactly one language was updated.
					string oldText = oldTexts[0];
					string translation = ReadLanguageText(textId, updatedLangIds[0]);

					historyInfo = updateCount == 1
						? new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "Updated {0} translation for \"{1}\" from {2} to {3}.", langIdText, defaultText != null ? defaultText.DefaultText.Ellipses(EllipsisLength) : string.Empty, oldText != null ? "\"" + oldText.Ellipses(EllipsisLength) + "\"" : "the default text", translation != null ? "\"" + translation.Ellipses(EllipsisLength) + "\"" : "the default text") }
						: new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "Updated {0} translations for \"{1}\".", langIdText, defaultText != null ? defaultText.DefaultText.Ellipses(EllipsisLength) : string.Empty) };
				}

				UnitHistory.AddUpdate(Connection, group, historyInfo);

				transaction.Commit();
			}
		}

		/// <summary>
		/// Updates multiple language texts by first deleting all texts for the given language
		/// and then creating a new text for each provided ident / text pair.
		/// </summary>
		public void UpdateLanguageTexts(IList<KeyValuePair<int, string>> texts, int langId, UnitHistoryInfo historyInfo = null)
		{
			if (texts == null)
			{
				throw new ArgumentNullException("texts");
			}

			Permission.DemandUpdateAccess(typeof(TextGroup));

			string langText = LanguageDao.ToLanguageName(Connection, langId);
			Dictionary<int, TextGroup> updatedGroups = new Dictionary<int, TextGroup>();


			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				foreach (KeyValuePair<int, string> pair in texts)
				{
					int textId = pair.Key;
					string text = pair.Value;

					TextGroup group = ReadByTextId(textId);
					if (group == null)
					{
						throw new ConfigurationUnitNotFoundException("Failed to update language text for a text that is not part of any textgroup.");
					}

					string oldText = ReadLanguageText(textId, langId);
					// Access is demanded once per group, the first time one of its texts is
					// touched. The dictionary prevents a repeated check for later texts of the
					// same group.
					if (!updatedGroups.ContainsKey(group.Id))
					{
						Permission.DemandUpdateAccess(group);
						updatedGroups.Add(group.Id, group);
					}

					DeleteLanguageTextInternal(textId, langId);
					// A null text only deletes the translation. It is not re-created, so the
					// default text applies again.
					if (text != null)
					{
						CreateLanguageText(textId, langId, text, group.ConfigId);
					}

					// History is written only when the text changed. A null text means the
					// translation was removed and the default text applies. When both the old and
					// new values are null, nothing is recorded.
					if (text == null || !text.Equals(oldText))
					{
						if (text != null || oldText != null)
						{
							TextGroupText defaultText = ReadTextByTextId(textId);
							string defaultTextText = defaultText != null ? defaultText.DefaultText : string.Empty;

							UnitHistory.AddUpdate(
								Connection,
								group,
								historyInfo ?? new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "Updated {0} translation for \"{1}\" from {2} to {3}.", langText, defaultTextText.Ellipses(EllipsisLength), oldText != null ? "\"" + oldText.Ellipses(EllipsisLength) + "\"" : "the default text", text != null ? "\"" + text.Ellipses(EllipsisLength) + "\"" : "the default text") });
						}
					}
				}

				transaction.Commit();
			}
		}

		/// <summary>
		/// Creates a new language text.
		/// </summary>
		private void CreateLanguageText(int textId, int langId, string text, int configId)
		{
			Permission.DemandCreateAccess(typeof(TextGroup));
			Permission.DemandCreateAccess(configId);

			Connection.ExecuteStatement(
				"INSERT INTO PORTAL_TEXT_LANG (textid, langid, text, configid) VALUES (?, ?, ?, ?)",
				textId,
				langId,
				text,
				configId);
		}

		/// <summary>
		/// Deletes the language text of the given text id and language id.
		/// </summary>
		private void DeleteLanguageTextInternal(int textId, int langId)
		{
			Permission.DemandUpdateAccess(typeof(TextGroup));

			Connection.ExecuteStatement("DELETE FROM portal_text_lang WHERE textid = ? AND langid = ?", textId, langId);
		}

		private static readonly TextSearchOptions _defaultSearchOptions = new TextSearchOptions();

		/// <summary>
		/// Performs a full text search in the defaulttext and all other languages
		/// of a text group.
		/// </summary>
		public IList<TextSearchResultItem> SearchText([NotNull] IConfigAndVerticalIdHierarchy configAndVertical, [NotNull] string searchTerm, TextSearchOptions options = null)
		{
			if (configAndVertical == null)
			{
				throw new ArgumentNullException("configAndVertical");
			}

			if (searchTerm == null)
			{
				throw new ArgumentNullException("searchTerm");
			}

			options = options ?? _defaultSearchOptions;

			// Only % is escaped. The query has no ESCAPE clause, so whether the backslash escapes
			// depends on the database. The ranking comparer later receives this escaped term as
			// well.
			searchTerm = searchTerm.Replace("%", "\\%");

			string searchTermPattern;
			if (options.Contains)
			{
				searchTermPattern = "%" + searchTerm + "%";
			}
			else
			{
				searchTermPattern = searchTerm + "%";
			}

			string configIds = Sql.InClause(configAndVertical);
			// A negative TextGroupId or TextId means no filter. The values are inlined through
			// Sql.Value rather than bound, so the placeholder count stays fixed at three, or five
			// on the language branch.
			string textGroupIdFilter = options.TextGroupId < 0 ? string.Empty : " AND tge.textgroupid = " + Sql.Value(options.TextGroupId);
			string textIdFilter = options.TextId < 0 ? string.Empty : " AND t.textid = " + Sql.Value(options.TextId);

			string sql;
			DataTable results;
			if (options.LanguageId < 0)
			{
				sql =
					"SELECT default_text As text, t.textid, tg.configid, tge.textgroupid, tge.nr, tg.name, t.meaning" +
					"\r\n\tFROM PORTAL_TEXT t, PORTAL_TEXTGROUP_ENTRY tge, PORTAL_TEXTGROUP tg" +
					"\r\n\tWHERE t.textid = tge.textid" + textIdFilter +
					"\r\n\tAND tg.textgroupid = tge.textgroupid" + textGroupIdFilter +
					"\r\n\tAND tg.configid IN " + configIds +
					"\r\n\tAND (tg.verticalid = ? OR tg.verticalid = 0) " +
					"\r\n\tAND DEFAULT_TEXT LIKE ? " +
					"\r\n\tAND NOT EXISTS (" +
					"\r\n\t\tSELECT * " +
					"\r\n\t\tFROM PORTAL_TEXT_CUSTOM " +
					"\r\n\t\tWHERE configid IN " + configIds +
					"\r\n\t\tAND textid = t.textid" +
					"\r\n\t)" +
					"\r\nUNION SELECT t.text, t.textid, t.configid, tge.textgroupid, tge.nr, tg.name, t.meaning" +
					"\r\n\tFROM PORTAL_TEXT_CUSTOM t, PORTAL_TEXTGROUP_ENTRY tge, PORTAL_TEXTGROUP tg" +
					"\r\n\tWHERE t.langid = -1" + textIdFilter +
					"\r\n\tAND t.textid = tge.textid " +
					"\r\n\tAND tg.textgroupid = tge.textgroupid" + textGroupIdFilter + " " +
					"\r\n\tAND t.text LIKE ? " +
					"\r\n\tAND t.configid IN " + configIds +
					"\r\n\tAND NOT EXISTS (" +
					"\r\n\t\tSELECT * " +
					"\r\n\t\tFROM PORTAL_TEXT_CUSTOM tc2 " +
					"\r\n\t\tWHERE tc2.configid IN " + configIds +
					"\r\n\t\tAND t.configid < tc2.configid" +
					"\r\n\t\tAND t.textid = tc2.textid" +
					"\r\n)";
				results = Connection.ExecuteQuery(sql, configAndVertical.VerticalId, searchTermPattern, searchTermPattern);
			}
			else
			{
				sql =
					"SELECT text, tl.textid, tg.configid, tge.textgroupid, tge.nr, tg.name, t.meaning" +
					"\r\n\tFROM PORTAL_TEXT_LANG tl, PORTAL_TEXTGROUP_ENTRY tge, PORTAL_TEXTGROUP tg, PORTAL_TEXT t" +
					"\r\n\tWHERE tl.textid = tge.textid " +
					"\r\n\tAND tl.textid = t.textid" + textIdFilter +
					"\r\n\tAND tg.textgroupid = tge.textgroupid" + textGroupIdFilter +
					"\r\n\tAND tg.configid IN " + configIds +
					"\r\n\tAND (tg.verticalid = ? OR tg.verticalid = 0) " +
					"\r\n\tAND tl.langid = ?" +
					"\r\n\tAND TEXT LIKE ? " +
					"\r\n\tAND NOT EXISTS (" +
					"\r\n\t\tSELECT * " +
					"\r\n\t\tFROM PORTAL_TEXT_CUSTOM " +
					"\r\n\t\tWHERE configid IN " + configIds +
					"\r\n\t\tAND textid = tl.textid" +
					"\r\n\t)" +
					"\r\nUNION SELECT t.text, t.textid, t.configid, tge.textgroupid, tge.nr, tg.name, t.meaning" +
					"\r\n\tFROM PORTAL_TEXT_CUSTOM t, PORTAL_TEXTGROUP_ENTRY tge, PORTAL_TEXTGROUP tg" +
					"\r\n\tWHERE t.langid = ?" + textIdFilter +
					"\r\n\tAND t.textid = tge.textid " +
					"\r\n\tAND tg.textgroupid = tge.textgroupid" + textGroupIdFilter +
					"\r\n\tAND t.text LIKE ?" +
					"\r\n\tAND t.configid IN " + configIds +
					"\r\n\tAND NOT EXISTS (" +
					"\r\n\t\tSELECT * " +
					"\r\n\t\tFROM PORTAL_TEXT_CUSTOM tc2 " +
					"\r\n\t\tWHERE tc2.configid IN " + configIds +
					"\r\n\t\tAND t.configid < tc2.configid " +
					"\r\n\t\tAND t.textid = tc2.textid" +
					"\r\n\t)";
				// Parameter order follows the placeholders: vertical, language, pattern for the
				// first half, then language and pattern for the custom half.
				results = Connection.ExecuteQuery(sql, configAndVertical.VerticalId, options.LanguageId, searchTermPattern, options.LanguageId, searchTermPattern);
			}

			DataRowCollection results_rows = results.Rows;
			int columnTextId = results.ToColumnIndex("textid");
			int columnText = results.ToColumnIndex("text");
			int columnConfigId = results.ToColumnIndex("configid");
			int columnTextGroupId = results.ToColumnIndex("textgroupid");
			int columnIndex = results.ToColumnIndex("nr");
			int columnTextGroupName = results.ToColumnIndex("name");
			int columnMeaning = results.ToColumnIndex("meaning");

			var items = new List<TextSearchResultItem>();
			foreach (DataRow row in results_rows)
			{
				string meaning = row.GetString(columnMeaning);

				items.Add(new TextSearchResultItem
				{
					TextId = row.GetInt32(columnTextId),
					ConfigId = row.GetInt32(columnConfigId),
					Text = row.GetString(columnText),
					TextGroupId = row.GetInt32(columnTextGroupId),
					Index = row.GetInt32(columnIndex),
					TextGroupName = row.GetString(columnTextGroupName),
					Meaning = meaning == null ? null : meaning.Trim()
				});
			}

			// sorting by a custom comparer seems to be much faster than using linq order-by
			return items.OrderByDescending(t => t, new TextSearchResultRankComparer(searchTerm)).ToList();
		}

		/// <summary>
		/// Used to calculate a rank for text search result items.
		/// </summary>
		private class TextSearchResultRankComparer : IComparer<TextSearchResultItem>
		{
			private readonly string _searchTerm;

			public TextSearchResultRankComparer(string searchTerm)
			{
				_searchTerm = searchTerm;
			}

			public int Compare(TextSearchResultItem x, TextSearchResultItem y)
			{
				// Returning early for the same reference avoids computing the rank twice. It also
				// keeps Compare(x, x) at 0 as IComparer requires.
				if (ReferenceEquals(x, y))
				{
					// the same object
					return 0;
				}

				double xRank = GetRank(x);
				double yRank = GetRank(y);

				int compareByRank = xRank.CompareTo(yRank);
				if (compareByRank != 0)
				{
					return compareByRank;
				}

				return x.ConfigId.CompareTo(y.ConfigId);
			}

			private double GetRank(TextSearchResultItem item)
			{
				// A null item ranks 0 and therefore sorts with the non-matches.
				if (item == null)
				{
					return 0;
				}

				double rank;
				// An exact ordinal match ranks 1.0. Otherwise a distance d of 8 or less ranks 0.9
				// * (8 - d) / 8. For example, d = 2 gives 0.675, and d = 8 or more gives 0. Ties
				// are broken by ConfigId.
				if (string.CompareOrdinal(item.Text, _searchTerm) == 0)
				{
					rank = 1.0;
				}
				else
				{
					int distance = StringTools.Distance(item.Text, _searchTerm);
					if (distance <= 8)
					{
						rank = 0.9 * (8 - distance) / 8.0;
					}
					else
					{
						rank = 0.0;
					}
				}

				return rank;
			}
		}

		/// <summary>
		///   Reads a TextGroupText from the database that matches the specified identifier (<paramref name = "textGroupId" /> ) and index (<paramref name = "index" />).
		/// </summary>
		/// <param name="textGroupId">Identifier of the TextGroup that contains a TextGroupText with the specified index.</param>
		/// <param name="index">Index of the TextGroupText contained in this TextGroup (if available).</param>
		/// <param name="configAndVertical">
		///   <para>The source configuration and vertical identities by which relevant texts are identified.</para>
		///   <para>Textgroups for group/text combination with vertical/config ids of higher precedence will be preferred.</para>
		/// </param>
		/// <returns>The textgroup text which matches the specified information.</returns>
		/// <exception cref = "DataAccessException"><para>Failed to read textgroup texts from database.</para></exception>
		[CanBeNull]
		public TextGroupText ReadTextById(int textGroupId, int index, IConfigAndVerticalIdHierarchy configAndVertical)
		{
			TextGroup group = ReadById(textGroupId);
			if (group == null)
			{
				return null;
			}

			IEntityCollection<TextGroupText> texts = FindDefaultAndUserTexts(group.Name, configAndVertical);
			if (texts == null)
			{
				return null;
			}

			// A text from the requested group is preferred. Otherwise any text at the same index
			// from a same-named group in the hierarchy is used.
			return texts.FirstOrDefault(t => t.Index == index && t.TextGroupId == textGroupId) ??
					texts.FirstOrDefault(t => t.Index == index);
		}

		/// <summary>
		///   Reads a TextGroupText from the database that matches the specified identifier (<paramref name = "textGroupId" /> ) and index (<paramref name = "index" />).
		/// </summary>
		/// <param name="textGroupId">Identifier of the TextGroup that contains a TextGroupText with the specified index.</param>
		/// <param name="index">Index of the TextGroupText contained in this TextGroup (if available).</param>
		/// <returns>The textgroup text which matches the specified information.</returns>
		/// <exception cref = "DataAccessException"><para>Failed to read textgroup texts from database.</para></exception>
		[CanBeNull]
		public TextGroupText ReadTextById(int textGroupId, int index)
		{
			IEntityCollection<TextGroupText> texts = FindTextsWhere("entry.textGroupId=? AND entry.nr=?", textGroupId, index);
			if (texts == null)
			{
				return null;
			}

			return texts.FirstOrDefault();
		}

		/// <summary>
		/// Reads a text group text by its text id.
		/// </summary>
		/// <param name="textId">The text id.</param>
		/// <returns>The text matching the textId.</returns>
		/// <exception cref="DataAccessException"><para>Failed to read textgroup texts from database.</para></exception>
		[CanBeNull]
		public TextGroupText ReadTextByTextId(int textId)
		{
			IEntityCollection<TextGroupText> texts = FindTextsWhere("entry.textid=?", textId);
			return texts == null ? null : texts.FirstOrDefault();
		}

		/// <summary>
		///   Returns all TextGroupTexts from the database which are contained in TextGroup for the specified TextGroup name.
		/// </summary>
		/// <returns>list of textgrouptexts</returns>
		/// <exception cref = "DataAccessException"><para>Failed to read textgroup texts from database.</para></exception>
		[CanBeNull]
		public IEntityCollection<TextGroupText> FindTextsById(int textGroupId)
		{
			return FindTextsWhere("entry.textGroupId=?", textGroupId);
		}

		/// <summary>
		/// Finds the texts of all textgroups matching the given name.
		/// </summary>
		/// <param name="textGroupName">Name of the text group.</param>
		/// <param name="configAndVertical">
		///   <para>The source configuration and vertical identities by which relevant texts are identified.</para>
		///   <para>Textgroups for group/text combination with vertical/config ids of higher precedence will not be considered.</para>
		/// </param>
		/// <returns>All texts of all textgroups matching the given name.</returns>
		public IEntityCollection<TextGroupText> FindTextsByName(string textGroupName, IConfigAndVerticalIdHierarchy configAndVertical)
		{
			string query = "SELECT t.*,tge.textgroupid,tge.nr \r\nFROM PORTAL_TEXTGROUP_ENTRY tge" +
						   "\r\nINNER JOIN PORTAL_TEXT t ON tge.textid = t.textid" +
						   "\r\nWHERE textgroupid IN (" +
						   "\r\n\tSELECT textgroupid" +
						   "\r\n\tFROM portal_textgroup" +
						   "\r\n\tWHERE name = ? AND configid IN " + Sql.InClause(configAndVertical) +
						   "\r\n\tAND (verticalid = 0 OR verticalid = ?)" +
						   "\r\n)" +
						   "\r\nORDER BY textgroupid, nr";
			DataTable dataTable = Connection.ExecuteQuery(query, textGroupName, configAndVertical.VerticalId);
			if (dataTable.IsEmpty())
			{
				return null;
			}

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TextGroupText>());

			return writer.GetRootCollectionOrEmpty<TextGroupText>();
		}

		/// <summary>
		/// Finds all legacy texts for the given configuration.
		/// </summary>
		/// <param name="config">The configuration.</param>
		/// <returns>All legacy texts for the given configuration.</returns>
		[NotNull]
		public IEntityCollection<TextGroupText> FindLegacyTexts(IConfigId config)
		{
			const string query = "\r\n-- check for default texts (created by the configuration which also created the according textgroup)" +
								 "\r\nSELECT textid, default_text FROM PORTAL_TEXT" +
								 "\r\nWHERE configid = ? AND (default_text LIKE '%[%][0-9]%' OR default_text LIKE '%[%]VAR:%;%')" +
								 "\r\nUNION" +
								 "\r\n" +
								 "\r\n-- check all texts in all languages" +
								 "\r\nSELECT textid, text as 'default_text' FROM PORTAL_TEXT_LANG" +
								 "\r\nWHERE configid = ? AND (text LIKE '%[%][0-9]%' OR text LIKE '%[%]VAR:%;%')" +
								 "\r\nUNION" +
								 "\r\n" +
								 "\r\n-- check all texts copied into the current configuration" +
								 "\r\nSELECT textid, text as 'default_text' FROM PORTAL_TEXT_CUSTOM" +
								 "\r\nWHERE configid = ? AND (text LIKE '%[%][0-9]%' OR text LIKE '%[%]VAR:%;%')" +
								 "\r\n";
			int configId = config.ConfigId;
			DataTable textsDataTable = Connection.ExecuteQuery(query, configId, configId, configId);
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(textsDataTable, writer, new EntityReaderInfo<TextGroupText>());

			return writer.GetRootCollectionOrEmpty<TextGroupText>();
		}

		/// <summary>
		///   Returns a list of all default texts and locale dependent custom texts of a text group from the database, which match the specified name and configId (<paramref name = "configAndVertical" />). 
		///   The configId will be used to recursivly lookup parent configs for matching default and custom texts.
		/// </summary>
		/// <param name="configAndVertical">
		///   <para>The source configuration and vertical identities by which relevant texts are identified.</para>
		///   <para>Textgroups for group/text combination with vertical/config ids of higher precedence will be preferred.</para>
		/// </param>
		/// <param name="textGroupName">name of the TextGroup.</param>
		/// <exception cref = "DataAccessException"><para>Failed to read textgroup texts from database.</para></exception>
		public IEntityCollection<TextGroupText> FindDefaultAndUserTexts(string textGroupName, IConfigAndVerticalIdHierarchy configAndVertical)
		{
			var sqlInClause = Sql.InClause(configAndVertical);
			DataTable textGroupsTable = Connection.ExecuteQuery("SELECT textgroupid FROM PORTAL_TEXTGROUP WHERE name = ? AND configid IN " + sqlInClause + " AND (verticalid = 0 OR verticalid = ?)", textGroupName, configAndVertical.VerticalId);

			var textGroupsTableReader = textGroupsTable.CreateDataReader();
			if (!textGroupsTableReader.HasRows)
			{
				return null;
			}

			string query = "SELECT * FROM (SELECT pt.*, ptge.nr, ptge.textgroupid " +
						" FROM PORTAL_TEXT pt" +
						" FULL OUTER JOIN PORTAL_TEXTGROUP_ENTRY ptge" +
						" ON pt.textid = ptge.textid WHERE ptge.textgroupid IN ";

			var textGroupIds = new List<int>();
			int columnIndexTextGroupId = textGroupsTable.ToColumnIndex("textgroupid");

			while (textGroupsTableReader.Read())
			{
				// The textgroupid type depends on the provider: ODP.NET returns long, other Oracle
				// providers return decimal, and the remaining databases return int. A
				// GetFieldValue call with the wrong type throws, so each case reads its own type
				// and then narrows it to int.
				if (Database.IsOracle)
				{
					if (Database.IsOdp)
					{
						// returns long
						textGroupIds.Add((int) textGroupsTableReader.GetFieldValue<long>(columnIndexTextGroupId));
					}
					else
					{
						// returns decimal
						textGroupIds.Add((int) textGroupsTableReader.GetFieldValue<decimal>(columnIndexTextGroupId));
					}
				}
				else
				{
					// returns int
					textGroupIds.Add(textGroupsTableReader.GetFieldValue<int>(columnIndexTextGroupId));
				}
			}

			query += Sql.InClause(textGroupIds);
			query += (") ptu" +
			          " FULL OUTER JOIN PORTAL_TEXT_CUSTOM ptc " +
			          "  ON ptu.textid = ptc.textid " +
			          "AND (ptc.configid in " + sqlInClause + " OR ptc.configid IS NULL) " +
					  "AND ptc.langid = -1" +
			          " FULL OUTER JOIN PORTAL_TEXTGROUP ptg " +
			          "  ON ptg.textgroupid = ptu.textgroupid" +
			          " WHERE ptu.configid in " + sqlInClause +
			          " ORDER BY ptc.configid desc, ptu.configid desc, ptg.verticalid desc");

			DataTable dataTable = Connection.ExecuteQuery(query);

			if (dataTable.IsEmpty())
			{
				return null;
			}

			// Determine the texts to show
			foreach (DataRow row in dataTable.Rows)
			{
				// Column 10 is taken from the PORTAL_TEXT_CUSTOM side of the outer join. When it
				// is null, no custom text applies and the row keeps its default values.
				if (row.IsNull(10))
					continue;
				
				row.BeginEdit();

				// These steps overwrite the default row in place by ordinal, copying the custom
				// text into column 2 and column 9 into column 3. The ordinals depend on the column
				// order of pt.* followed by nr, textgroupid and the ptc columns. Adding a column
				// to PORTAL_TEXT shifts every index.
				row[2] = row[10];
				row[3] = row[9];

				// Column 11 replaces column 1 only when the custom row supplies a value there. A
				// null leaves the default value in place.
				if (!row.IsNull(11))
					row[1] = row[11];

				row.EndEdit();
			}

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TextGroupText>());

			return writer.GetRootCollectionOrEmpty<TextGroupText>();
		}

		[CanBeNull]
		private IEntityCollection<TextGroupText> FindTextsWhere(string whereClause, params object[] parameters)
		{
			string query = "SELECT entry.*, text.* FROM PORTAL_TEXTGROUP_ENTRY entry INNER JOIN PORTAL_TEXT text ON entry.textid = text.textid"
				+ (string.IsNullOrEmpty(whereClause) ? string.Empty : " WHERE " + whereClause);

			DataTable dataTable = Connection.ExecuteQuery(query, parameters);
			if (dataTable.IsEmpty())
			{
				return null;
			}

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TextGroupText>());

			return writer.GetRootCollectionOrEmpty<TextGroupText>();
		}

		/// <summary>
		///   Adds the specified TextGroupText <paramref name="text" /> to the database and returns the updated object.
		/// </summary>
		/// <param name="text">The TextGroupText to add.</param>
		/// <param name="historyInfo"> The optional unit history info.</param>
		/// <exception cref="ArgumentException">
		///   <para>The specified TextGroupText contains an invalid TextGroup information.</para>
		/// </exception>
		[NotNull]
		public TextGroupText AddText([NotNull] TextGroupText text, UnitHistoryInfo historyInfo = null)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{				
				// A negative Id means the default text row does not exist yet. CreateDefaultText
				// inserts it and sets text.Id before the entry refers to it.
				if (text.Id < 0)
				{
					CreateDefaultText(text);
				}

				TextGroup textGroup = ReadById(text.TextGroupId);
				if (textGroup == null)
				{
					// Should not happen.
					throw new ArgumentException("Failed to add text group entry! The textgroup does not exist.");
				}

				Permission.DemandUpdateAccess(textGroup);

				// fix VerticalId and ConfigId
				if (textGroup.ConfigId != text.ConfigId)
				{
					// look for existing textgroup in the specified configuration
					textGroup = ReadByName(text, textGroup.Name);

					// if a textgroup does not exist, copy the existing one and add it to the specified configuration
					// this will also modify the textgroup entry
					if (textGroup == null)
					{
						textGroup = Copy(text.ConfigId, text.TextGroupId);
					}

					// update textgroup id
					text.TextGroupId = textGroup.Id;
				}

				// determine proper entry index
				if (text.Index == -1)
				{
					object result = Connection.ExecuteQueryScalar("SELECT max(nr)+1 as nr FROM PORTAL_TEXTGROUP_ENTRY WHERE textgroupid = ?", text.TextGroupId);
					// A DBNull result means the group has no entries yet, so indexing starts at 0.
					text.Index = result == DBNull.Value ? 0 : Convert.ToInt32(result, CultureInfo.CurrentCulture);
				}

				Connection.ExecuteStatement(
					"INSERT INTO PORTAL_TEXTGROUP_ENTRY(textgroupid, nr, textid, configid) VALUES (?,?,?,?)",
					text.TextGroupId,
					text.Index,
					text.Id,
					text.ConfigId);

				if (text.LanguageTexts != null)
				{
					foreach (Tuple<int, string> pair in text.LanguageTexts)
					{
						CreateLanguageText(text.Id, pair.Item1, pair.Item2, text.ConfigId);
					}
				}

				UnitHistory.AddUpdate(Connection, textGroup, historyInfo ?? new UnitHistoryInfo { Text = string.Format(CultureInfo.CurrentCulture, "Added \"{0}\"", text.DefaultText.Ellipses(EllipsisLength) ?? string.Empty) });
				transaction.Commit();

				return text;
			}
		}

		/// <summary>
		///   Removes a TextGroupText that matches the specified <paramref name="textGroupId" /> and <paramref name="index" /> from the database.
		/// </summary>
		/// <param name="textGroupId">identifier of the TextGroupText to remove</param>
		/// <param name="index">index of the TextGroupText to remove</param>
		public void RemoveText(int textGroupId, int index)
		{
			Permission.DemandUpdateAccess(typeof(TextGroup));
			Connection.ExecuteStatement("DELETE FROM PORTAL_TEXTGROUP_ENTRY WHERE textgroupid = ? AND nr = ?", textGroupId, index);
			TextGroup textGroup = ReadById(textGroupId);
			if (textGroup != null)
			{
				UnitHistory.AddUpdate(Connection, textGroup, new UnitHistoryInfo { Text = "Removed a text." });
			}
		}

		/// <summary>
		///   Deletes a text from the database
		/// </summary>
		/// <param name="textId">The id of the text to delete.</param>
		/// <param name="historyInfo"> The optional unit history info.</param>
		public void DeleteText(int textId, UnitHistoryInfo historyInfo = null)
		{
			IDatabaseConnection connection = Connection;
			using (IDatabaseTransaction transaction = connection.BeginTransaction())
			{
				TextGroup textGroup = ReadByTextId(textId);
				if (textGroup != null)
				{
					Permission.DemandUpdateAccess(textGroup);
				}

				TextGroupText text = ReadTextByTextId(textId);
				string textString = text == null ? string.Empty : text.DefaultText ?? string.Empty;

				int rowsAffected = 0;
				// The text row is blanked and sealed instead of deleted. The three row counts are
				// summed only to decide whether to write history.
				rowsAffected += connection.ExecuteStatement("DELETE FROM PORTAL_TEXT_LANG WHERE textid = ?", textId);
				rowsAffected += connection.ExecuteStatement("UPDATE portal_text SET meaning=null, default_text=null, is_sealed=1 WHERE textid = ?", textId);
				rowsAffected += Connection.ExecuteStatement("DELETE FROM PORTAL_TEXTGROUP_ENTRY WHERE textid = ?", textId);

				if (rowsAffected > 0 && textGroup != null)
				{
					UnitHistory.AddUpdate(connection, textGroup, historyInfo ?? new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "Deleted \"{0}\"", textString.Ellipses(EllipsisLength)) });
				}

				transaction.Commit();
			}
		}

		/// <summary>
		///   Adds a new TextGroupText to an existing TextGroup, inserts the new created TextGroupText into the database and returns its text reference.
		/// </summary>
		/// <param name="textGroupId">Identity of the TextGroup that contains the new TextGroupText.</param>
		/// <param name="text">The TextGroupText to be contained in the specified textgroup.</param>
		/// <param name="meaning">The meaning of the TextGroupText to be contained in the specified textgroup.</param>
		/// <param name="configId">config id or <c>-1</c></param>
		/// <param name="verticalId">the vertical id or <c>-1</c></param>
		/// <returns>
		///   <para>The reference of the TextGroupText just added to the specified textgroup.</para>
		/// </returns>
		public TextUid CreateText(int textGroupId, string text, string meaning, int configId, int verticalId)
		{
			var textGroupText = new TextGroupText
			{
				TextGroupId = textGroupId,
				DefaultText = text,
				Meaning = meaning,
				ConfigId = configId,
				VerticalId = verticalId
			};

			textGroupText = AddText(textGroupText);
			return new TextUid(textGroupText.TextGroupId, textGroupText.Index);
		}

		/// <summary>
		///   Reads a TextGroup from the database that matches the specified identifier (<paramref name = "id" /> ).
		/// </summary>
		/// <returns>The textgroup which matches the specified abstract element.</returns>
		/// <exception cref = "DataAccessException"><para>Failed to read textgroups from database.</para></exception>
		public TextGroup ReadById(IConfigAndVerticalId configAndVertical, int id)
		{
			return FindWhere(configAndVertical, " AND textgroupid = ? ", id).SingleOrDefault();
		}

		/// <summary>
		///   Reads a vertical dependent TextGroup object from the database that matches the specified key information (<paramref name = "name"/>). 
		///   The object is prefered for which a higher <see cref="update.Configuration.Contracts.IConfigAndVerticalId.ConfigId"/> and 
		///   <see cref="update.Configuration.Contracts.IConfigAndVerticalId.VerticalId"/> is matching.
		/// </summary>
		/// <returns>The textgroup which matches the specified abstract element.</returns>
		/// <exception cref="DataAccessException">
		///   <para>Failed to read textgroups from database.</para>
		/// </exception>
		public TextGroup ReadByName(IConfigAndVerticalId configAndVertical, string name)
		{
			return FindWhere(configAndVertical, " AND name = ? ", name).FirstOrDefault();
		}

		/// <summary>
		///   Reads a TextGroup from the database that matches the specified identifier (<paramref name = "textGroupId" /> ).
		/// </summary>
		/// <param name = "textGroupId">Identifier of the TextGroup to read from database.</param>
		/// <exception cref = "DataAccessException"><para>Failed to read textgroups from database.</para></exception>
		public TextGroup ReadById(int textGroupId)
		{
			DataTable dataTable = Connection.ExecuteQuery("SELECT * FROM portal_textgroup WHERE textgroupid = ?", textGroupId);
			if (dataTable.IsEmpty())
			{
				return null;
			}

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TextGroup>());

			return writer.GetRootCollectionOrEmpty<TextGroup>().FirstOrDefault();
		}

		/// <summary>
		///   Reads a textgroup using its name and the configid (<paramref name = "configAndVertical" />). 
		///   The configId will be used to recursivly lookup parent configs for matching textgroups.
		/// </summary>
		/// <param name = "configAndVertical">
		///   <para>The source configuration and vertical identities by which relevant textgroups are identified.</para>
		///   <para>Textgroups with vertical/config ids of higher precedence will be preferred.</para>
		/// </param>
		/// <param name = "textGroupName">textgroup name to read from database.</param>
		/// <exception cref="DataAccessException"><para>Failed to read textgroups from database.</para></exception>
		public TextGroup ReadByName(IConfigAndVerticalIdHierarchy configAndVertical, string textGroupName)
		{
			string query = "SELECT * FROM PORTAL_TEXTGROUP WHERE name = ? AND configid IN " + Sql.InClause(configAndVertical) + " AND (verticalid = ? OR verticalid = 0) order by configid desc, verticalid desc";

			DataTable dataTable = Connection.ExecuteQuery(query, textGroupName, configAndVertical.VerticalId);

			if (dataTable.IsEmpty())
			{
				return null;
			}

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TextGroup>());

			// Rows are ordered by configid and verticalid descending, so First() is the most
			// specific match. An empty table returns null before this point.
			return writer.GetRootCollectionOrEmpty<TextGroup>().First();
		}

		/// <summary>
		///   <para>Returns all TextGroups from the database that match the specified configid (<paramref name = "configAndVertical" />)</para>
		///   <para>Textgroups with vertical/config ids of higher precedence will be preferred. In case there is a textgroup with matching name and a higher useragent selection level in the collection, TextGroups with name identity from parent configurations will not be part of the collection.</para>
		/// </summary>
		/// <param name = "configAndVertical">
		///   <para>The source configuration and vertical identities by which relevant textgroups are identified.</para>
		/// </param>
		/// <exception cref="DataAccessException"><para>Failed to read textgroups from database.</para></exception>
		public override IEnumerable<TextGroup> Find(IConfigAndVerticalId configAndVertical)
		{
			return FindWhere(configAndVertical);
		}

		/// <summary>
		/// Finds all <see cref = "TextGroup" /> from a specified source (<paramref name = "configAndVertical" />).
		/// </summary>
		/// <param name = "configAndVertical">
		///   <para>The source configuration and vertical identities by which relevant textgroups are identified.</para>
		///   <para>Textgroups with vertical/config ids of higher precedence will be preferred and groups from lower useragent selection levels will be overshadowed. <seealso cref="EnterpriseDifferentiator" /></para>
		/// </param>
		/// <param name = "textGroupId">Identity of the textgroup, may be <c>-1</c>.</param>
		/// <returns>The collection of textgroups or <c>null</c>, if none was found.</returns>
		public IEntityCollection<TextGroup> Find(IConfigAndVerticalIdHierarchy configAndVertical, int textGroupId = -1)
		{
			// pre-select all valid textgroups for this filter combination first, and then sort them by precedence of config
			string selectTextGroupIdsQuery = "SELECT name, textgroupid AS textgroupid, configid, verticalid, description" +
			                                                                    " FROM portal_textgroup" +
			                                                                    " WHERE configid IN " + Sql.InClause(configAndVertical) +
			                                                                    " AND (verticalid = ? OR verticalid = 0)";

			DbParameter[] parameters;
			if (textGroupId >= 0)
			{
				selectTextGroupIdsQuery += " AND textgroupid = ?";
				parameters = DbParameters.Create(configAndVertical.VerticalId, textGroupId);
			}
			else
			{
				parameters = DbParameters.Create(configAndVertical.VerticalId);
			}

			selectTextGroupIdsQuery += " ORDER BY name, configid DESC, verticalid DESC";

			DataTable tableContainingIdsOnly = Connection.ExecuteQuery(selectTextGroupIdsQuery, parameters);
			if (tableContainingIdsOnly.IsEmpty())
			{
				return null;
			}

			int columnIndexId = tableContainingIdsOnly.ToColumnIndex("textgroupid");
			int columnIndexName = tableContainingIdsOnly.ToColumnIndex("name");
			// Keeps a row when it is the first, repeats the previous textgroupid, or starts a new
			// name. Rows are ordered by name, then configid DESC and verticalid DESC, so for each
			// name only the group with the highest config and vertical survives. A
			// lower-precedence group with the same name but another id is dropped.
			Func<DataRow, DataRow, bool> filter = (row, previousRow) =>
				previousRow == null
					|| object.Equals(previousRow[columnIndexId], row[columnIndexId])
					|| !object.Equals(previousRow[columnIndexName], row[columnIndexName]);

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(
				tableContainingIdsOnly,
				writer,
				new EntityReaderInfo<TextGroup>
				{
					KeyColumn = columnIndexId,
					Filter = filter
				});

			return EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<TextGroup>());
		}

		/// <summary>
		/// Creates a new text group.
		/// </summary>
		/// <remarks>
		/// When adding a new text group, the texts for the text group are added as well.
		/// See <see cref="AddText"/>
		/// </remarks>
		/// <param name="entity">The entity to create. The id will be set to a new value when returning successfully.</param>
		/// <param name="historyInfo">The optional unit history info.</param>
		/// <returns>The create entity.</returns>
		public TextGroup Create([NotNull] TextGroup entity, UnitHistoryInfo historyInfo = null)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}

			Permission.DemandCreateAccess(entity);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				entity.Id = Connection.ExecuteIdentityInsert(
					"portal_textgroup",
					"textgroupid",
					"name, configid, verticalid, description",
					"VALUES (",
					"?,?,?,?)",
					entity.Name,
					entity.ConfigId,
					entity.VerticalId,
					Sql.NullIfEmpty(entity.Description));

				UnitHistory.AddCreate(Connection, entity, historyInfo);
				
				transaction.Commit();
				
				return entity;
			}
		}

		public TextGroup ReadParentByName(IConfigAndVerticalIdHierarchy hierarchy, string textGroupName)
		{
			string query = "SELECT * FROM PORTAL_TEXTGROUP" +
						   "\r\nWHERE name = ?" +
						   "\r\nAND (verticalid = 0 OR verticalid = ?)" +
						   "\r\nAND configid in (" +
						   "\r\n    SELECT parentid FROM PORTAL_CONFIG WHERE configid in " + Sql.InClause(hierarchy) + ")";

			DataTable dataTable = Connection.ExecuteQuery(query, textGroupName, hierarchy.VerticalId);

			if (dataTable.IsEmpty())
			{
				return null;
			}

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TextGroup>());

			// The parent query has no ORDER BY, so which of several matches comes first depends on
			// the database.
			return writer.GetRootCollectionOrEmpty<TextGroup>().First();
		}

		/// <summary>
		/// Renames a textgroup, unless a textgroup with the new name already exists in the parent or the same configuration.
		/// </summary>
		/// <param name="hierarchy">The configuration hierarchy.</param>
		/// <param name="entity">The textgroup to rename.</param>
		/// <param name="newName">The new name.</param>
		/// <returns>The renamed textgroup or the unchanged <paramref name="entity"/>, if the name is already in use.</returns>
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public TextGroup RenameTextGroup(IConfigAndVerticalIdHierarchy hierarchy, TextGroup entity, string newName)
		{
			Permission.DemandUpdateAccess(entity);

			// Rename is refused silently when the new name exists in a parent or in the same
			// configuration, and the unchanged entity is returned.
			if (ReadParentByName(hierarchy, newName) != null)
			{
				return entity;
			}

			if (ReadByName(entity, newName) != null)
			{
				return entity;
			}

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				Connection.ExecuteStoredProcedure(
					"PORTAL_RENAME_TEXTGROUP",
					entity.Id,
					entity.ConfigId,
					entity.VerticalId,
					newName);

				TextGroup renamedTextGroup = ReadById(entity.Id);
				// History is written only when the stored name actually changed after the stored
				// procedure ran.
				if (renamedTextGroup.Name != entity.Name)
				{
					UnitHistoryInfo historyInfo = new UnitHistoryInfo { Text = string.Format(CultureInfo.InvariantCulture, "Renamed text group \"{0}\" to \"{1}\".", entity.Name, newName) };
					UnitHistory.AddUpdate(Connection, renamedTextGroup, historyInfo);
				}

				transaction.Commit();
				return renamedTextGroup;
			}
		}

		/// <summary>
		/// Copies the textgroup from the specified configuration to another one.
		/// </summary>
		/// <param name="configId">The configuration identity.</param>
		/// <param name="fromId">The textgroup from identifier.</param>
		/// <param name="historyInfo">The optional unit history info.</param>
		/// <returns>The textgroup object of the copied textgroup or <c>null</c>, if the textgroup was not found.</returns>
		public TextGroup Copy(int configId, int fromId, UnitHistoryInfo historyInfo = null)
		{
			Permission.DemandCopyAccess(typeof(TextGroup));

			Permission.DemandCreateAccess(configId);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				TextGroup fromTextGroup = ReadById(fromId);
				if (fromTextGroup == null)
				{
					return null;
				}

				// The new row copies every listed column from the source group except configid,
				// which is bound to the target configuration.
				int textGroupId = Connection.ExecuteIdentityInsert(
					"portal_textgroup",
					"textgroupid",
					"name,extrainfo,extrainfo2,configid,verticalid,singledimension,singledimension_name,description",
					"SELECT ",
					"name,extrainfo,extrainfo2,?,verticalid,singledimension,singledimension_name,description FROM portal_textgroup where textgroupid = ?",
					configId,
					fromId);

				TextGroup copiedTextGroup = ReadById(textGroupId);

				UnitHistory.AddCopy(Connection, fromTextGroup, copiedTextGroup, historyInfo);

				transaction.Commit();

				return copiedTextGroup;
			}
		}

		/// <summary>
		/// Delete existing textgroup and its texts from Database.
		/// </summary>
		/// <param name="id">Textgroup id to delete.</param>
		/// <param name="historyInfo">The optional unit history info.</param>
		public void Delete(int id, UnitHistoryInfo historyInfo = null)
		{
			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				TextGroup textGroup = ReadById(id);
				if (textGroup == null)
				{
					return;
				}

				Permission.DemandDeleteAccess(textGroup);

				if (DeleteWithTexts(id) > 0)
				{
					UnitHistory.AddDelete(Connection, textGroup, historyInfo);
				}

				transaction.Commit();
			}
		}

		private int DeleteWithTexts(int id)
		{
			int rowsAffected = 0;
			// This nests inside the caller's transaction in Delete. The summed count decides
			// whether Delete writes history.
			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				const string queryLanguageTexts = "SELECT textid\r\n" +
												  "FROM PORTAL_TEXTGROUP_ENTRY tge \r\n" +
												  "WHERE textgroupid = ?\r\n" +
												  "AND NOT EXISTS (" +
												  "\r\n\tSELECT * FROM PORTAL_TEXTGROUP_ENTRY tge2 " +
												  "\r\n\tWHERE tge2.textid = tge.textid AND textgroupid<>?" +
												  "\r\n)";

				// These are text ids used only by this group. Texts shared with another group are
				// kept, along with their translations.
				var textids = Connection.ExecuteQuery(queryLanguageTexts, id, id).Rows.AsEnumerable().Select(r => r.GetInt32(0)).ToArray();

				// Translations go first, then entries, then the group. The PORTAL_TEXT rows are
				// removed last, after nothing in this group refers to them.
				string deleteLanguageTexts = "DELETE FROM PORTAL_TEXT_LANG WHERE textid = ?";
				foreach (int textid in textids)
				{
					rowsAffected += Connection.ExecuteStatement(deleteLanguageTexts, textid);
				}

				rowsAffected += Connection.ExecuteStatement("DELETE FROM PORTAL_TEXTGROUP_ENTRY WHERE textgroupid = ?", id);
				rowsAffected += Connection.ExecuteStatement("DELETE FROM PORTAL_TEXTGROUP WHERE textgroupid = ?", id);

				const string cleanupTextsOnDeletion = "DELETE FROM PORTAL_TEXT WHERE textid = ?";
				foreach (int textid in textids)
				{
					rowsAffected += Connection.ExecuteStatement(cleanupTextsOnDeletion, textid);
				}

				transaction.Commit();
			}

			return rowsAffected;
		}

		/// <summary>
		/// Update textgroup in database
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="historyInfo">The optional unit history info.</param>
		public void Update([NotNull] TextGroup entity, UnitHistoryInfo historyInfo = null)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}
			
			Permission.DemandUpdateAccess(entity);

			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				if (Connection.ExecuteStatement("UPDATE portal_textgroup SET" +
											" description = ?" +
											" WHERE textgroupid = ?",
					entity.Description,
					entity.Id) > 0)
				{
					entity = ReadById(entity.Id);
					if (entity != null)
					{
						UnitHistory.AddUpdate(Connection, entity, historyInfo ?? new UnitHistoryInfo
						{
							Text = "Updated description."
						});
					}

					// The commit happens only when a row was updated. Otherwise disposing the
					// transaction ends it without commit.
					transaction.Commit();
				}
			}
		}

		public TextGroup PublishToParent(IConfigAndVerticalIdHierarchy hierarchy, string textGroupName)
		{
			using (IDatabaseTransaction transaction = Connection.BeginTransaction())
			{
				Permission.DemandAccess(typeof(TextGroup), "Publish");

				Func<TextGroup, IConfigAndVerticalId, bool> typeSelector = (tg, cv) => tg.ConfigId == cv.ConfigId && tg.VerticalId == cv.VerticalId;

				int movedConfigId = hierarchy.ConfigId;

				var parent = hierarchy.Parent;
				int parentConfigId = parent.ConfigId;

				TextGroup oldTextGroup = ReadByName((IConfigAndVerticalId) hierarchy, textGroupName);
				// When there is no exact match, or the match belongs to another config or
				// vertical, the method falls back to the first group in this configuration whose
				// name contains textGroupName.
				if (oldTextGroup == null || !typeSelector(oldTextGroup, hierarchy))
				{
					// try fuzzy search
					oldTextGroup = Find((IConfigAndVerticalId) hierarchy).FirstOrDefault(tg => tg.Name.Contains(textGroupName));
				}

				int oldTextGroupId = oldTextGroup == null ? -1 : oldTextGroup.Id;

				TextGroup currentTextGroup = ReadByName((IConfigAndVerticalId) parent, textGroupName);

				int currentTextGroupId;
				// The group exists in the parent itself, so the stored procedure merges the old
				// group into it. oldTextGroupId may be -1 when nothing matched.
				if (currentTextGroup != null && typeSelector(currentTextGroup, parent))
				{
					// the textgroup exisits and needs to be merged
					currentTextGroupId = currentTextGroup.Id;

					Connection.ExecuteStoredProcedure(
						"PORTAL_PUBLISH_TEXTGROUP_TO_PARENT",
						currentTextGroupId,
						oldTextGroupId,
						movedConfigId);
				}
				else if (oldTextGroup == null)
				{
					// neither currently existing nor exiting in update
					return null;
				}
				else
				{
					// only existing in old config
					currentTextGroupId = oldTextGroup.Id;
					// args binds (parentConfigId, textGroupId) for the three statements that move
					// the entries, texts and translations. The group row is moved first and also
					// renamed to textGroupName.
					DbParameter[] args = DbParameters.Create(parentConfigId, currentTextGroupId);

					Connection.ExecuteStatement("UPDATE PORTAL_TEXTGROUP SET configid = ?, name = ? WHERE textgroupid = ?", parentConfigId, textGroupName, currentTextGroupId);
					Connection.ExecuteStatement("UPDATE PORTAL_TEXTGROUP_ENTRY SET configid = ? WHERE textgroupid = ?", args);
					Connection.ExecuteStatement("UPDATE PORTAL_TEXT SET configid = ? WHERE textid IN (SELECT textid FROM PORTAL_TEXTGROUP_ENTRY WHERE textgroupid = ?)", args);
					Connection.ExecuteStatement("UPDATE PORTAL_TEXT_LANG SET configid = ? WHERE textid IN (SELECT textid FROM PORTAL_TEXTGROUP_ENTRY WHERE textgroupid = ?)", args);

					// History rows are moved on a best-effort basis. A failure is only logged so
					// that publishing still commits.
					try
					{
						Connection.ExecuteStatement("UPDATE PORTAL_UNITHISTORY SET configid = ? WHERE unittype = ? AND unitid = ?", parentConfigId, UnitType.textgroup.ToString(), oldTextGroup.Id);

						IEntityCollection<TextGroupText> texts = FindTextsById(oldTextGroup.Id);
						if (texts != null)
						{
							string sqlInClause = string.Join(",", texts.Select(i => i.Id));

							Connection.ExecuteStatement("UPDATE PORTAL_UNITHISTORY SET configid = ? WHERE unittype = ? AND unitid in (" + sqlInClause + ")", parentConfigId, UnitType.textgroupentry.ToString());
						}
					}
					catch (Exception ex)
					{
						Log.Current.Warning(LogFacilities.Database, string.Format(CultureInfo.InvariantCulture, "Moving unit history for text group \"{0}\" and its texts failed (ConfigId: {1}, VerticalId: {2}).", textGroupName, movedConfigId, hierarchy.VerticalId), ex);
					}
				}

				// set unit history for the solid data inside this operation
				ConfigurationInfoDao configurationInfoDao = new ConfigurationInfoDao
				{
					Connection = Connection
				};

				ConfigurationInfo fromConfig = configurationInfoDao.ReadById(movedConfigId);
				ConfigurationInfo toConfig = configurationInfoDao.ReadById(parentConfigId);
				TextGroup textGroup = ReadById(currentTextGroupId);

				string info = string.Format(CultureInfo.InvariantCulture, "Moved from \"{0}\" to \"{1}\".", fromConfig.Name, toConfig.Name);
				UnitHistoryInfo historyInfo = new UnitHistoryInfo { Text = info };

				// Both the resulting group and the old one get a Publish history entry carrying
				// the same "Moved from" text.
				UnitHistory.Add(Connection, "Publish", textGroup, oldTextGroup, historyInfo);

				if (oldTextGroup != null)
				{
					UnitHistory.Add(Connection, "Publish", oldTextGroup, null, historyInfo);
				}

				transaction.Commit();
				return textGroup;
			}
		}

		public TextGroupStats ReadTextGroupStats(IConfigAndVerticalIdHierarchy configAndVertical, string textGroupName, int langId)
		{
			string sqlGroup = "SELECT textgroupid FROM portal_textgroup WHERE (verticalid = 0 Or verticalid = ?) " +
									"AND configid IN " + Sql.InClause(configAndVertical) +
									" AND name = ? ORDER BY configid DESC";

			DataTable dtTextGroupIds = Connection.ExecuteQuery(sqlGroup, configAndVertical.VerticalId, textGroupName);
			if (dtTextGroupIds.IsEmpty())
			{
				return null;
			}

			string sqlTextGroupIds = Sql.InClause(dtTextGroupIds.Rows.Cast<DataRow>().Select(row => row.GetInt32("textgroupid", -1)));

			string sqlTextsCountTotal = "SELECT count(*) As textanz FROM portal_textgroup_entry WHERE textgroupid IN " + sqlTextGroupIds;
			// The results are converted to int whatever numeric type the provider returns for
			// COUNT(*). Counts cover all groups with this name in the hierarchy, not only the most
			// specific one.
			int numberOfTexts = Convert.ToInt32(Connection.ExecuteQueryScalar(sqlTextsCountTotal), CultureInfo.InvariantCulture);

			string sqlTextsCountLanguageIndependant = "SELECT count(*) AS textanz FROM portal_textgroup_entry, portal_text_lang WHERE textgroupid IN " + sqlTextGroupIds + " AND portal_textgroup_entry.textid = portal_text_lang.textid AND portal_text_lang.langid = ?";
			int numberOfLanguageTexts = Convert.ToInt32(Connection.ExecuteQueryScalar(sqlTextsCountLanguageIndependant, langId), CultureInfo.InvariantCulture);

			return new TextGroupStats
			{
				NumberOfTexts = numberOfTexts,
				NumberOfLanguageTexts = numberOfLanguageTexts
			};
		}

		/// <summary>
		/// Internal find method to read textgroups and their texts based on given filter.
		/// </summary>
		/// <param name="configAndVertical">The active configuration and vertical identities.</param>
		/// <param name="filterText">An optional filter text.</param>
		/// <param name="filterValue">The filter text parameter.</param>
		private IEnumerable<TextGroup> FindWhere(IConfigAndVerticalId configAndVertical, string filterText = null, object filterValue = null)
		{
			bool hasFilter = !string.IsNullOrEmpty(filterText);

			IEntityWriter groupsWriter = EntityWriterProvider.Default.CreateEntityWriter();

			// filterText is pasted into the SQL as written and must carry its own leading AND and
			// a single "?". Its value is appended after verticalId and configId to match the
			// placeholder order.
			string query = string.Format(CultureInfo.InvariantCulture, @"SELECT textgroupid, name, verticalid, configid FROM portal_textgroup ptg WHERE (verticalid = ? OR verticalid = 0) AND configid = ? {0} ORDER BY name, verticalid DESC", filterText ?? string.Empty);

			var parameters = new List<object> { configAndVertical.VerticalId, configAndVertical.ConfigId };
			if (hasFilter)
			{
				parameters.Add(filterValue);
			}

			DataTable groupsDataTable = Connection.ExecuteQuery(query, parameters.ToArray());

			EntityDataTools.Read<TextGroup>(groupsDataTable, groupsWriter);

			string textGroupIdsQuery = "SELECT textgroupid FROM portal_textgroup WHERE configid = ? " + (filterText ?? string.Empty) + " AND (verticalid = ? OR verticalid = 0)";
			if (Database.IsOracle)
			{
				// Oracle gets the (+) outer join syntax and other databases get LEFT OUTER JOIN.
				// Either way, texts without any translation still produce one row with a null
				// langid and text.
				query = "SELECT pt.textid, pte.textgroupid, pte.nr, pt.meaning, pt.default_text, ptl.langid, ptl.text" +
						" FROM portal_textgroup_entry pte, portal_text pt, portal_text_lang ptl" +
						" WHERE pte.textid = pt.textid AND pt.textid = ptl.textid(+) AND pte.textgroupid IN (" + textGroupIdsQuery + ")" +
						"ORDER BY pte.textgroupid, pte.nr, ptl.langid";
			}
			else
			{
				query = "SELECT pt.textid, pte.textgroupid, pte.nr, pt.meaning, pt.default_text, ptl.langid, ptl.text" +
						" FROM portal_textgroup_entry pte INNER JOIN portal_text pt ON pte.textid = pt.textid LEFT OUTER JOIN portal_text_lang ptl ON pt.textid = ptl.textid" +
						" WHERE pte.textgroupid IN (" + textGroupIdsQuery + ")" +
						"ORDER BY pte.textgroupid, pte.nr, ptl.langid";
			}

			// The filter's placeholder sits in textGroupIdsQuery between "configid = ?" and the
			// verticalid placeholder. Its value is therefore inserted at position 1, giving
			// (configId, filterValue, verticalId). This order is the reverse of the first query,
			// which binds verticalId before configId.
			parameters = new List<object> { configAndVertical.ConfigId, configAndVertical.VerticalId };
			if (hasFilter)
			{
				parameters.Insert(1, filterValue);
			}

			// Raised to 300 seconds for the texts query, which joins every entry, text and
			// translation of the matching groups. The setting stays on the shared connection after
			// the call.
			Connection.CommandTimeout = 300;
			DataTable textsDataTable = Connection.ExecuteQuery(query, parameters.ToArray());

			bool convertPlaceholders = LegacyTools.ShouldConvertPlaceholders();
			int textColumnIndex = textsDataTable.ToColumnIndex("text");
			int languageIdColumnIndex = textsDataTable.ToColumnIndex("langid");

			EntityDataTools.Read(
				textsDataTable,
				groupsWriter,
				new EntityReaderInfo[]
				{
					new EntityReaderInfo<TextGroupText> { KeyColumn = 0 },
					new EntityReaderInfo
					{
						Action = (row, reader, writer) =>
						{
							object value = row[textColumnIndex];
							if (value == DBNull.Value)
							{
								return;
							}

							TextGroupText text = (TextGroupText) writer.CurrentEntity;
							string languageText = (string) value;
							if (convertPlaceholders)
							{
								languageText = LegacyTools.ForceConvertPlaceholders(languageText);
							}

							text.SetTextForLanguage(row.GetInt32(languageIdColumnIndex), languageText);
						}
					}
				});

			IEntityCollection<TextGroup> textGroups = groupsWriter.GetRootCollectionOrEmpty<TextGroup>();
			IEntityCollection<TextGroupText> texts = groupsWriter.GetRootCollectionOrEmpty<TextGroupText>();
			LegacyTools.ConvertPlaceholders(texts);
			BuildTexts(textGroups, texts);

			return EnterpriseDifferentiator.Filter(textGroups);
		}

		/// <summary>
		///   Reads a TextGroup from the database that matches the specified identifier (<paramref name="textId" />).
		///   The (first) TextGroup to which the TextGroupText belongs is returned.
		/// </summary>
		/// <param name = "textId">Identifier of the text to find the textgroup for.</param>
		/// <exception cref="DataAccessException"><para>Failed to read textgroups from database.</para></exception>
		public TextGroup ReadByTextId(int textId)
		{
			// A text can belong to several groups, and only the first group read is returned.
			DataTable dataTable = Connection.ExecuteQuery("SELECT * FROM portal_textgroup WHERE textgroupid in (\r\n" +
			                                              "SELECT DISTINCT textgroupid \r\n" +
			                                              "FROM PORTAL_TEXTGROUP_ENTRY\r\n" +
			                                              "WHERE textid = ?)", textId);
			if (dataTable.IsEmpty())
			{
				return null;
			}

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(dataTable, writer, new EntityReaderInfo<TextGroup>());

			return writer.GetRootCollectionOrEmpty<TextGroup>().FirstOrDefault();
		}

		public int GetTextGroupId(int verticalId, int configId, string name)
		{
			object result;
			// This matches the exact vertical, name and config, with no hierarchy lookup. A
			// missing row gives -1.
			if ((result = Connection.ExecuteQueryScalar("SELECT textgroupid FROM portal_textgroup WHERE verticalid = ? AND name = ? AND configid = ?", verticalId, name, configId)) == null)
			{
				return -1;
			}

			return Convert.ToInt32(result, CultureInfo.InvariantCulture);
		}

		public int Create(string name, int configId, int verticalId)
		{
			var textGroup = new TextGroup
			{
				Name = name,
				ConfigId = configId,
				VerticalId = verticalId
			};

			textGroup = Create(textGroup);
			return textGroup.Id;
		}
		/// <summary>
		/// Builds the texts of the specified <see cref="TextGroup"/>s using the data provided in <paramref name="texts"/>.
		/// </summary>
		/// <param name="textGroups">The textgroups to build the texts for.</param>
		/// <param name="texts">Yield-enabled iterator to provide textgroup/text data.</param>
		private static void BuildTexts(IEntityCollection<TextGroup> textGroups, IEnumerable<TextGroupText> texts)
		{
			if (texts == null)
			{
				return;
			}

			TextGroup textGroup = null;
			foreach (TextGroupText text in texts)
			{
				// A lookup happens only when the group id changes, which assumes texts arrive
				// grouped by textgroupid, as the ORDER BY in FindWhere provides. When TryGetById
				// fails, textGroup becomes null, so the next text looks up again.
				if (textGroup == null || textGroup.Id != text.TextGroupId)
				{
					textGroups.TryGetById(text.TextGroupId, out textGroup);
				}

				if (textGroup == null)
				{
					Log.Current.Warning(LogFacilities.Cache, string.Format(CultureInfo.InvariantCulture, "Warning! Textgroup text #{0} has no textgroup and will therefore be ignored.", text.Id));
				}
				else
				{
					textGroup.Texts.Add(text);
				}
			}
		}
	}
}
