/*
 * Reads and writes header configuration rows in portal_header and its child tables
 * portal_header_buttons, portal_header_infoareas, portal_header_links and portal_header_special,
 * using the Connection inherited from SimpleDaoBase. Read paths run SQL, map the rows to entities
 * with EntityDataTools.Read into an entity writer, and pass the root collection through
 * EnterpriseDifferentiator.Filter. They then fill in derived values such as VerticalId or a
 * special header's name. A header with a non-negative HeaderGroupId is a normal header tied to a
 * header group, while a negative one marks a special header whose name and vertical live in
 * portal_header_special. The write paths run their statements in a transaction, record UnitHistory
 * and commit at the end; Create and Copy may first extend a header group from another config
 * through HeaderGroupDao.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using Header = update.Configuration.Entities.Header;
using HeaderGroup = update.Configuration.Entities.HeaderGroup;
using HeaderInfoArea = update.Configuration.Entities.HeaderInfoArea;
using HeaderLink = update.Configuration.Entities.HeaderLink;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Registered under the IFindDao&lt;Header&gt; contract with the "$transient" scope.
	/// </summary>
	[Export(typeof(IFindDao<Header>), Scope = "$transient")]
	internal class HeaderDao : SimpleDaoBase<Header>
	{
		/// <summary>
		/// Loads the headers visible for one config and vertical with five queries that share one
		/// entity writer, then attaches buttons, info areas and links to their headers by HeaderId.
		/// A header qualifies when it is listed as special for the config with the given vertical
		/// or vertical 0. It also qualifies when it has a type or a name and sits in a header group
		/// of that vertical or vertical 0.
		/// </summary>
		public override IEnumerable<Header> Find(IConfigAndVerticalId configAndVertical)
		{
			// One writer collects all five entity types, and each is later taken out as its own
			// root collection, so the queries must all run before any attaching starts.
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			// GET ALL HEADERS
			EntityDataTools.Read<Header>(Connection.ExecuteQuery(
				"SELECT * " +
				"FROM portal_header " +
				"WHERE configid = ? AND " +
				"(headerid IN " +
				"(SELECT headerid FROM portal_header_special " +
				"WHERE configid = ? AND (verticalid = ? OR verticalid = 0))" +
				"OR ((headertypeid > 0 OR NOT headername IS NULL)" +
				"AND headergroupid in " +
				"(SELECT headergroupid " +
				"FROM PORTAL_HEADERGROUP " +
				"WHERE (verticalid = ? OR verticalid = 0)))) " +
				"ORDER BY headerid",
				configAndVertical.ConfigId,
				configAndVertical.ConfigId,
				configAndVertical.VerticalId,
				configAndVertical.VerticalId), writer);

			// SPECIAL HEADERS
			EntityDataTools.Read<HeaderSpecial>(Connection.ExecuteQuery(
								"SELECT configid, headerid, headername " +
								"FROM portal_header_special " +
								"WHERE configid = ? AND (verticalid = ? OR verticalid = 0) " +
								"ORDER BY headername, verticalid DESC",
								configAndVertical.ConfigId,
								configAndVertical.VerticalId),
								writer,
								(row, previousRow) => previousRow == null || !Equals(row[2], previousRow[2]));

			// ALL BUTTONS
			EntityDataTools.Read<HeaderButton>(Connection.ExecuteQuery(
				"SELECT headerid, directbuttonname, flags " +
				"FROM portal_header_buttons " +
				"WHERE headerid IN " +
				"(SELECT headerid FROM portal_header WHERE configid = ?) " +
				"ORDER BY headerid, buttonnr",
				configAndVertical.ConfigId),
				writer);

			// ALL INFOAREAS
			EntityDataTools.Read<HeaderInfoArea>(Connection.ExecuteQuery(
				"SELECT headerid, tableid, textgroupid, textid, filtername," +
				" flags, fieldgroupname, headergroupname, sublistkey, linkid, sublistparams," +
				" contextmenu, searchandlistname, formname, processid " +
				"FROM portal_header_infoareas " +
				"WHERE headerid IN " +
				"(SELECT headerid FROM portal_header WHERE configid = ?) " +
				"ORDER BY headerid, nr",
				configAndVertical.ConfigId),
				writer);

			// ALL LINKS
			EntityDataTools.Read<HeaderLink>(Connection.ExecuteQuery(
				"SELECT headerid, textgroupid, textid, messagenr, flags " +
				"FROM portal_header_links " +
				"WHERE headerid IN " +
				"(SELECT headerid FROM portal_header WHERE configid = ?) " +
				"ORDER BY headerid, nr",
				configAndVertical.ConfigId),
				writer);

			// The header list is filtered before the children are attached, so children of headers
			// dropped here find no match below.
			var result = EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<Header>());

			// The child queries cover every header of the config, ordered by headerid and then
			// buttonnr or nr, so each header's children are appended in their stored order.
			foreach (var headerButton in writer.GetRootCollectionOrEmpty<HeaderButton>())
			{
				Header header;
				// Rows whose header is not in result are skipped rather than raising an error.
				if (!result.TryGetById(headerButton.HeaderId, out header))
				{
					continue;
				}
				// Collections are created only on the first child, so a header with no rows of a
				// kind keeps a null collection rather than an empty one.
				if (header.Buttons == null)
				{
					header.Buttons = EntityCollection.Create<HeaderButton>();
				}
				header.Buttons.Add(headerButton);
			}

			// Info areas follow the same attach pattern, kept in nr order.
			foreach (var infoArea in writer.GetRootCollectionOrEmpty<HeaderInfoArea>())
			{
				Header header;
				if (!result.TryGetById(infoArea.HeaderId, out header))
				{
					continue;
				}
				if (header.InfoAreas == null)
				{
					header.InfoAreas = EntityCollection.Create<HeaderInfoArea>();
				}
				header.InfoAreas.Add(infoArea);
			}

			// Links follow the same attach pattern, kept in nr order.
			foreach (var link in writer.GetRootCollectionOrEmpty<HeaderLink>())
			{
				Header header;
				if (!result.TryGetById(link.HeaderId, out header))
				{
					continue;
				}
				if (header.Links == null)
				{
					header.Links = EntityCollection.Create<HeaderLink>();
				}
				header.Links.Add(link);
			}

			// The special query is ordered by headername and then verticalid DESC, and its
			// predicate is true only when headername (column 2) differs from the previous row. For
			// each name only the row with the highest verticalid passes that predicate: rows
			// (Home, vertical 5) and (Home, vertical 0) yield just the vertical 5 one.
			foreach (var special in writer.GetRootCollectionOrEmpty<HeaderSpecial>())
			{
				Header header;
				if (!result.TryGetById(special.HeaderId, out header))
				{
					continue;
				}
				// The name comes from portal_header_special, and -1 for both group and type marks
				// the header as special. FilterHeadersByHeaderGroup then skips it, and ReadById's
				// non-negative group test sends such a header to its special branch.
				header.Name = special.Name;
				header.HeaderGroupId = -1;
				header.HeaderTypeId = -1;
			}

			// Filters again on the headers as they stand after the special overrides changed Name,
			// HeaderGroupId and HeaderTypeId.
			result = EnterpriseDifferentiator.Filter(result);
			// Mutates result in place, so the list returned below is the filtered one.
			FilterHeadersByHeaderGroup(result, configAndVertical);
			return result;
		}

		/// <summary>
		/// Removes headers from the given list in place. It reads the header groups of the config
		/// for the vertical or vertical 0 and leaves the list untouched when none are found.
		/// </summary>
		private void FilterHeadersByHeaderGroup(IList<Header> headers, IConfigAndVerticalId configAndVertical)
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();

			// GET ALL HEADERGROUPS FOR VERTICAL AND CONFIG
			EntityDataTools.Read<HeaderGroup>(Connection.ExecuteQuery(
				"SELECT * " +
				"FROM portal_headergroup " +
				"WHERE (verticalid = ? OR verticalid = 0) AND configId = ?",
				configAndVertical.VerticalId,
				configAndVertical.ConfigId), writer);

			// The HeaderGroup type is handed to IsRegisteredUnit together with each group's name.
			var headerGroupType = typeof(HeaderGroup);
			var headerGroups = writer.GetRootCollectionOrEmpty<HeaderGroup>();

			if (headerGroups.Count == 0)
			{
				return;
			}

			// Walks backwards so RemoveAt only shifts items already visited. With three headers,
			// removing index 2 leaves indexes 0 and 1 in place for the next steps.
			for (int i = headers.Count - 1; i >= 0; --i)
			{
				var header = headers[i];
				// Null entries and special headers, which carry HeaderGroupId -1, are kept as they
				// are.
				if (header == null || header.HeaderGroupId == -1)
				{
					continue;
				}
				var headerGroup = headerGroups.FirstOrDefault(g => g.Id == header.HeaderGroupId);
				// A header whose group is not among the loaded groups is kept.
				if (headerGroup == null)
				{
					continue;
				}
				// A header is dropped only when both hold: its group's name is a registered unit
				// for HeaderGroup, and the application is not the enterprise version.
				if (EnterpriseDifferentiator.IsRegisteredUnit(headerGroup.Name, headerGroupType) && !Application.IsEnterpriseVersion)
				{
					headers.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Returns the distinct special header names across the config hierarchy for the given
		/// vertical or vertical 0.
		/// </summary>
		public IEnumerable<string> FindSpecialHeaderNames(IConfigAndVerticalIdHierarchy hierarchy)
		{
			// The cast selects the IConfigIdHierarchy form of Sql.InClause, whose text is spliced
			// into the SQL, while the vertical id stays a bound parameter.
			var table = Connection.ExecuteQuery(
				"select distinct headername from portal_header_special " +
				"where configid in " + Sql.InClause((IConfigIdHierarchy)hierarchy) + " " +
				"and (verticalid = 0 or verticalid = ?)", hierarchy.VerticalId);
			// Select is deferred, so the names are read from the already filled DataTable only
			// when the caller enumerates the result.
			return table.Rows.Cast<DataRow>().Select(row => row.GetString(0));
		}

		/// <summary>
		/// Returns the special rows of the hierarchy for the vertical or vertical 0, keyed by
		/// headerid.
		/// </summary>
		public IEnumerable<HeaderSpecial> FindSpecialHeaders(IConfigAndVerticalIdHierarchy hierarchy)
		{
			// The order puts, for each headername, the highest configid first and then the highest
			// verticalid, so the first row of each name is the most specific one.
			var table = Connection.ExecuteQuery(
				"SELECT * " +
				"FROM portal_header_special " +
				"WHERE configid in " + Sql.InClause((IConfigIdHierarchy)hierarchy) + " AND (verticalid = 0 or verticalid = ?) " +
				"ORDER BY headername, portal_header_special.configid DESC, verticalid DESC",
				hierarchy.VerticalId);

			var keyColumn = table.ToColumnIndex("headerid");
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(
				table,
				writer,
				new EntityReaderInfo<HeaderSpecial>
				{
					KeyColumn = keyColumn
				});
			return writer.GetRootCollectionOrEmpty<HeaderSpecial>();
		}

		/// <summary>
		/// Loads one header by id, filters it through EnterpriseDifferentiator and fills
		/// VerticalId, plus Name for special headers, from the related table. It returns null when
		/// the row is missing or filtered out.
		/// </summary>
		public Header ReadById(int id)
		{
			var table = Connection.ExecuteQuery("SELECT * FROM portal_header WHERE headerid = ?", id);

			var keyColumn = table.ToColumnIndex("headerid");
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<Header> {KeyColumn = keyColumn});

			var header = EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<Header>()).FirstOrDefault();
			if (header == null)
			{
				return null;
			}
			// A group id from 0 up marks a normal header, whose vertical is its group's vertical;
			// a negative group id is read as a special header.
			if (header.HeaderGroupId >= 0)
			{
				// normal header
				var headerGroup = DaoTools.CreateDao<HeaderGroupDao>(Connection).ReadById(header.HeaderGroupId);
				// A missing group leaves VerticalId as mapped from portal_header.
				if (headerGroup != null)
				{
					header.VerticalId = headerGroup.VerticalId;
				}
			}
			else
			{
				// special header
				var special = ReadSpecialById(id);
				// A missing special row leaves VerticalId and Name as mapped from portal_header.
				if (special != null)
				{
					header.VerticalId = special.VerticalId;
					header.Name = special.Name;
				}
			}
			return header;
		}

		/// <summary>
		/// Creates a header in a group, or a special header when headerGroupId is 0 or below. It
		/// returns the header re-read from the database, or null when an equal header already
		/// exists.
		/// </summary>
		public Header Create(IConfigAndVerticalId configAndVerticalId, string headerName, int headerGroupId, int headerTypeId, UnitHistoryInfo history = null)
		{
			Permission.DemandCreateAccess(typeof(Header));
			Permission.DemandCreateAccess(configAndVerticalId);

			// The special branch checks the same permissions again inside CreateSpecialHeader.
			if (headerGroupId <= 0)
			{
				return CreateSpecialHeader(configAndVerticalId, headerName, history);
			}

			// A group from another config and vertical is first extended into this config, so the
			// id used below may differ from the one passed in.
			headerGroupId = ExtendHeaderGroupIfNecessary(configAndVerticalId, headerGroupId);

			using (var transaction = Connection.BeginTransaction())
			{
				int headerId = -1;
				// A type id from 0 up identifies a typed header that is unique per group, type and
				// config; -1 or below falls back to uniqueness by name. For example, if type 3 in
				// group 12 for config 7 already exists, no row is inserted.
				if (headerTypeId > -1)
				{
					if (!Connection.Exists("SELECT headerid FROM portal_header " +
						"WHERE headergroupid = ? AND headertypeid = ? AND configid = ?",
						headerGroupId, headerTypeId, configAndVerticalId.ConfigId))
					{
						headerId = Connection.ExecuteIdentityInsert("portal_header", "headerid", "headertypeid, headergroupid,configid", "VALUES (", "?,?,?)",
							headerTypeId, headerGroupId, configAndVerticalId.ConfigId);
					}
				}
				else
				{
					if (!Connection.Exists("SELECT headerid FROM portal_header " +
						"WHERE headergroupid = ? AND headername = ? AND configid = ?",
						headerGroupId, headerName, configAndVerticalId.ConfigId))
					{
						headerId = Connection.ExecuteIdentityInsert("portal_header", "headerid",
							"headername, headergroupid,configid", "VALUES (", "?,?,?)",
							headerName, headerGroupId, configAndVerticalId.ConfigId);
					}
				}

				// headerId stays -1 when the duplicate check found a row; in that case nothing is
				// committed and null is returned.
				Header entity = null;

				if (headerId >= 0)
				{
					// The header is re-read inside the transaction, so the returned entity carries
					// the derived VerticalId and the history entry is built from the stored
					// values.
					entity = ReadById(headerId);
					UnitHistory.AddCreate(Connection, entity, history);
					transaction.Commit();
				}

				return entity;
			}
		}

		/// <summary>
		/// Returns the special header with this name for the config and vertical or vertical 0, and
		/// creates it when it is absent. Both the reuse and the create path record a create history
		/// entry and commit.
		/// </summary>
		public Header CreateSpecialHeader(IConfigAndVerticalId configAndVerticalId, string headerName, UnitHistoryInfo history = null)
		{
			Permission.DemandCreateAccess(typeof(Header));
			Permission.DemandCreateAccess(configAndVerticalId);

			using (var transaction = Connection.BeginTransaction())
			{
				// look for existing special header to use it
				object headerIdObj = Connection.ExecuteQueryScalar(
						"SELECT headerid FROM portal_header_special " +
						"WHERE headername = ? AND configid = ? AND (verticalid = ? OR verticalid = 0)",
						headerName, configAndVerticalId.ConfigId, configAndVerticalId.VerticalId);

				int headerId;
				// Both null and DBNull count as no match. A new special header is a portal_header
				// row with a null type and group, plus a portal_header_special row carrying the
				// name, the vertical and a single-space description.
				if (headerIdObj == DBNull.Value || headerIdObj == null)
				{
					// header was not existing in any vertical, create a new one
					headerId = Connection.ExecuteIdentityInsert("portal_header", "headerid", "headertypeid, headergroupid, configid",
						"VALUES (", "Null, Null, ?)",
						configAndVerticalId.ConfigId);

					// and add the name
					Connection.ExecuteStatement("INSERT INTO portal_header_special (headerid, headername, configid, verticalid, description) " +
						"VALUES (?,?,?,?,' ')", headerId, headerName, configAndVerticalId.ConfigId, configAndVerticalId.VerticalId);
				}
				else
				{
					// special header does exist, use it
					headerId = (int)headerIdObj;
				}

				// The header is read back through ReadById, so its Name and VerticalId come from
				// the special row.
				var result = ReadById(headerId);
				UnitHistory.AddCreate(Connection, result, history);
				transaction.Commit();
				return result;
			}

		}


		/// <summary>
		/// Copies a special header into the given config and vertical, keeping the default
		/// destination group of -1.
		/// </summary>
		public Header CopySpecialHeader(IConfigAndVerticalId configAndVerticalId, int sourceHeaderId)
		{
			return Copy(configAndVerticalId, sourceHeaderId, true);
		}

		/// <summary>
		/// Copies a header row and all its buttons, links and info areas under a new id, optionally
		/// into another group. It returns the new header, or null when the target already holds an
		/// equal one, and throws ArgumentException when the source is missing.
		/// </summary>
		public Header Copy(
			IConfigAndVerticalId configAndVerticalId,
			int sourceHeaderId,
			bool isSpecial,
			int destinationGroupId = -1,
			UnitHistoryInfo history = null)
		{
			Permission.DemandCopyAccess(typeof(Header));
			Permission.DemandCreateAccess(configAndVerticalId);

			// -1 means no destination group is given, so no group extension is attempted.
			if (destinationGroupId != -1)
			{
				destinationGroupId = ExtendHeaderGroupIfNecessary(configAndVerticalId, destinationGroupId);
			}

			using (var transaction = Connection.BeginTransaction())
			{
				// The source is read inside the transaction and is also passed as the origin to
				// the copy history.
				var sourceHeader = ReadById(sourceHeaderId);
				if (sourceHeader == null)
				{
					throw new ArgumentException(
						string.Format(CultureInfo.InvariantCulture, "Failed to copy header! The source header id #{0} does not exist", sourceHeaderId));
				}

				if (!isSpecial)
				{
					// Same duplicate rule as Create: by type when the source has a type id from 0
					// up, otherwise by name, both within the destination group and config. A match
					// returns null without committing.
					if (sourceHeader.HeaderTypeId >= 0 &&
						Connection.Exists("select headerid from portal_header where configid = ? and headertypeid = ? and headergroupid = ?",
						configAndVerticalId.ConfigId, sourceHeader.HeaderTypeId, destinationGroupId)
						||
						sourceHeader.HeaderTypeId < 0 &&
						Connection.Exists("select headerid from portal_header where configid = ? and headername = ? and headergroupid = ?",
						configAndVerticalId.ConfigId, sourceHeader.Name, destinationGroupId))
					{
						return null;
					}
				}
				else
				{
					// For special copies the name comes from portal_header_special, and a DBNull
					// name raises the same missing-source error as above.
					object name = Connection.ExecuteQueryScalar(
						"SELECT headername FROM PORTAL_HEADER_SPECIAL WHERE headerid = ?",
						sourceHeaderId);
					if (name == DBNull.Value)
					{
						throw new ArgumentException(
							string.Format(CultureInfo.InvariantCulture, "Failed to copy header! The source header id #{0} does not exist", sourceHeaderId));
					}
					// A special header of that name already present for the config and vertical or
					// vertical 0 stops the copy with null.
					if (Connection.Exists("SELECT headerid FROM portal_header_special " +
						"WHERE configid = ? AND (verticalid = ? OR verticalid = 0) AND headername = ?",
						configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, name))
					{
						return null;
					}
				}

				// INSERT ... SELECT copies the source row column by column and replaces only
				// headergroupid, passed through Sql.NullIfNegative, and configid. The new identity
				// is then used for the child copies.
				int headerId = Connection.ExecuteIdentityInsert(
					"portal_header",
					"headerid",
					"headertypeid, headergroupid, configid, textgroupid, textid, imagename," +
					" headername, displaytype, attrlistname, description",
					"SELECT ",
					"headertypeid, ?, ?, textgroupid, textid, imagename, headername, displaytype, attrlistname, description " +
					"FROM portal_header " +
					"WHERE headerid = ?",
					Sql.NullIfNegative(destinationGroupId), configAndVerticalId.ConfigId, sourceHeaderId);

				// buttons
				Connection.ExecuteStatement("INSERT INTO portal_header_buttons (headerid, buttonnr, directbuttonname) " +
					"SELECT ?, buttonnr, directbuttonname FROM portal_header_buttons " +
					"WHERE headerid = ?", headerId, sourceHeaderId);

				// links
				Connection.ExecuteStatement("INSERT INTO portal_header_links (headerid, nr, textgroupid, textid, messagenr, flags) " +
					"SELECT ?, nr, textgroupid, textid, messagenr, flags " +
					"FROM portal_header_links WHERE headerid = ?", headerId, sourceHeaderId);

				// areas
				Connection.ExecuteStatement("INSERT INTO portal_header_infoareas " +
					"(headerid, nr, tableid, textgroupid, textid, filtername, flags, fieldgroupname, headergroupname, " +
					"sublistkey, linkid, SubListParams, ContextMenu, SearchAndListName, FormName, processid) " +
					"SELECT ?, nr, tableid, textgroupid, textid, filtername, flags, fieldgroupname, " +
					"headergroupname, sublistkey, linkid, SubListParams, ContextMenu, SearchAndListName, FormName, processid " +
					"FROM portal_header_infoareas WHERE headerid = ?",
					headerId, sourceHeaderId);

				// Special copies also get a portal_header_special row with the source's name and
				// description but the target config and vertical.
				if (isSpecial)
				{
					// insert header special
					Connection.ExecuteStatement("INSERT INTO portal_header_special (" +
						"headerid, headername, configid, verticalid, description) " +
						"SELECT ?, headername, ?, ?, description FROM portal_header_special " +
						"WHERE headerid = ?",
						headerId, configAndVerticalId.ConfigId, configAndVerticalId.VerticalId, sourceHeaderId);
				}

				// The re-read header, not the inserted row data, is what the history entry and the
				// caller receive.
				var result = ReadById(headerId);

				UnitHistory.AddCopy(Connection, result, sourceHeader, history);
				transaction.Commit();
				return result;
			}
		}

		/// <summary>
		/// Rewrites all child rows of the header from the entity's collections and then updates the
		/// header row itself. entity.Buttons, InfoAreas and Links must all be non-null, since
		/// Select on a null sequence throws; a header loaded by Find with no rows of a kind still
		/// has null there.
		/// </summary>
		public void Update(Header entity, UnitHistoryInfo history = null)
		{
			Permission.DemandUpdateAccess(entity);

			using (var transaction = Connection.BeginTransaction())
			{
				// BUTTONS
				Connection.ExecuteStatement("DELETE FROM portal_header_buttons WHERE headerid = ?", entity.Id);
				// All three child tables are cleared first, so afterwards only the rows built from
				// the entity exist.
				Connection.ExecuteStatement("DELETE FROM portal_header_infoareas WHERE headerid = ?", entity.Id);
				Connection.ExecuteStatement("DELETE FROM portal_header_links WHERE headerid = ?", entity.Id);

				// The position in the collection becomes buttonnr, counting from 1: the third
				// button is stored with buttonnr 3.
				var buttons = entity.Buttons.Select((order, index) => new
							  {
								  Button = order,
								  Index = index + 1
							  });

				foreach (var button in buttons)
				{
					Connection.ExecuteStatement("INSERT INTO portal_header_buttons (headerid, buttonnr, directbuttonname) " +
						"VALUES (?,?,?)", entity.Id, button.Index, button.Button.ButtonName);
				}

				// INFOAREAS
				var infoAreas = entity.InfoAreas.Select((order, index) => new
								{
									InfoArea = order,
									Index = index + 1
								});

				// Info areas are numbered from 1 the same way, and this nr order is the order in
				// which Find attaches them.
				foreach (var infoArea in infoAreas)
				{
					// The column list here is ordered differently from the one in Copy, so each
					// bound value must line up with this statement's own list.
					Connection.ExecuteStatement("INSERT INTO portal_header_infoareas " +
						"(headerid, nr, tableid, textgroupid, textid, fieldgroupname, headergroupname, filtername, sublistkey, flags, linkid, " +
						"sublistparams, ContextMenu, SearchAndListName, FormName, processid) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)",
						entity.Id,
						infoArea.Index,
						infoArea.InfoArea.TableId,
						Sql.TextGroupId(infoArea.InfoArea.TextGroupId),
						Sql.TextId(infoArea.InfoArea.TextId),
						infoArea.InfoArea.FieldGroupName,
						infoArea.InfoArea.HeaderGroupName,
						infoArea.InfoArea.FilterName,
						infoArea.InfoArea.TabCssName,
						infoArea.InfoArea.Flags,
						Sql.NullIfMin(infoArea.InfoArea.LinkId),
						infoArea.InfoArea.SubListParams,
						infoArea.InfoArea.ContextMenu,
						infoArea.InfoArea.SearchAndListName,
						infoArea.InfoArea.FormName,
						Sql.CrmProcessId(infoArea.InfoArea.ProcessId));
				}

				// LINKS
				var links = entity.Links.Select((order, index) => new
							{
								Link = order,
								Index = index
							});

				// Links take their zero-based position as nr, so the first link is stored with nr
				// 0.
				foreach (var link in links)
				{
					// The text ids and the message number go through the Sql helpers before being
					// bound.
					Connection.ExecuteStatement("INSERT INTO portal_header_links (headerid, nr, textgroupid, textid, messagenr, flags) " +
						"VALUES (?,?,?,?,?,?)",
						entity.Id,
						link.Index,
						Sql.TextGroupId(link.Link.TextGroupId),
						Sql.TextId(link.Link.TextId),
						Sql.NullIfMin(link.Link.MessageNo),
						link.Link.Flags);
				}

				// in addition, update the header entry
				Connection.ExecuteStatement("UPDATE portal_header " +
					"SET imagename = ?, displaytype = ?, textgroupid = ?, textid = ?, description = ? " +
					"WHERE headerid = ?",
					entity.ImageName, entity.Flags, Sql.TextGroupId(entity.TextGroupId), Sql.TextId(entity.TextId),
					entity.Description, entity.Id);

				// update the description of special headers
				if (entity.HeaderGroupId < 0 && !String.IsNullOrEmpty(entity.Description))
				{
					// The description is mirrored into portal_header_special only for special
					// headers and only when it is non-empty, so an empty description leaves the
					// special row's text as it was.
					Connection.ExecuteStatement("UPDATE portal_header_special SET description = ? WHERE headerid = ?",
						entity.Description, entity.Id);
				}

				// The re-read value feeds the history entry; reassigning the parameter does not
				// change the caller's reference.
				entity = ReadById(entity.Id);
				UnitHistory.AddUpdate(Connection, entity, history);
				transaction.Commit();
			}
		}

		public void Delete(int headerId, UnitHistoryInfo history = null)
		{
			// NOTE: if the header is the only element of the header group and the group extends its config parent,
			// delete also the group. Otherwise the group will be extended later and will no longer extend its parent
			if (DeleteHeaderGroupIfSingleHeader(headerId))
			{
				// Returns as soon as the group deletion has taken place.
				return;
			}

			using (var transaction = Connection.BeginTransaction())
			{
				// The read runs inside the transaction, and a missing header ends the call without
				// deleting anything.
				var header = ReadById(headerId);
				if (header == null)
				{
					return;
				}

				// The permission check needs the loaded header, so it comes after the read.
				Permission.DemandDeleteAccess(header);

				// Child and special rows are deleted before the portal_header row itself.
				Connection.ExecuteStatement("DELETE FROM portal_header_buttons WHERE headerid = ?", headerId);
				Connection.ExecuteStatement("DELETE FROM portal_header_infoareas WHERE headerid = ?", headerId);
				Connection.ExecuteStatement("DELETE FROM portal_header_links WHERE headerid = ?", headerId);
				Connection.ExecuteStatement("DELETE FROM portal_header_special WHERE headerid = ?", headerId);
				Connection.ExecuteStatement("DELETE FROM portal_header WHERE headerid = ?", headerId);

				// The header loaded before the deletes is what the history entry records.
				UnitHistory.AddDelete(Connection, header, history);
				transaction.Commit();
			}
		}

		/// <summary>
		/// Finds the most specific header of one type in a named group across the config hierarchy,
		/// including the groups that this group extends.
		/// </summary>
		public Header ReadByGroupName(IConfigAndVerticalIdHierarchy hierarchy, string groupName, int headerTypeId)
		{
			var headerGroupDao = DaoTools.CreateDao<HeaderGroupDao>(Connection);
			var headerGroup = headerGroupDao.ReadByName(hierarchy, groupName);
			if (headerGroup == null)
			{
				return null;
			}

			// build the vertical mapping
			var headerGroups = new List<HeaderGroup>();
			// Extended groups are added only when the named group extends its parent; otherwise
			// only its own id is searched.
			if (headerGroup.ExtendsParent)
			{
				headerGroups.AddRange(headerGroupDao.FindExtendedGroups(hierarchy, groupName, headerGroup.ConfigId));
			}
			// Builds a literal id list: group 12 extending groups 4 and 2 gives "(12,4,2)", which
			// is spliced into the SQL text.
			string parameters = String.Format(CultureInfo.InvariantCulture, "({0})", String.Join(",",
				new[] {headerGroup.Id}.Concat(headerGroups.Select(hg => hg.Id))));

			// ORDER BY configid DESC and then verticalid DESC puts the most specific row first,
			// and FirstOrDefault after filtering takes it.
			string sql = "SELECT portal_header.* " +
				"FROM portal_header, portal_headergroup " +
				"WHERE portal_header.configid in " + Sql.InClause(hierarchy) + " " +
				"AND portal_header.headergroupid in " + parameters + " " +
				"AND portal_header.headertypeid = ? " +
				"AND portal_header.headergroupid = portal_headergroup.headergroupid " +
				"ORDER BY portal_header.headertypeid, portal_header.configid DESC, portal_headergroup.verticalid DESC";

			var table = Connection.ExecuteQuery(sql, headerTypeId);

			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table, writer, new EntityReaderInfo<Header>());

			var header = EnterpriseDifferentiator.Filter(
				writer.GetRootCollectionOrEmpty<Header>()).FirstOrDefault();

			if (header != null)
			{
				// VerticalId comes from whichever group the header was found in; Single throws
				// when the id matches no extended group or several.
				header.VerticalId = header.HeaderGroupId == headerGroup.Id ? headerGroup.VerticalId :
					headerGroups.Single(hg => hg.Id == header.HeaderGroupId).VerticalId;
			}

			return header;
		}

		/// <summary>
		/// Finds the most specific untyped header with the given name in a named group across the
		/// hierarchy, including the groups that this group extends.
		/// </summary>
		public Header ReadSpecialByGroupName(IConfigAndVerticalIdHierarchy hierarchy, string groupName, string headerName)
		{
			// delegate to ReadSpecialByName if groupname is null or empty
			if (String.IsNullOrEmpty(groupName))
			{
				return ReadSpecialByName(hierarchy, headerName);
			}

			var headerGroupDao = DaoTools.CreateDao<HeaderGroupDao>(Connection);
			var headerGroup = headerGroupDao.ReadByName(hierarchy, groupName);
			if (headerGroup == null)
			{
				return null;
			}

			// build the vertical mapping
			var headerGroups = new List<HeaderGroup>();
			if (headerGroup.ExtendsParent)
			{
				headerGroups.AddRange(headerGroupDao.FindExtendedGroups(hierarchy, groupName, headerGroup.ConfigId));
			}

			// Same literal id list as in ReadByGroupName: the group's own id first, then the ids
			// of the extended groups.
			var parameters = String.Format(CultureInfo.InvariantCulture, "({0})", String.Join(",",
				new[] { headerGroup.Id }.Concat(headerGroups.Select(hg => hg.Id))));

			// Only untyped rows (headertypeid IS NULL) with this name match, with the highest
			// configid and vertical first.
			var sql = "SELECT portal_header.* " +
				"FROM portal_header, portal_headergroup " +
				"WHERE portal_header.configid in " + Sql.InClause(hierarchy) + " " +
				"AND portal_header.headergroupid in " + parameters + " " +
				"AND portal_header.headertypeid IS NULL " +
				"AND portal_header.headername = ? " +
				"AND portal_header.headergroupid = portal_headergroup.headergroupid " +
				"ORDER BY portal_header.headername, portal_header.configid DESC, portal_headergroup.verticalid DESC";

			var table = Connection.ExecuteQuery(sql, headerName);

			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table, writer, new EntityReaderInfo<Header>());

			var header = EnterpriseDifferentiator.Filter(
				writer.GetRootCollectionOrEmpty<Header>()).FirstOrDefault();

			if (header != null)
			{
				// VerticalId is resolved from the matching group, as in ReadByGroupName.
				header.VerticalId = header.HeaderGroupId == headerGroup.Id ? headerGroup.VerticalId :
					headerGroups.Single(hg => hg.Id == header.HeaderGroupId).VerticalId;
			}

			return header;
		}

		/// <summary>
		/// Picks the special row with the highest configid and then verticalid, and returns the
		/// full header through ReadById. It returns null when no special row matches, or when
		/// ReadById itself returns null.
		/// </summary>
		[CanBeNull]
		public Header ReadSpecialByName([NotNull] IConfigAndVerticalIdHierarchy hierarchy, [NotNull] string name)
		{
			var table = Connection.ExecuteQuery(
				"SELECT * FROM portal_header_special " +
				"WHERE headername = ? AND configid IN " + Sql.InClause(hierarchy) + " AND (verticalid = 0 or verticalid = ?) " +
				"ORDER BY configid DESC, verticalid DESC",
				name, hierarchy.VerticalId);

			var keyColumn = table.ToColumnIndex("headerid");
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<HeaderSpecial> { KeyColumn = keyColumn });

			var special = writer.GetRootCollectionOrEmpty<HeaderSpecial>().FirstOrDefault();

			return special == null ? null : ReadById(special.HeaderId);
		}

		/// <summary>
		/// Returns the standard headers of a group followed by its special ones, or null when the
		/// group does not exist.
		/// </summary>
		[CanBeNull]
		public IEntityCollection<Header> FindHeadersByGroupId(IConfigAndVerticalIdHierarchy hierarchy, int groupId)
		{
			var headers = FindStandardHeadersByGroupId(hierarchy, groupId);
			if (headers == null)
			{
				return null;
			}

			// The special headers are appended after the standard ones, and the combined list is
			// filtered once more.
			headers.AddRange(FindSpecialHeadersByGroupId(hierarchy, groupId));
			return EnterpriseDifferentiator.Filter(headers);
		}

		/// <summary>
		/// Standard headers are those with a non-null headertypeid, taken from the group and from
		/// the groups it extends.
		/// </summary>
		[CanBeNull]
		public IEntityCollection<Header> FindStandardHeadersByGroupId(IConfigAndVerticalIdHierarchy hierarchy, int groupId)
		{
			var headerGroupDao = DaoTools.CreateDao<HeaderGroupDao>(Connection);

			var headerGroup = headerGroupDao.ReadById(groupId);
			if (headerGroup == null)
			{
				return null;
			}

			// build the vertical mapping
			var headerGroups = new List<HeaderGroup>();
			if (headerGroup.ExtendsParent)
			{
				headerGroups.AddRange(headerGroupDao.FindExtendedGroups(hierarchy, headerGroup.Name, headerGroup.ConfigId));
			}

			// The id list is spliced into the SQL, and this query has no bound parameters.
			var parameters = String.Format(CultureInfo.InvariantCulture, "({0})", String.Join(",",
				new[] { groupId }.Concat(headerGroups.Select(fg => fg.Id))));

			var table = Connection.ExecuteQuery("SELECT portal_header.* " +
				"FROM portal_header, portal_headergroup " +
				"WHERE portal_header.configid in " + Sql.InClause(hierarchy) + " " +
				"AND portal_header.headergroupid in " + parameters + " " +
				"AND NOT portal_header.headertypeid IS NULL " +
				"AND portal_header.headergroupid = portal_headergroup.headergroupid " +
				"ORDER BY portal_header.headertypeid, portal_header.configid DESC, portal_headergroup.verticalid DESC");

			// The predicate is true only on the first row of each headertypeid run. With the ORDER
			// BY, a type found in both config 7 and config 1 keeps the config 7 row.
			int nameCol = table.ToColumnIndex("headertypeid");
			Func<DataRow, DataRow, bool> filter = (row, prevRow) =>
				prevRow == null || !Equals(row[nameCol], prevRow[nameCol]);

			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table, writer, new EntityReaderInfo<Header> { Filter = filter });

			var headers = EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<Header>());

			// Each header's VerticalId is set from the group it came from, as in ReadByGroupName.
			foreach (var header in headers)
			{
				header.VerticalId = header.HeaderGroupId == groupId ? headerGroup.VerticalId :
					headerGroups.Single(hg => hg.Id == header.HeaderGroupId).VerticalId;
			}

			return EnterpriseDifferentiator.Filter(headers);
		}

		/// <summary>
		/// Special headers here are group headers with a null headertypeid, told apart by name;
		/// they are not the rows of portal_header_special.
		/// </summary>
		[CanBeNull]
		public IEntityCollection<Header> FindSpecialHeadersByGroupId(IConfigAndVerticalIdHierarchy hierarchy, int groupId)
		{
			var headerGroupDao = DaoTools.CreateDao<HeaderGroupDao>(Connection);
			var headerGroup = headerGroupDao.ReadById(groupId);
			if (headerGroup == null)
			{
				return null;
			}

			// build the vertical mapping
			var headerGroups = new List<HeaderGroup>();
			if (headerGroup.ExtendsParent)
			{
				headerGroups.AddRange(headerGroupDao.FindExtendedGroups(hierarchy, headerGroup.Name, headerGroup.ConfigId));
			}

			var parameters = String.Format(CultureInfo.InvariantCulture, "({0})", String.Join(",",
				new[] { groupId }.Concat(headerGroups.Select(fg => fg.Id))));

			var table = Connection.ExecuteQuery("SELECT portal_header.* " +
				"FROM portal_header, portal_headergroup " +
				"WHERE portal_header.configid in " + Sql.InClause(hierarchy) + " " +
				"AND portal_header.headergroupid in " + parameters + " " +
				"AND portal_header.headertypeid IS NULL " +
				"AND portal_header.headergroupid = portal_headergroup.headergroupid " +
				"ORDER BY portal_header.headername, portal_header.configid DESC, portal_headergroup.verticalid DESC");

			// Here runs are cut by headername, so each name is kept once, from the highest config
			// and then vertical.
			int nameCol = table.ToColumnIndex("headername");
			Func<DataRow, DataRow, bool> filter = (row, prevRow) =>
				prevRow == null || !Equals(row[nameCol], prevRow[nameCol]);

			var writer = EntityWriterProvider.Default.CreateEntityWriter();

			EntityDataTools.Read(table, writer, new EntityReaderInfo<Header> { Filter = filter });

			var headers = EnterpriseDifferentiator.Filter(writer.GetRootCollectionOrEmpty<Header>());

			foreach (var header in headers)
			{
				header.VerticalId = header.HeaderGroupId == groupId ? headerGroup.VerticalId :
					headerGroups.Single(hg => hg.Id == header.HeaderGroupId).VerticalId;
			}

			return EnterpriseDifferentiator.Filter(headers);
		}

		// PRIVATE METHODS

		private int ExtendHeaderGroupIfNecessary(IConfigAndVerticalId configAndVerticalId, int headerGroupId)
		{
			// Returns the group id to use for the target config: unchanged when the group is
			// missing or already matches the config or the vertical, the new extended group's id
			// otherwise, or -1 when extending fails.
			var table = Connection.ExecuteQuery("SELECT name, verticalid, configid FROM portal_headergroup WHERE headergroupid = ?", headerGroupId);
			// default return if no data available
			if (table.IsEmpty())
			{
				return headerGroupId;
			}

			// Worked case: group 12 in config 1, vertical 3, with target config 7, vertical 5,
			// matches neither, so it is extended and the new group's id is returned.
			int vid = table.Rows[0].GetInt32("verticalid");
			int cid = table.Rows[0].GetInt32("configid");
			string name = table.Rows[0].GetString("name");

			// skip case 1 where the header group is of the same config or vertical
			if (configAndVerticalId.ConfigId == cid || configAndVerticalId.VerticalId == vid)
			{
				return headerGroupId;
			}

			// case 2 extend into new group and return its id
			var headerGroup = DaoTools.CreateDao<HeaderGroupDao>(Connection).Extend(configAndVerticalId, headerGroupId, name);
			if (headerGroup != null)
			{
				return headerGroup.Id;
			}
			// failed to extend, return negative id
			return -1;

		}

		/// <summary>
		/// Deletes the header group of given header id if the header is the
		/// only header and extendsparent is true on the corresponding headergroup
		/// </summary>
		private bool DeleteHeaderGroupIfSingleHeader(int headerId)
		{
			// The group is deleted through a HeaderGroupDao on the same connection.
			var headerGroupDao = DaoTools.CreateDao<HeaderGroupDao>(Connection);

			// first select the corresponding header group (if headergroup id is negative, its a special header)
			var table = Connection.ExecuteQuery("SELECT portal_headergroup.headergroupid, portal_headergroup.name, portal_headergroup.extendsparent " +
				"FROM portal_header, portal_headergroup " +
				"WHERE headerid = ? AND portal_headergroup.headergroupid = portal_header.headergroupid", headerId);
			// A header whose group has no portal_headergroup row, such as a special header, yields
			// no joined row and so false.
			if (table.IsEmpty())
			{
				return false;
			}

			// store headergroup
			int headergroupId = table.Rows[0].GetInt32("headergroupid");
			// return if extendsparent isn't true
			if (!table.Rows[0].GetBoolean("extendsparent"))
			{
				return false;
			}
			// otherwise check for number of headers in group
			if ((int)Connection.ExecuteQueryScalar("SELECT COUNT(*) FROM portal_header WHERE headergroupid = ?", headergroupId) != 1)
			{
				// Only a count of exactly 1 continues, meaning this header is the group's only
				// header.
				return false;
			}

			// success, delete the group
			headerGroupDao.Delete(headergroupId);
			return true;
		}

		/// <summary>
		/// Returns the first special row for the header id, or null when there is none.
		/// </summary>
		private HeaderSpecial ReadSpecialById(int id)
		{
			var table = Connection.ExecuteQuery("SELECT * FROM portal_header_special WHERE headerid = ?", id);

			var keyColumn = table.ToColumnIndex("headerid");
			var writer = EntityWriterProvider.Default.CreateEntityWriter();
			EntityDataTools.Read(table, writer, new EntityReaderInfo<HeaderSpecial> { KeyColumn = keyColumn });

			return writer.GetRootCollectionOrEmpty<HeaderSpecial>().FirstOrDefault();
		}
	}
}
