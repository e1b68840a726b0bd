/*
 * Stores and reads records linking text groups and their numbered entries to configurations.
 * Create inserts one row and takes the generated identity as the entity's Id. Find joins each
 * usage to its text group name and, where present, the entry's default text and text id, then
 * builds one entity per distinct key. Delete clears the whole usage table.
 */
namespace update.Configuration.Dao {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using update.Configuration.Contracts;
	using update.Configuration.Dao.Contracts;
	using update.Configuration.Data;
	using update.Configuration.Entities;
	using update.Configuration.Extensions;
	using update.Configuration.Security;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Annotations;

	[Export(typeof(IFindDao<ApplicationTextUsage>), Scope = "$transient")]
	internal class ApplicationTextUsageDao : SimpleDaoBase<ApplicationTextUsage> {
		public ApplicationTextUsageDao() {
			// The access check runs in the constructor, so a caller without access fails before
			// any method can run.
			Permission.DemandAccess(typeof(ApplicationTextUsage));
		}

		public ApplicationTextUsage Create([NotNull] ApplicationTextUsage entity) {
			if (entity == null) {
				throw new ArgumentNullException("entity");
			}
			// The create check needs the entity's config and vertical ids, so the entity is cast
			// to IConfigAndVerticalId before any insert.
			Permission.DemandCreateAccess((IConfigAndVerticalId)entity);
			// The generated identity is written back onto the same instance, which is then
			// returned.
			entity.Id = Connection.ExecuteIdentityInsert(
										"PORTAL_APPLICATION_TEXTUSAGE",
										"usageid",
										"configid, verticalid, textgroupid, nr, storedate",
										"VALUES (",
										"?,?,?,?,?)",
										Sql.NullIfNegative(entity.ConfigId),
										Sql.NullIfNegative(entity.VerticalId),
										entity.TextGroupId,
										Sql.NullIfNegative(entity.Index),
										Sql.Value(entity.Date)
										);
			return entity;
		}

		public override IEnumerable<ApplicationTextUsage> Find(IConfigAndVerticalId configAndVertical) {
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			var table = Connection.ExecuteQuery(
@"SELECT DISTINCT
	pat.textgroupid,
	ptg.name,
	pat.nr,
	pt.default_text,
	pt.textid
FROM
	portal_textgroup ptg
JOIN portal_application_textusage pat ON ptg.textgroupid = pat.textgroupid
LEFT OUTER JOIN portal_textgroup_entry ptge ON pat.textgroupid = ptge.textgroupid AND pat.nr = ptge.nr 
LEFT OUTER JOIN portal_text pt ON pt.textid = ptge.textid
WHERE ptg.textgroupid IN (select textgroupid from portal_application_textusage)
ORDER BY pat.textgroupid, pat.nr");
			// Column positions are looked up once by name, so the per-row action below can read
			// fields by index.
			var textGroupNameColumnIndex = table.ToColumnIndex("name");
			var defaultTextColumnIndex = table.ToColumnIndex("default_text");
			var textIdIndex = table.ToColumnIndex("textid");
			var textGroupIdIndex = table.ToColumnIndex("textgroupid");
			var nrIndex = table.ToColumnIndex("nr");
			// Rows are grouped by text group and text id, so the same pair collapses into one
			// entity; rows without a text id are grouped by text group and usage number.
			Func<DataRow, object> keyBuilder = row => row[textIdIndex] == DBNull.Value
				? string.Format(CultureInfo.InvariantCulture, "{0}/#{1}", row[textGroupIdIndex], row[nrIndex])
				: string.Format(CultureInfo.InvariantCulture, "{0}/{1}", row[textGroupIdIndex], row[textIdIndex]);
			// Each row is assigned to an entity by the key above, and the action then fills name,
			// default text and text id on the writer's current entity for that row.
			EntityDataTools.Read(table, writer, new EntityReaderInfo<ApplicationTextUsage> {
				KeyBuilder = keyBuilder
			}, new EntityReaderInfo {
				Action = (r, reader, w) => {
					var entity = (ApplicationTextUsage)w.CurrentEntity;
					var textgroupName = r[textGroupNameColumnIndex];
					entity.TextGroupName = (string)textgroupName;
					var defaultText = r[defaultTextColumnIndex];
					// The outer joins give DBNull when a usage number has no entry or text, so
					// these properties are set only when a value is present.
					if (defaultText != DBNull.Value) {
						entity.DefaultText = (string) defaultText;
					}
					var textId = r[textIdIndex];
					if (textId != DBNull.Value) {
						entity.TextId = (int)textId;
					}
				}
			});
			// Yields an empty collection rather than null when the query returns no rows.
			return writer.GetRootCollectionOrEmpty<ApplicationTextUsage>();
		}

		public void Delete() {
			Connection.ExecuteStatement("DELETE FROM portal_application_textusage");
		}
	}
}
