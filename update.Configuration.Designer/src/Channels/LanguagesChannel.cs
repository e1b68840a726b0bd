/*
 * Exposes reading, creating, updating, batch updating and deleting of languages for the designer.
 * Create and both updates run their DAO writes in one transaction. They then check the whole
 * language hierarchy, linked by parent name, for cycles before committing, so a cycle throws and
 * the transaction is never committed. After a successful write, including Delete, the designer
 * session cache is invalidated in full.
 */
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Lib;
using update.Web.Base.Contracts.Channels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace update.Configuration.Designer.Channels
{
	/// <summary>
	/// LanguagesChannel.
	/// </summary>
	[Channel]
	[DemandAccess(typeof(Language))]
	public class LanguagesChannel : Channel
	{
		[ChannelMethod]
		internal Language Read(int languageId)
		{
			using (var connection = Database.OpenConnection())
			{
				return this.CreateDao<LanguageDao>(connection).ReadById(languageId);
			}
		}

		/// <summary>
		/// Creates a new language and the corresponding login language.
		/// </summary>
		/// <param name="language">The entity to create.</param>
		/// <returns>The created entity.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(Language), EntityAccessType.Create)]
		internal Language Create(Language language)
		{
			using (var connection = Database.OpenConnection())
			{
				using (var transaction = connection.BeginTransaction())
				{
					var languageDao = this.CreateDao<LanguageDao>(connection);
					languageDao.Create(language);
					// The login language reuses the language's id and gets a display order of id
					// plus 1000, e.g. id 5 gives 1005. It belongs to the session's current
					// configuration.
					var loginLanguage = new LoginLanguage
					{
						Id = language.Id,
						ImageFileName = null,
						Description = null,
						DisplayOrder = language.Id + 1000,
						ConfigId = Session.ConfigId
					};
					var loginLanguageDao = this.CreateDao<LoginLanguageDao>(connection);
					loginLanguageDao.Create(loginLanguage);

					// The check runs after the writes but before Commit, so a cycle throws and
					// Commit is never reached.
					CheckCycles(languageDao);

					transaction.Commit();
					// The cache is cleared only after a successful commit, so a rejected save
					// leaves it untouched.
					DesignerSession.Current.Cache.Invalidate(null);
				}
				return language;
			}
		}

		[ChannelMethod]
		[DemandAccess(typeof(Language), EntityAccessType.Write)]
		internal void Update(Language language)
		{
			using (var connection = Database.OpenConnection())
			{
				using (var transaction = connection.BeginTransaction())
				{
					var languageDao = this.CreateDao<LanguageDao>(connection);
					languageDao.Update(language);

					CheckCycles(languageDao);

					transaction.Commit();
					DesignerSession.Current.Cache.Invalidate(null);
				}
			}
		}

		[ChannelMethod]
		[DemandAccess(typeof(Language), EntityAccessType.Write)]
		internal void UpdateBatch(Language[] languages)
		{
			using (var connection = Database.OpenConnection())
			{
				using (var transaction = connection.BeginTransaction())
				{
					var languageDao = this.CreateDao<LanguageDao>(connection);
					foreach (var language in languages)
					{
						languageDao.Update(language);
					}

					// Checking once after all updates means only the final hierarchy must be free
					// of cycles, not each intermediate step.
					CheckCycles(languageDao);

					transaction.Commit();
					DesignerSession.Current.Cache.Invalidate(null);
				}
			}
		}

		[ChannelMethod]
		[DemandAccess(typeof(Language), EntityAccessType.Delete)]
		internal void Delete(int languageId, Contracts.Services.UnitHistoryInfo historyInfo = null)
		{
			using (var connection = Database.OpenConnection())
			{
				// Unlike the other writes, Delete uses no transaction and no cycle check.
				this.CreateDao<LanguageDao>(connection).Delete(languageId, historyInfo);
				DesignerSession.Current.Cache.Invalidate(null);
			}
		}

		private static void CheckCycles(LanguageDao languageDao)
		{
			// Maps each language name to its parent name; two languages with the same name make
			// ToDictionary throw.
			var tree = languageDao.FindAll().ToDictionary(l => l.Name, l => l.ParentName);
			foreach (var key in tree.Keys)
			{
				var list = new List<string> { key };
				bool hasNext;
				bool cycleDetected = false;
				var next = key;
				do
				{
					// A null parent is replaced before the lookup because Dictionary.ContainsKey
					// throws on a null key.
					var skey = tree[next] ?? String.Empty;
					// The walk ends once a parent name is not itself a language.
					hasNext = tree.ContainsKey(skey);
					if (hasNext)
					{
						// Revisiting a name already on the path means a cycle. E.g. A→B, B→A:
						// start A, add B, then A is found again and the path is "A - B".
						if (list.Contains(skey))
						{
							cycleDetected = true;
							break;
						}
						list.Add(skey);
						next = skey;
					}
				} while (hasNext);

				if (cycleDetected)
				{
					// The message lists the whole path walked, which can include names leading
					// into the cycle, e.g. C→A, A→B, B→A gives "C - A - B".
					throw new ConfigurationException(Contracts.ErrorUids.Default.CyclicLanguageHierarchy, string.Format(CultureInfo.InvariantCulture, "Following cycle was detected in the hierarchy: '{0}', save was aborted.", string.Join(" - ", list.ToArray())));
				}
			}
		}
	}
}
