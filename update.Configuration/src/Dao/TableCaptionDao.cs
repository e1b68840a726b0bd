namespace update.Configuration.Dao
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using System.Linq;
	using update.Configuration.Contracts;
	using update.Configuration.Dao.Contracts;
	using update.Configuration.Data;
	using update.Configuration.Entities;
	using update.Configuration.Lib;
	using update.Configuration.Security;
	using update.Configuration.Contracts.Services;
	using update.Lib.Contracts;
	using update.Lib.Extensions;
	using TableCaption = update.Configuration.Entities.TableCaption;
	using TableCaptionField = update.Configuration.Entities.TableCaptionField;

	/// <summary>
	/// Represents a Read-Create-Update-Delete object for table captions stored in the database.
	/// </summary>
	[Export(typeof(IFindDao<TableCaption>), Scope = "$transient")]
	internal class TableCaptionDao : SimpleDaoBase<TableCaption>
	{
		/// <summary>
		/// Finds table captions by config id in the given database.
		/// </summary>
		/// <param name="configAndVertical">All table captions by this config should be found.</param>
		/// <returns>
		/// An enumerable collection of table captions found for the given <paramref name="configAndVertical">configuration</paramref>.
		/// </returns>
		public override IEnumerable<TableCaption> Find(IConfigAndVerticalId configAndVertical)
		{
			return Read(configAndVertical, null);
		}

		/// <summary>
		/// Finds table captions by config id in the given database.
		/// </summary>
		/// <param name="hierarchy">All table captions with this or parent config should be found.</param>
		/// <returns>
		/// An enumerable collection of table captions found for the given <paramref name="hierarchy">configurations</paramref>.
		/// </returns>
		public IEnumerable<TableCaption> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			return DaoTools.Find(this, hierarchy);
		}

		/// <summary>
		/// Reads a table caption by its ID.
		/// </summary>
		/// <param name="id">The ID of the item to read.</param>
		/// <returns>The table caption entity identified by <paramref name="id"/>; otherwise, <c>null</c>.</returns>
		public TableCaption ReadById(int id)
		{
			return Read(null, new[] { id }).FirstOrDefault();
		}

		/// <summary>
		/// Reads a table caption by its name within the given hierarchy.
		/// Level of hierarchy defines at which level of inheritence the search is executed.
		/// </summary>
		/// <param name="hierarchy">The database with the highest level of hierarchy to start the search.</param>
		/// <param name="name">The name of the item to read.</param>
		/// <param name="nextParent">Whether the search is for one (<c>false</c>) or more (<c>true</c>) parents starting from Config in vertical</param>
		/// <returns>The table caption entity identified by <paramref name="name" />; otherwise, <c>null</c>.</returns>
		public TableCaption ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name, bool nextParent)
		{
			object[] param = { name, hierarchy.VerticalId };
			string sqlInClause = Sql.InClause(hierarchy);
			string whereClause = string.Concat("configid IN ", sqlInClause);
			if (nextParent)
			{
				// With nextParent the caption's own config is excluded, so only parents in the
				// hierarchy are searched.
				whereClause = string.Concat("configid <> ? AND ", whereClause);
				// The parameter order must follow the placeholders: name, then the excluded config
				// id, then the vertical id.
				param = new object[] { name, hierarchy.ConfigId, hierarchy.VerticalId };
			}

			// Ordering by config id and vertical id descending puts the highest config and the
			// specific vertical ahead of vertical 0, so the first row wins.
			string nameStatement = PrepareStatement(
				@"
				SELECT tablecaptionid
				FROM portal_table_caption
				WHERE tablecaptionname = ? AND {0} AND (verticalid = 0 or verticalid = ?)
				ORDER BY configid DESC, verticalid DESC
			",
				whereClause);

			var nameTable = Connection.ExecuteQuery(nameStatement, param);

			if (nameTable.IsEmpty())
            {
                return null;
            }
			
			// Only the id is taken from the name query; the full caption, with fields and
			// specials, is loaded by a second read.
			int id = nameTable.Rows[0].GetInt32(0);
			return Read(null, new[] { id }).FirstOrDefault();
		}

		/// <summary>
		/// Creates a table caption with the given name and table id in the given configuration.
		/// </summary>
		/// <param name="configAndVertical">A config and vertical that identifies the configuration in which the caption should be created.</param>
		/// <param name="name">The name of the table caption to create. The name must be unique per configuration.</param>
		/// <param name="tableId">The table ID of the tc. The value must exist in the <c>portal_tables</c> table.</param>
		/// <param name="history">Unit history information.</param>
		/// <returns>The ID of the created object.</returns>
		/// <exception cref="SecurityException">the user does not have permission to create table captions in the current configuration.</exception>
		public int Create(IConfigAndVerticalId configAndVertical, string name, int tableId, UnitHistoryInfo history = null)
		{
			Permission.DemandCreateAccess(typeof(update.Configuration.Entities.TableCaption));
			Permission.DemandCreateAccess(configAndVertical);

			// A caption with the same name in the same config and vertical already exists; -1 is
			// returned instead of an id and nothing is written.
			if (!Connection.ExecuteQuery("SELECT tablecaptionid FROM portal_table_caption WHERE tablecaptionname = ? AND verticalid = ? AND configid = ?", name, configAndVertical.VerticalId, configAndVertical.ConfigId).IsEmpty())
			{
				return -1;
			}

			return Connection.WithinTransaction(
				 c =>
				 {
					 int id = c.ExecuteIdentityInsert(
						  "portal_table_caption",
						  "tablecaptionid",
						  "verticalid, tableid, tablecaptionname, configid",
						  "VALUES (",
						  "?,?,?,?)",
						  configAndVertical.VerticalId, tableId, name, configAndVertical.ConfigId);

					 // The history entry is written inside the same transaction as the insert, so
					 // a failed history write also drops the new row.
					 c.AddCreate(ReadById(id), history);
					 return id;
				 });
		}

		/// <summary>
		/// Copies a table caption as a new one with the given name.
		/// </summary>
		/// <param name="configAndVertical">A config and vertical that identifies the configuration in which the caption should be copied.</param>
		/// <param name="sourceId">Source caption ID. The value must exist in the <c>portal_table_caption</c> table.</param>
		/// <param name="name">The name of the item to create. The name must be unique per configuration.</param>
		/// <param name="history">Unit history information.</param>
		/// <returns>The ID of the copied table caption.</returns>
		/// <exception cref="SecurityException">The user does not have permission to copy entities.</exception>
		/// <exception cref="SecurityException">The user does not have permission to create entities in the current configuration.</exception>
		public int Copy(IConfigAndVerticalId configAndVertical, int sourceId, string name, UnitHistoryInfo history = null)
		{
			Permission.DemandCopyAccess(typeof(TableCaption));
			Permission.DemandCreateAccess(configAndVertical);

			if (string.IsNullOrEmpty(name))
			{
				// An empty name falls back to the source's name; in the same configuration that
				// name usually already exists and the copy is then refused below.
				name = ReadNameFromId(sourceId);
			}

			// No name could be found, for example when the source id does not exist; -1 signals
			// that nothing was copied.
			if (string.IsNullOrEmpty(name))
			{
				return -1;
			}

			if (ReadIdFromName(configAndVertical, name) != -1)
			{
				return -1;
			}

			return Connection.WithinTransaction(
				c =>
				{
					// The caption row is copied with INSERT ... SELECT, taking config, vertical
					// and name from the arguments and all other columns from the source.
					int newId = c.ExecuteIdentityInsert(
						"portal_table_caption",
						"tablecaptionid",
						" verticalid, tableid, tablecaptionname, prefixtextgroupid, prefixtextid, formattextgroupid, formattextid, configid, imagename, description",
						"SELECT",
						" ?, tableid, ?, prefixtextgroupid, prefixtextid, formattextgroupid, formattextid, ?, imagename, description FROM portal_table_caption WHERE tablecaptionid = ?",
						configAndVertical.VerticalId, name, configAndVertical.ConfigId, sourceId);

					// Child rows are copied with the new caption id, keeping their field numbers
					// and special numbers, so positions still point at the right special.
					c.ExecuteStatement("INSERT INTO portal_tc_fields (tablecaptionid, nr, fieldid, tableid, linkid) SELECT ?, nr, fieldid, tableid, linkid FROM portal_tc_fields WHERE tablecaptionid = ?", newId, sourceId);
					c.ExecuteStatement("INSERT INTO portal_tc_special (tablecaptionid, specnr, formattextgroupid, formattextid) SELECT ?, specnr, formattextgroupid, formattextid FROM portal_tc_special WHERE tablecaptionid = ?", newId, sourceId);
					c.ExecuteStatement("INSERT INTO portal_tc_special_fields (tablecaptionid, specnr, pos) SELECT ?, specnr, pos FROM portal_tc_special_fields WHERE tablecaptionid = ?", newId, sourceId);

					// Both the copy and its source are read back inside the transaction to record
					// the copy in the history.
					c.AddCopy(ReadById(newId), ReadById(sourceId), history);
					return newId;
				});
		}

		/// <summary>
		/// Updates the table caption that is represented by the specified entity.
		/// </summary>
		/// <param name="entity">The entity to update.</param>
		/// <param name="history">Unit history information.</param>
		/// <exception cref="SecurityException">The user does not have permission to update the specific entity.</exception>
		public void Update(TableCaption entity, UnitHistoryInfo history = null)
		{
			Permission.DemandUpdateAccess(entity);

			Connection.WithinTransaction(
				c =>
				{
					string statement = "UPDATE portal_table_caption SET description = ?, formattextgroupid = ?, formattextid = ?, imagename = ?, prefixtextgroupid = ?, prefixtextid = ? WHERE tablecaptionid = ?";
					c.ExecuteStatement(statement, entity.Description, Sql.TextGroupId(entity.FormatTextGroupId), Sql.TextId(entity.FormatTextId), entity.ImageName, Sql.TextGroupId(entity.PrefixTextGroupId), Sql.TextId(entity.PrefixTextId), entity.Id);

					// Children are deleted from the innermost table outwards, special fields
					// before specials before fields, then rebuilt from the entity.
					c.ExecuteStatement("DELETE FROM portal_tc_special_fields WHERE tablecaptionid = ?", entity.Id);
					c.ExecuteStatement("DELETE FROM portal_tc_special WHERE tablecaptionid = ?", entity.Id);
					c.ExecuteStatement("DELETE FROM portal_tc_fields WHERE tablecaptionid = ?", entity.Id);

					foreach (TableCaptionField tableCaptionField in entity.Fields.ToEmptyIfNull())
					{
						tableCaptionField.TableCaptionId = entity.Id;
						// AddField stores the field's TableCaptionFieldId as nr, so field order
						// comes from the entity and is not renumbered.
						AddField(tableCaptionField);
					}

					foreach (TableCaptionSpecial tableCaptionSpecial in entity.Specials.ToEmptyIfNull())
					{
						tableCaptionSpecial.TableCaptionId = entity.Id;
						// Special numbers are reassigned on each update; after the deletes above
						// they restart at 1 in list order.
						tableCaptionSpecial.TableCaptionSpecialId = AddSpecial(tableCaptionSpecial.TableCaptionId, tableCaptionSpecial.FormatTextGroupId, tableCaptionSpecial.FormatTextId);

						foreach (TableCaptionSpecialPosition position in tableCaptionSpecial.Positions.ToEmptyIfNull())
						{
							position.TableCaptionId = entity.Id;
							// Positions take the newly assigned special number, not the one they
							// arrived with.
							position.TableCaptionSpecialId = tableCaptionSpecial.TableCaptionSpecialId;
							AddSpecialField(position.TableCaptionId, position.TableCaptionSpecialId, position.Position);
						}
					}

					c.AddUpdate(entity, history);
				});
		}

		public void UpdateImage(int id, string imageName)
		{
			// A missing caption makes this a no-op, and no history entry is written for image
			// changes.
			TableCaption entity = ReadById(id);
			if (entity != null)
			{
				Permission.DemandUpdateAccess(entity);

				Connection.ExecuteStatement("UPDATE portal_table_caption SET imagename = ? WHERE tablecaptionid = ?", imageName, id);
			}
		}

		/// <summary>
		/// Deletes a table caption with the given id and configId from the database.
		/// </summary>
		/// <param name="id">The id of the table caption to be deleted.</param>
		/// <param name="history">Unit history information.</param>
		/// <returns>The table caption entity which has been deleted.</returns>
		/// <exception cref="SecurityException">The user does not have permissions to delete an entity.</exception>
		public TableCaption Delete(int id, UnitHistoryInfo history = null)
		{
			TableCaption entity = ReadById(id);
			if (entity != null)
			{
				// The permission check is skipped when the caption does not exist; the deletes
				// still run and history receives a null entity.
				Permission.DemandDeleteAccess(entity);
			}

			Connection.WithinTransaction(c =>
				{
					c.ExecuteStatement("DELETE FROM portal_tc_special_fields WHERE tablecaptionid = ?", id);
					c.ExecuteStatement("DELETE FROM portal_tc_special WHERE tablecaptionid = ?", id);
					c.ExecuteStatement("DELETE FROM portal_tc_fields WHERE tablecaptionid = ?", id);
					c.ExecuteStatement("DELETE FROM portal_table_caption WHERE tablecaptionid = ?", id);

					c.AddDelete(entity, history);
				});
			return entity;
		}

		/// <summary>
		/// Adds field to table caption.
		/// </summary>
		/// <param name="field">Table caption field to add.</param>
		private void AddField(TableCaptionField field)
		{
			// A negative link id is stored as NULL.
			Connection.ExecuteStatement(
				"INSERT INTO portal_tc_fields (tablecaptionid, nr, tableid, fieldid, linkid) VALUES (?,?,?,?,?)",
				field.TableCaptionId,
				field.TableCaptionFieldId,
				field.TableId,
				field.FieldId,
				Sql.NullIfNegative(field.LinkId));
		}

		/// <summary>
		/// Adds a new special to table caption.
		/// </summary>
		/// <param name="tableCaptionId">Table caption identifier.</param>
		/// <param name="textGroupId">The group ID of the table caption special's format text.</param>
		/// <param name="textId">The ID of the table caption special's format text.</param>
		/// <returns>New special number.</returns>
		private int AddSpecial(int tableCaptionId, int textGroupId = -1, int textId = -1)
		{
			return Connection.WithinTransaction(c =>
				{
					// Special numbers start at 1. For example, with an existing maximum of 3 the
					// new special gets 4.
					int specNumber = 1;
					using (var specTable = c.ExecuteQuery("SELECT max(specnr) As specnr FROM portal_tc_special WHERE tablecaptionid = ?", tableCaptionId))
					{
						if (!specTable.IsEmpty())
						{
							// max() yields one row with NULL when there are no specials, so the
							// default 0 gives number 1.
							specNumber = specTable.Rows[0].GetInt32("specnr", 0) + 1;
						}
					}

					c.ExecuteStatement(
						"INSERT INTO portal_tc_special (tablecaptionid, specnr, formattextgroupid, formattextid) VALUES (?,?,?,?)",
						tableCaptionId,
						specNumber,
						Sql.TextGroupId(textGroupId),
						Sql.TextId(textId));

					return specNumber;
				});
		}

		/// <summary>
		/// Adds a new special field to table caption.
		/// </summary>
		/// <param name="tableCaptionId">Table caption identifier.</param>
		/// <param name="specialId">Special identifier.</param>
		/// <param name="position">Position.</param>
		private void AddSpecialField(int tableCaptionId, int specialId, int position)
		{
			Connection.ExecuteStatement(
				"INSERT INTO portal_tc_special_fields (tablecaptionid, specnr, pos) VALUES (?,?,?)",
				tableCaptionId,
				specialId,
				position);
		}

		/// <summary>
		/// Reads name from id.
		/// </summary>
		/// <param name="id">Identifier of table caption.</param>
		/// <returns>Name of table caption with matching identifier.</returns>
		private string ReadNameFromId(int id)
		{
			var nameTable = Connection.ExecuteQuery("SELECT tablecaptionname FROM portal_table_caption WHERE tablecaptionid = ?", id);
			if (!nameTable.IsEmpty())
			{
				return nameTable.Rows[0].GetString("tablecaptionname");
			}

			return null;
		}

		/// <summary>
		/// Reads identifier from name.
		/// </summary>
		/// <param name="configAndVertical">Configuration and vertical identifier.</param>
		/// <param name="name">Name of table caption.</param>
		/// <returns>Identifier of table caption with matching name.</returns>
		private int ReadIdFromName(IConfigAndVerticalId configAndVertical, string name)
		{
			var idTable = Connection.ExecuteQuery("SELECT tablecaptionid FROM portal_table_caption WHERE tablecaptionname = ? AND verticalid = ? AND configid = ?", name, configAndVertical.VerticalId, configAndVertical.ConfigId);
			if (!idTable.IsEmpty())
			{
				return idTable.Rows[0].GetInt32("tablecaptionid");
			}

			return -1;
		}

		/// <summary>
		/// Reads all table captions matching the given config and the list of ids.
		/// Parameters can be null to not filter the table captions.
		/// </summary>
		/// <param name="configAndVertical">A config and vertical that identifies the configuration to read.</param>
		/// <param name="ids">A list of the IDs of the table captions.</param>
		/// <returns>An enumerable collection of all table captions matching the combination of config and IDs.</returns>
		private IEnumerable<TableCaption> Read(IConfigAndVerticalId configAndVertical, ICollection<int> ids)
		{
			var conditions = new List<string>();

			if (configAndVertical != null)
			{
				conditions.Add("tc.configid = ? AND (tc.verticalid = ? OR tc.verticalid = 0)");
			}

			// An empty id list is treated like null and adds no id filter.
			if (ids != null && ids.Count > 0)
			{
				conditions.Add("tc.tablecaptionid IN " + Sql.InClause(ids));
			}

			string tableCaptionConditions = string.Join(" AND ", conditions);

			if (tableCaptionConditions.Length == 0)
			{
				// With no filter at all, the always-true condition keeps the WHERE clause valid
				// and every caption is read.
				tableCaptionConditions = "1=1";
			}

			// Parameters are only bound for the config condition; the id list is written into the
			// SQL as an IN clause.
			var tableCaptionParameters = configAndVertical != null
											? new object[] { configAndVertical.ConfigId, configAndVertical.VerticalId }
											: new object[0];

			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			////
			//// Read table captions with their fields
			////
			var readerInfos = new EntityReaderInfo[]
				{
					new EntityReaderInfo<TableCaption>
						{
							Alias = "tc",
						},
					new EntityReaderInfo<TableCaptionField>
						{
							Alias = "tcf",
							AutoAddChildren = false
						}
				}.PrepareRead().TryBuildVerticalFilter("tablecaptionname");

			string statement =
				PrepareStatement(
					@"
				SELECT {0}
				FROM portal_table_caption tc LEFT OUTER JOIN portal_tc_fields tcf
				ON tc.tablecaptionid = tcf.tablecaptionid
				WHERE {1}
				ORDER BY tc.tablecaptionname, tc.verticalid DESC, tcf.nr
			",
					readerInfos.SqlOutputColumns(),
					tableCaptionConditions);

			var table = Connection.ExecuteQuery(statement, tableCaptionParameters);

			// Only read child entities if they are not null
			readerInfos[1].Filter = EntityDataTools.DBNullFilter(table.ToColumnIndex("nr"));

			EntityDataTools.Read(table, writer, readerInfos);

			// Specials are keyed by the first two columns, so the same special number under
			// different captions stays separate. For example captions 12 and 13 with special 1
			// give the keys "12,1" and "13,1".
			Func<DataRow, object> keyBuilder = row => Convert.ToString(row[0], CultureInfo.CurrentCulture) + ',' + Convert.ToString(row[1], CultureInfo.CurrentCulture);

			////
			//// Read table captions specials with positions (child comps)
			////
			readerInfos = new EntityReaderInfo[]
				{
					new EntityReaderInfo<TableCaptionSpecial>
						{
							Alias = "tcs",
							KeyBuilder = keyBuilder
						},
					new EntityReaderInfo<TableCaptionSpecialPosition>
						{
							Alias = "tcsf"
						}
				}.PrepareRead();

			statement =
				PrepareStatement(
					@"
				SELECT {0}
				FROM portal_tc_special tcs, portal_tc_special_fields tcsf
				WHERE tcs.tablecaptionid = tcsf.tablecaptionid AND tcs.specnr = tcsf.specnr
				AND tcs.tablecaptionid IN (SELECT tc.tablecaptionid FROM PORTAL_TABLE_CAPTION tc WHERE {1})
				ORDER BY tcs.tablecaptionid, tcs.specnr
			",
					readerInfos.SqlOutputColumns(),
					tableCaptionConditions);

			table = Connection.ExecuteQuery(statement, tableCaptionParameters);
			EntityDataTools.Read(table, writer, new EntityReaderInfo<TableCaptionSpecial> { KeyBuilder = keyBuilder }, new EntityReaderInfo<TableCaptionSpecialPosition>());

			var rootCaption = writer.GetRootCollectionOrEmpty<TableCaption>();
			var rootSpecial = writer.GetRootCollectionOrNull<TableCaptionSpecial>();
			BuildTableCaptions(rootCaption, rootSpecial);

			return rootCaption;
		}

		/// <summary>
		/// Prepares a SQL statement of different sections.
		/// </summary>
		/// <remarks>Removes all extra white spaces, which can be used to format a SQL statements.</remarks>
		/// <param name="statement">The static statement.</param>
		/// <param name="args">The parts to replace in the statement.</param>
		/// <returns>A cleaned and complete SQL statement.</returns>
		private static string PrepareStatement(string statement, params object[] args)
		{
			// Tabs used to indent the SQL text are removed before running it; newlines remain.
			return string.Format(CultureInfo.InvariantCulture, statement, args).Replace("\t", string.Empty).Trim();
		}

		/// <summary>
		/// Sets the specials in the given table captions.
		/// </summary>
		/// <param name="captions">The table captions specials should be applied to.</param>
		/// <param name="specials">The specials to apply.</param>
		private static void BuildTableCaptions(IEnumerable<TableCaption> captions, IEnumerable<TableCaptionSpecial> specials)
		{
			// Performance improvement: only build table captions when they are actually loaded with specials (so it's not lazy)
			if (captions == null || specials == null)
			{
				return;
			}

			// ToDictionary throws if two captions share an id.
			Dictionary<int, TableCaption> captionMap = captions.ToDictionary(t => t.Id);

			foreach (TableCaptionSpecial tableCaptionSpecial in specials)
			{
				TableCaption caption;
				// Specials whose caption was not read are skipped.
				if (captionMap.TryGetValue(tableCaptionSpecial.TableCaptionId, out caption))
				{
					if (caption.Specials == null)
					{
						caption.Specials = EntityCollection.Create<TableCaptionSpecial>();
					}

					caption.Specials.Add(tableCaptionSpecial);
				}
			}
		}
	}
}
