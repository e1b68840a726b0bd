/*
 * Moves portal configuration units between verticals. A static table maps each UnitType to its
 * database table, its id and name columns, an optional move routine and the column pairs that
 * point into text groups. Execute dispatches "Move", "Del" or "MoveTexts" for one unit id and
 * returns a status string. Moving sets verticalid to 0 on the unit row, and for some types also on
 * its PORTAL_PAGEREF rows; deleting removes referencing rows before the unit row. MoveTexts runs
 * in one transaction and relinks or copies each referenced text into a named base text group,
 * whose id and next entry number the instance caches across calls, so BaseTextGroupName, ConfigId,
 * TextMode and ActiveUnitType must be set first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using DataRowExtensions=update.Configuration.Data.DataRowExtensions;
using DataTableExtensions=update.Configuration.Data.DataTableExtensions;

namespace update.Configuration.Designer.Data
{
	internal class VerticalsManager
	{
		/// <summary>
		/// Id of the base text group used by MoveText; -1 means it has not been looked up yet, so
		/// the first MoveText call on this instance queries or creates it, and later calls reuse it
		/// even if BaseTextGroupName or ConfigId change.
		/// </summary>
		private int _baseTextGroupId = -1;
		/// <summary>
		/// Next free nr in the base text group; MoveText hands out this value and then increments
		/// it, so texts moved by one instance get consecutive numbers.
		/// </summary>
		private int _baseTextGroupNextNr;
		/// <summary>
		/// Shared by all instances and filled once in the static constructor; each UnitType appears
		/// in it at most once, so GetUnitInfo's first match is the only match.
		/// </summary>
		private static readonly VerticalsManagerUnitInfo[] _unitInfos;

		/// <summary>
		/// The order of entries here is the order UnitInfos exposes to callers.
		/// </summary>
		static VerticalsManager()
		{
			_unitInfos = new VerticalsManagerUnitInfo[] {
				new VerticalsManagerUnitInfo {
					// Table and IdColumn drive the generic move; Texts lists the column pairs that
					// reference text group entries, and an empty list makes MoveTexts report 0
					// texts.
					UnitType = UnitType.TextGroup,
					Text = "Textgroups",
					Table = "PORTAL_TEXTGROUP",
					IdColumn = "textgroupid",
					NameColumn = "name",
					Texts = new VerticalsManagerUnitTextInfo[0]
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.Menu,
					Text = "Menus",
					Table = "PORTAL_MENUITEM",
					IdColumn = "menuid",
					NameColumn = "label",
					Move = MoveMenuItem,
					Texts = new[] {
						new VerticalsManagerUnitTextInfo {
							// Each text pair names a table whose TextGroupIdColumn holds a
							// textgroupid and whose TextIdColumn holds the entry nr inside that
							// group, not a portal_text id; ExecuteMoveTexts joins on exactly that
							// pair.
							Table = "PORTAL_MENUITEM",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid",
						},
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_MENU",
							TextGroupIdColumn = "headline_textgroupid",
							TextIdColumn = "headline_textid",
						},
					}
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.WizardStep,
					Text = "Wizard Steps",
					Table = "PORTAL_WIZARDSTEP",
					IdColumn = "wizardstepid",
					Move = MoveWizardStep,
					NameColumn = "name",
					Texts = new[] {
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_WIZARDSTEP",
							TextGroupIdColumn = "displaytextgroupid",
							TextIdColumn = "displaytextid",
						},
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_WIZARDEVENT",
							TextGroupIdColumn = "resulttextgroupid",
							TextIdColumn = "resulttextid",
						},
					},
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.ProcessContinue,
					Text = "Process Continues",
					Table = "PORTAL_WIZCONT",
					IdColumn = "wizardcontinueid",
					NameColumn = "name",
					Texts = new[] {
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_WIZCONT",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid",
						},
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_WIZCONT_OPTIONS",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid",
						},
					},
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.Process,
					Text = "Wizard Processes",
					Table = "PORTAL_WIZARD",
					IdColumn = "wizardid",
					NameColumn = "name",
					Texts = new[] {
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_WIZARD",
							TextGroupIdColumn = "headlinetextgroupid",
							TextIdColumn = "headlinetextid",
						},
					}
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.WizardAsk,
					Text = "Process Asks",
					Table = "PORTAL_WIZARDASK",
					IdColumn = "wizardaskid",
					NameColumn = "wizardaskname",
					Texts = new[] {
						new VerticalsManagerUnitTextInfo {
							// Here the text pair is on a table other than the unit's own, and
							// ExecuteMoveTexts filters it by the active unit's id column, so this
							// table must carry that column for the query to run.
							Table = "PORTAL_WIZARDASK_RECORDS",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid",
						},
					}
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.Form,
					Text = "Forms (Legacy)",
					Table = "PORTAL_MASK",
					IdColumn = "maskid",
					NameColumn = "maskname",
					Texts = new VerticalsManagerUnitTextInfo[] {
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_MASK",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid",
						},
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_MASK_CELL",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid",
						},
					}
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.WebConfigParameter,
					Text = "WebConfigParameter",
					Table = "PORTAL_WEBCONFIG",
					IdColumn = "webconfigid",
					NameColumn = "name",
					Texts = new VerticalsManagerUnitTextInfo[] {
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_WEBCONFIG",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid",
						},
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_WEBCONFIG_OPTION",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid",
						},
					}
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.WebConfigLayout,
					Text = "WebConfigLayout",
					Table = "PORTAL_WEBCONFIG_LAYOUT",
					IdColumn = "webconfiglayoutid",
					NameColumn = "name",
					Texts = new VerticalsManagerUnitTextInfo[] {
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_WEBCONFIG_TAB",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid",
						}
					}
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.DirectButton,
					Text = "Buttons",
					Table = "PORTAL_DIRECTBUTTONS",
					IdColumn = "directbuttonid",
					Move = MoveButton,
					NameColumn = "name",
					Texts = new[] {
						new VerticalsManagerUnitTextInfo {
							// The same table appears twice with different column pairs;
							// ExecuteMoveTexts makes one select-and-update pass per pair.
							Table = "PORTAL_DIRECTBUTTONS",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid",
						},
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_DIRECTBUTTONS",
							TextGroupIdColumn = "helptextgroupid",
							TextIdColumn = "helptextid",
						}
					}
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.Page,
					Text = "Action Templates",
					Table = "PORTAL_PAGE",
					IdColumn = "pageid",
					NameColumn = "pagename",
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.NewForm,
					Text = "Forms",
					Table = "PORTAL_FORM",
					IdColumn = "form_id",
					NameColumn = "form_name",
					Texts = new VerticalsManagerUnitTextInfo[0],
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.ProcessNew,
					Text = "Processes",
					Table = "PORTAL_PROC",
					IdColumn = "proc_id",
					NameColumn = "name",
					Move = MoveProcess,
					Texts = new VerticalsManagerUnitTextInfo[] {
						new VerticalsManagerUnitTextInfo {
							// Texts sit both on the process row and on its item rows, and item
							// rows carry two column pairs, each handled as its own pass.
							Table = "PORTAL_PROC",
							TextGroupIdColumn = "helptextgroupid",
							TextIdColumn = "helptextid"
						},
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_PROC_ITEM",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid"
						},
						new VerticalsManagerUnitTextInfo{
							Table = "PORTAL_PROC_ITEM",
							TextGroupIdColumn = "helptextgroupid",
							TextIdColumn = "helptextid"
						}
					},
				},
				new VerticalsManagerUnitInfo {
					UnitType = UnitType.ProcessStepNew,
					Text = "Process Steps",
					Table = "PORTAL_PROC_STEP",
					IdColumn = "proc_step_id",
					NameColumn = "name",
					Move = MoveProcessStep,
					Texts = new VerticalsManagerUnitTextInfo[] {
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_PROC_STEP",
							TextGroupIdColumn = "helptextgroupid",
							TextIdColumn = "helptextid"
						},
						new VerticalsManagerUnitTextInfo {
							Table = "PORTAL_PROC_STEP_ITEM",
							TextGroupIdColumn = "textgroupid",
							TextIdColumn = "textid"
						},
						new VerticalsManagerUnitTextInfo{
							Table = "PORTAL_PROC_STEP_ITEM",
							TextGroupIdColumn = "helptextgroupid",
							TextIdColumn = "helptextid"
						}
					}
				}
			};
		}

		public string BaseTextGroupName { get; set; }
		public int ConfigId { get; set; }
		public UnitType ActiveUnitType { get; set; }
		public int TextMode { get; set; }

		/// <summary>
		/// Linear search over the static array; returns null for a UnitType without an entry, which
		/// the Execute methods turn into an "Invalid Item Type" message.
		/// </summary>
		public static VerticalsManagerUnitInfo GetUnitInfo(UnitType unitType)
		{
			return _unitInfos.FirstOrDefault(t => t.UnitType == unitType);
		}

		/// <summary>
		/// Returns the static array itself typed as IList, in declaration order.
		/// </summary>
		public static IList<VerticalsManagerUnitInfo> UnitInfos
		{
			get { return _unitInfos; }
		}

		/// <summary>
		/// Operation names are matched exactly and case-sensitively; any other name yields an error
		/// string rather than an exception, and the chosen method's status string is returned as
		/// is.
		/// </summary>
		public string Execute(IDatabaseConnection connection, string operation, UnitType itemType, int id)
		{
			switch(operation)
			{
				case "Move":
					return ExecuteMove(connection, itemType, id);
				case "Del":
					return ExecuteDelete(connection, itemType, id);
				case "MoveTexts":
					return ExecuteMoveTexts(connection, itemType, id);
				default:
					return "ERROR: Invalid Operation";
			}
		}

		/// <summary>
		/// Types with a Move delegate (Menu, WizardStep, DirectButton, ProcessNew, ProcessStepNew)
		/// use it; all others get the single generic UPDATE built from the unit's table and id
		/// column.
		/// </summary>
		private static string ExecuteMove(IDatabaseConnection connection, UnitType unitType, int id)
		{
			var unitInfo = GetUnitInfo(unitType);
			if(unitInfo == null)
			{
				return "Error: Invalid Item Type";
			}
			if(unitInfo.Move!=null)
			{
				return unitInfo.Move(connection, id);
			}

			// The returned message is the same whether or not a row matched the id.
			var query = "UPDATE " + unitInfo.Table + " SET verticalid = 0 WHERE " + unitInfo.IdColumn + " = ?";
			connection.ExecuteStatement(query, id);
			return "OK - #" + id + " moved into base vertical";
		}

		/// <summary>
		/// Besides the menu item, resets the page references reached through the menu's
		/// PORTAL_MENUACTION rows, so its actions follow it into the base vertical.
		/// </summary>
		private static string MoveMenuItem(IDatabaseConnection page, int id)
		{
			page.ExecuteStatement("UPDATE PORTAL_MENUITEM SET verticalid = 0 WHERE menuid = ?", id);
			page.ExecuteStatement("UPDATE PORTAL_PAGEREF SET verticalid = 0 WHERE refid in (SELECT refid FROM PORTAL_MENUACTION where menuid = ?)", id);
			return "OK - #" + id + " moved into base vertical";
		}

		/// <summary>
		/// The pageref subquery reads the step's refid from PORTAL_WIZARDSTEP, which the first
		/// UPDATE leaves unchanged, so the order of the two statements does not matter here.
		/// </summary>
		private static string MoveWizardStep(IDatabaseConnection page, int id)
		{
			page.ExecuteStatement("UPDATE PORTAL_WIZARDSTEP SET verticalid = 0 WHERE wizardstepid = ?", id);
			page.ExecuteStatement("UPDATE PORTAL_PAGEREF SET verticalid = 0 WHERE refid in (SELECT refid FROM PORTAL_WIZARDSTEP where wizardstepid = ?)", id);
			return "OK - #" + id + " moved into base vertical";
		}

		/// <summary>
		/// Same two-step pattern as MoveWizardStep, with the page reference taken from the button
		/// row's refid.
		/// </summary>
		private static string MoveButton(IDatabaseConnection page, int id)
		{
			page.ExecuteStatement("UPDATE PORTAL_DIRECTBUTTONS SET verticalid = 0 WHERE directbuttonid = ?", id);
			page.ExecuteStatement("UPDATE PORTAL_PAGEREF SET verticalid = 0 WHERE refid in (SELECT refid FROM PORTAL_DIRECTBUTTONS where directbuttonid = ?)", id);
			return "OK - #" + id + " moved into base vertical";
		}

		/// <summary>
		/// Page references are found through the action_id of each PORTAL_PROC_ITEM row of the
		/// process, not through a refid on the process row.
		/// </summary>
		private static string MoveProcess(IDatabaseConnection page, int id)
		{
			page.ExecuteStatement("UPDATE PORTAL_PROC SET verticalid = 0 WHERE proc_id = ?", id);
			page.ExecuteStatement("UPDATE PORTAL_PAGEREF SET verticalid = 0 WHERE refid in (SELECT action_id FROM PORTAL_PROC_ITEM where proc_id = ?)", id);
			return "OK - #" + id + " moved into base vertical";
		}
		/// <summary>
		/// Resets the page reference of the step's own action_id and then those of its
		/// PORTAL_PROC_STEP_ITEM actions, three statements in all.
		/// </summary>
		private static string MoveProcessStep(IDatabaseConnection page, int id)
		{
			page.ExecuteStatement("UPDATE PORTAL_PROC_STEP SET verticalid = 0 WHERE proc_step_id = ?", id);
			page.ExecuteStatement("UPDATE PORTAL_PAGEREF SET verticalid = 0 WHERE refid in (SELECT action_id FROM PORTAL_PROC_STEP where proc_step_id = ?)", id);
			page.ExecuteStatement("UPDATE PORTAL_PAGEREF SET verticalid = 0 WHERE refid in (SELECT action_id FROM PORTAL_PROC_STEP_ITEM where proc_step_id = ?)", id);
			return "OK - #" + id + " moved into base vertical";
		}

		/// <summary>
		/// Adds one text to the base text group and returns the nr it received there; with TextMode
		/// 0 or below it relinks the existing text and removes the old group entry, with TextMode
		/// above 0 it copies the text first. Throws when BaseTextGroupName is null or empty, before
		/// touching the database.
		/// </summary>
		private int MoveText(IDatabaseConnection connection, int textGroupId, int nr, int textId)
		{
			var name = BaseTextGroupName;

			if(string.IsNullOrEmpty(name))
			{
				throw new InvalidOperationException("Failed to move text into vertical base! Missing textgroup name.");
			}

			// Runs once per instance: finds the base group by name and ConfigId in vertical 0, or
			// creates it, and works out its next nr.
			if(_baseTextGroupId < 0)
			{
				using(var table = connection.ExecuteQuery("SELECT textgroupid FROM portal_textgroup WHERE name = ? AND configid = ? AND verticalid = 0", name, ConfigId))
				{
					if(table.IsEmpty())
					{
						// A newly created group has no entries, so numbering starts at 0.
						_baseTextGroupId = connection.ExecuteIdentityInsert("portal_textgroup", "textgroupid", "name, verticalid, configid", " VALUES (", "?, 0, ?)", name, ConfigId);
						_baseTextGroupNextNr = 0;
					}
					else
					{
						_baseTextGroupId = table.Rows[0].GetInt32("textgroupid");
						using(var maxTable = connection.ExecuteQuery("SELECT max(nr) As maxnr FROM portal_textgroup_entry WHERE textgroupid = ?", _baseTextGroupId))
						{
							if(maxTable.IsEmpty())
							{
								_baseTextGroupNextNr = 0;
							}
							else
							{
								// Continues after the highest used nr; e.g. entries 0 to 7 give 8
								// for the first moved text and 9 for the next.
								_baseTextGroupNextNr = maxTable.Rows[0].GetInt32("maxnr") + 1;
							}
						}
					}
				}
			}

			int newTextId;
			// TextMode 1 copies the portal_text row (default_text and meaning) under the current
			// ConfigId into a new textid; TextMode 2 also copies every language row of the old
			// text to that new id.
			if(TextMode > 0)
			{
				newTextId = connection.ExecuteIdentityInsert(
					"portal_text",
					"textid",
					"default_text, meaning, configid",
					" SELECT ",
					" default_text, meaning, ? FROM portal_text WHERE textid = ?",
					ConfigId,
					textId);
				if(TextMode == 2)
				{
					connection.ExecuteStatement(
						"INSERT INTO portal_text_lang (textid, langid, text, configid) SELECT ?, langid, text, configid FROM portal_text_lang WHERE textid = ?",
						newTextId,
						textId);
				}
			}
			else
			{
				// Without copying, the same portal_text row is reused and its entry in the source
				// group is deleted, so the old group no longer lists it.
				newTextId = textId;
				connection.ExecuteStatement("DELETE FROM portal_textgroup_entry WHERE textgroupid = ? AND nr = ?", textGroupId, nr);
			}

			// The base group entry is written in every mode; the counter advances only after the
			// insert returns, so a failing insert does not consume a number.
			connection.ExecuteStatement("INSERT INTO portal_textgroup_entry (textgroupid, nr, textid, configid) VALUES (?, ?, ?, ?)", _baseTextGroupId, _baseTextGroupNextNr, newTextId, ConfigId);
			var result = _baseTextGroupNextNr;
			_baseTextGroupNextNr++;
			return result;
		}

		private class TextInfo
		{
			public int TextGroupId { get; set; }
			public int TextId { get; set; }
			public int Number { get; set; }
			public int NewNumber { get; set; }
		}

		/// <summary>
		/// For each text column pair of itemType, finds the texts the row with this id references
		/// in groups of a non-zero vertical, moves each into the base group via MoveText and
		/// repoints the referencing columns. The id filter uses ActiveUnitType's IdColumn, not
		/// itemType's, so ActiveUnitType must have an entry and its id column must exist on every
		/// text table of itemType. Returns the number of entries handled.
		/// </summary>
		private string ExecuteMoveTexts(IDatabaseConnection connection, UnitType itemType, int id)
		{
			var list = new List<TextInfo>();
			var count = 0;
			var info = GetUnitInfo(itemType);
			if(info == null)
			{
				return "Error: Invalid Item Type";
			}

			var activeInfo = GetUnitInfo(ActiveUnitType);

			// All selects and updates share one transaction; Commit is reached only after every
			// pair has been processed, so an exception leaves it uncommitted when disposed.
			using(var tx = connection.BeginTransaction())
			{
				foreach(var text in info.Texts)
				{
					list.Clear();
					// Joins the owning table to portal_textgroup_entry on group id and nr, and to
					// portal_textgroup to keep only groups outside the base vertical; ordering by
					// group and nr makes moved texts take base numbers in that order.
					var query = "SELECT " + text.Table + "." + text.TextGroupIdColumn + " As textgroupid, " + text.Table + "." + text.TextIdColumn
					            + " As Nr, portal_textgroup_entry.textid FROM " + text.Table + ", portal_textgroup_entry, portal_textgroup WHERE portal_textgroup.textgroupid = portal_textgroup_entry.textgroupid AND " + text.Table + "."
					            + text.TextGroupIdColumn + " = portal_textgroup_entry.textgroupid AND " + text.Table + "." + text.TextIdColumn + " = portal_textgroup_entry.nr AND " + text.Table + "."
					            + activeInfo.IdColumn + " = ? AND portal_textgroup.verticalid <> 0 ORDER BY portal_textgroup_entry.textgroupid, portal_textgroup_entry.nr";
					using(var table = connection.ExecuteQuery(query, id))
					{
						foreach(DataRow row in table.Rows)
						{
							list.Add(new TextInfo {
								TextGroupId = row.GetInt32("textgroupid"), 
								TextId = row.GetInt32("textid"), 
								Number = row.GetInt32("nr") 
							});
						}
					}
		
					// The update matches on the old group id and nr rather than the unit id, so
					// every row of this table that pointed at the same entry is repointed. It is
					// built once per pair and reused with new parameters.
					query = "UPDATE " + text.Table + " SET " + text.TextGroupIdColumn + " = ?, " + text.TextIdColumn + " = ? WHERE " + text.TextGroupIdColumn + " = ? AND " + text.TextIdColumn + " = ?";
					// list is cleared per text table, so each pass handles only the entries found
					// for that table.
					foreach(var textInfo in list)
					{
						// MoveText may create or copy rows inside the same transaction; its return
						// value is the entry's nr in the base group.
						textInfo.NewNumber = MoveText(connection, textInfo.TextGroupId, textInfo.Number, textInfo.TextId);
						int newTextGroupId;
						int newNumber;
						// A negative number from MoveText sets both columns to int.MinValue;
						// otherwise they point at the base group and the new nr.
						if(textInfo.NewNumber < 0)
						{
							newTextGroupId = int.MinValue;
							newNumber = int.MinValue;
						}
						else
						{
							newTextGroupId = _baseTextGroupId;
							newNumber = textInfo.NewNumber;
						}
						connection.ExecuteStatement(query, newTextGroupId, newNumber, textInfo.TextGroupId, textInfo.Number);
						count++;
					}
				}

				tx.Commit();
			}
			return count + " texts moved/copied.";
		}

		/// <summary>
		/// A type that has unit info but no case below (Page) falls to default and gets an "Unknown
		/// Item-Type" message with nothing deleted. The statements here run one by one, outside a
		/// transaction.
		/// </summary>
		private static string ExecuteDelete(IDatabaseConnection connection, UnitType itemType, int id)
		{
			if(GetUnitInfo(itemType) == null)
			{
				return "Error: Invalid Item Type";
			}
			var message = "OK - " + id + " deleted.";
			switch(itemType)
			{
				// Within each case, rows that reference the unit go first; the pageref deletes
				// read refid from the unit row through subqueries, so they must run before that
				// row is deleted or they would find nothing.
				case UnitType.DirectButton:
					connection.ExecuteStatement("DELETE FROM portal_pageref_arguments WHERE refid IN (SELECT refid FROM portal_directbuttons WHERE directbuttonid = ?)", id);
					connection.ExecuteStatement("DELETE FROM portal_pageref WHERE refid IN (SELECT refid FROM portal_directbuttons WHERE directbuttonid = ?)", id);
					connection.ExecuteStatement("DELETE FROM portal_directbuttons WHERE directbuttonid = ?", id);
					break;
				case UnitType.WebConfigLayout:
					connection.ExecuteStatement("DELETE FROM portal_webconfig_tabentry WHERE webconfiglayoutid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_webconfig_tab WHERE webconfiglayoutid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_webconfig_layout WHERE webconfiglayoutid = ?", id);
					break;
				case UnitType.WebConfigParameter:
					connection.ExecuteStatement("DELETE FROM portal_webconfig_option WHERE webconfigid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_webconfig WHERE webconfigid = ?", id);
					break;
				case UnitType.Form:
					connection.ExecuteStatement("DELETE FROM portal_mask_cell WHERE maskid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_mask_row WHERE maskid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_mask_tab WHERE maskid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_mask WHERE maskid = ?", id);
					break;
				case UnitType.WizardAsk:
					connection.ExecuteStatement("DELETE FROM portal_wizardask WHERE wizardaskid = ?", id);
					break;
				case UnitType.Process:
					connection.ExecuteStatement("DELETE FROM portal_wizard WHERE wizardid = ?", id);
					break;
				case UnitType.ProcessContinue:
					connection.ExecuteStatement("DELETE FROM portal_wizcont_options WHERE wizardcontinueid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_wizcont WHERE wizardcontinueid = ?", id);
					break;
				case UnitType.WizardStep:
					// Condition page references are removed before the portal_wizardcondition rows
					// their subquery reads, and the step's own page reference likewise goes just
					// before the step row.
					connection.ExecuteStatement("DELETE FROM portal_pageref_arguments WHERE refid IN (SELECT refid FROM portal_wizardcondition WHERE wizardstepid = ?)", id);
					connection.ExecuteStatement("DELETE FROM portal_pageref WHERE refid IN (SELECT refid FROM portal_wizardcondition WHERE wizardstepid = ?)", id);
					connection.ExecuteStatement("DELETE FROM portal_wizardcond_node WHERE wizardstepid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_wizardcondition WHERE wizardstepid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_wizardparameter WHERE wizardstepid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_wizardevent WHERE wizardstepid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_pageref_arguments WHERE refid IN (SELECT refid FROM portal_wizardstep WHERE wizardstepid = ?)", id);
					connection.ExecuteStatement("DELETE FROM portal_pageref WHERE refid IN (SELECT refid FROM portal_wizardstep WHERE wizardstepid = ?)", id);
					connection.ExecuteStatement("DELETE FROM portal_wizardstep WHERE wizardstepid = ?", id);
					break;
				case UnitType.Menu:
					connection.ExecuteStatement("DELETE FROM portal_menuentry WHERE menuid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_menu WHERE menuid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_menuaction WHERE menuid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_menuitem WHERE menuid = ?", id);
					break;
				case UnitType.TextGroup:
					connection.ExecuteStatement("DELETE FROM portal_textgroup_entry WHERE textgroupid = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_textgroup WHERE textgroupid = ?", id);
					break;
				case UnitType.NewForm:
					connection.ExecuteStatement("DELETE FROM portal_form_attr WHERE form_id = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_form_event WHERE form_id = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_form_item WHERE form_id = ?", id);
					connection.ExecuteStatement("DELETE FROM portal_form WHERE form_id = ?", id);
					break;
				case UnitType.ProcessNew:
					// ProcessNew and ProcessStepNew deletes go through the DAO's Delete on this
					// connection instead of inline SQL.
					DaoTools.CreateDao<ProcessDao>(connection).Delete(id);
					break;
				case UnitType.ProcessStepNew:
					DaoTools.CreateDao<ProcessStepDao>(connection).Delete(id);
					break;
				default:
					// Replaces the OK message that was prepared before the switch.
					message = "Unknown Item-Type '" + itemType + "'";
					break;
			}
			return message;
		}
	}
}
