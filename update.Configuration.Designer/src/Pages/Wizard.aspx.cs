/*
 * Backs a page that edits one wizard process row in portal_wizard. OnLoad reads its state from the
 * posted form on POST, or from the query string otherwise. Inside one transaction it finds,
 * creates, copies or deletes the row according to the mode, applies Save or headline-text removal,
 * and then reloads the stored values into the fields. WriteScripts, WriteHtml and their helpers
 * only render those fields, so they must run after OnLoad. _write decides whether the page renders
 * inputs or plain text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Web.Base.Channels.FeedWriters;
using System.Data;

namespace update.Configuration.Designer.Pages
{
	public class Wizard : DesignerPage
	{
		/// <summary>
		/// True only when the resolved row's config equals the current ConfigId; it turns on
		/// editable inputs and the Save button.
		/// </summary>
		private bool _write;
		/// <summary>
		/// Id of the shared "wizard_texts" group, fetched lazily by WriteProcessText so it is
		/// looked up or inserted at most once per request.
		/// </summary>
		private int _wizardTextGroupId;

		private string _mode;
		private string _processName;
		/// <summary>
		/// Vertical of the resolved row; 0 makes WriteHtml show "USED IN ALL VERTICALS".
		/// </summary>
		private int _actVerticalId;
		private int _wizardId;
		private int _actConfigId;

		private string _helpId;
		private int _textGroupId;
		private int _textId;
		private int _initialEvent;
		/// <summary>
		/// Start step name; "0" is the placeholder meaning no step.
		/// </summary>
		private string _startStep;
		private string _description;
		private ConfigData _hierarchy;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Only a GET sets id, so on a POST the Copy and Delete branches that test id > 0 do
			// nothing.
			Int32 id = -1;

			NameValueCollection form = Request.Form;

			if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
			{
				_processName = form.GetString("processname");
				_mode = form.GetString("mode");
				_helpId = form.GetString("helpid");
				_textGroupId = form.GetInt32("textgroupid");
				_textId = form.GetInt32("textid");
				_initialEvent = form.GetInt32("initialevent", 0);
				_description = form.GetString("description");
				_wizardId = form.GetInt32("wizardid");
				_startStep = form.GetString("startstep");
			}
			else
			{
				NameValueCollection query = Request.QueryString;
				_processName = query.GetString("name");
				_mode = query.GetString("mode", String.Empty);
				id = query.GetInt32("id");

				_helpId = String.Empty;
				_textGroupId = -1;
				_textId = -1;
				_initialEvent = 0;
				_description = String.Empty;
				_startStep = "0";
				// Int32.MinValue makes the later _wizardId < 0 lookup run for every GET.
				_wizardId = Int32.MinValue;
			}

			_wizardTextGroupId = Int32.MinValue;

			using (IDatabaseTransaction td = BeginTransaction())
			{
				_hierarchy = Session.ConfigurationHierarchy;

				string configInClause = GetConfigInClause(_hierarchy);
				int[] details;

				// A wizard with this name in exactly the current config is reused before anything
				// is copied or inserted.
				if (_mode == "Create" || _mode == "Copy")
				{
					details = GetWizardDetails(_processName, true, configInClause);

					if (details != null)
					{
						_wizardId = details[0];
					}
					else if (_mode == "Copy")
					{
						// Copy looks for a row in the current vertical and config with the source
						// wizard's name. If none exists, it duplicates the source with configid
						// set to ConfigId and reads the vertical back, since the copy keeps the
						// source's verticalid (possibly 0).
						if (id > 0)
						{
							RecordSet rs = this.ExecuteQuery(
									"SELECT wizardid FROM portal_wizard WHERE verticalid = ? AND configid = ? AND name IN (SELECT name FROM portal_wizard WHERE wizardid = ?)",
									VerticalId, ConfigId, id);

							_actVerticalId = VerticalId;

							if (rs.EOF)
							{
								_wizardId = this.ExecuteIdentityInsert("portal_wizard", "wizardid",
									"verticalid, configid, name, helpid, wizardstartstep, headlinetextgroupid, headlinetextid, " +
									"initialevent, description", "SELECT ",
									"verticalid, ?, name, helpid, wizardstartstep, headlinetextgroupid, headlinetextid, initialevent, description FROM portal_wizard WHERE wizardid = ?",
									ConfigId, id);

								rs = this.ExecuteQuery("SELECT verticalid FROM portal_wizard WHERE wizardid = ?", _wizardId);

								if (!rs.EOF)
								{
									_actVerticalId = rs.GetInt("verticalid");
								}
							}
							else
							{
								_wizardId = rs.GetInt("wizardid");
							}
						}
						else
						{
							_wizardId = -1;
						}
					}
					else
					{
						// Create reuses a same-name row in this vertical and config or inserts one
						// holding only the key columns.
						RecordSet rs = this.ExecuteQuery("SELECT wizardid FROM portal_wizard WHERE verticalid = ? AND configid = ? AND name = ?", VerticalId, ConfigId, _processName);

						if (rs.EOF)
						{
							_wizardId = this.ExecuteIdentityInsert("portal_wizard", "wizardid",
									"verticalid,configid,name", "VALUES(",
									"?,?,?)",
								VerticalId, ConfigId, _processName);
						}
						else
						{
							_wizardId = rs.GetInt("wizardid");
						}
						_actVerticalId = VerticalId;
					}
					// Clearing the mode stops the Save and Delete branches from running on the new
					// row, and setting _actConfigId makes the page writable.
					_mode = String.Empty;
					_actConfigId = ConfigId;
				}

				if (_mode == "Delete")
				{
					if (id > 0)
					{
						this.ExecuteStatement("DELETE FROM portal_wizard WHERE wizardid = ?", id);
					}
					// -1 makes WriteHtml print the deletion message; _mode stays "Delete" for that
					// check.
					_wizardId = -1;
				}
				else if (_wizardId < 0)
				{
					// The lookup spans the whole hierarchy; the result holds wizardid, configid,
					// verticalid in that order.
					details = GetWizardDetails(_processName, false, configInClause);

					if (details != null)
					{
						_wizardId = details[0];
						_actConfigId = details[1];
						_actVerticalId = details[2];
					}
					else
					{
						_wizardId = -1;
					}
				}

				if (_mode == "Save")
				{
					string startStepId;
					// The checkbox value serves only as a flag: when it is non-empty, the typed
					// name replaces it.
					string newStartStep = form.GetString("createnewstartstep");
					if (!string.IsNullOrEmpty(newStartStep))
					{
						newStartStep = form.GetString("newstartstep");
					}
					if (!String.IsNullOrEmpty(newStartStep))
					{
						// An existing step is matched by name in this or vertical 0 and any
						// hierarchy config; only when none matches is one inserted with
						// inputarguments 0 and outputarguments -1. The wizard stores the step
						// name, not its id.
						RecordSet rs = this.ExecuteQuery("SELECT wizardstepid FROM portal_wizardstep WHERE name = ? AND (verticalid = ? OR verticalid = 0) AND configid IN " + configInClause, newStartStep, VerticalId);
						if (rs.EOF)
						{
							this.ExecuteIdentityInsert("portal_wizardstep", "wizardstepid",
								"configid, name, verticalid, inputarguments, outputarguments",
								"VALUES (",
								"?,?,?,?,?)",
								ConfigId, newStartStep, VerticalId, 0, -1);
						}
						startStepId = newStartStep;
					}
					else if (_startStep == "0")
					{
						// "0" is the dropdown placeholder, so no step is stored.
						startStepId = null;
					}
					else
					{
						startStepId = _startStep;
					}

					// An event is kept only with a start step and a non-zero value. For example,
					// no step with event 5 stores NULL, because Int32.MinValue goes through
					// Sql.NullIfMin.
					int initEvent = (startStepId == null || _initialEvent == 0) ? Int32.MinValue : _initialEvent;

					SqlTextEntry text = Sql.TextEntry(_textGroupId, _textId);
					this.ExecuteStatement("UPDATE portal_wizard SET helpid = ?, headlinetextgroupid = ?, headlinetextid = ?, wizardstartstep = ?, initialevent = ?, description = ? WHERE wizardid = ?",
						_helpId, text.TextGroupId, text.TextId, startStepId, Sql.NullIfMin(initEvent), _description, _wizardId);

					_mode = String.Empty;
					_actVerticalId = GetProcessVerticalId(_wizardId);
				}
				else if (_mode == "deletetext")
				{
					// Removes only the reference; the text entry itself is left as is.
					this.ExecuteStatement("UPDATE portal_wizard SET headlinetextgroupid = Null, headlinetextid = Null WHERE wizardid = ?", _wizardId);

					_mode = string.Empty;
					_actVerticalId = GetProcessVerticalId(_wizardId);
				}
				if (_wizardId != -1)
				{
					// Reloading from the row means the page shows stored values, not the posted
					// ones.
					RecordSet rs = this.ExecuteQuery("SELECT configid, helpid, wizardstartstep, headlinetextgroupid, headlinetextid, initialevent, description, wizardstartstep FROM portal_wizard WHERE wizardid = ?", _wizardId);
					if (!rs.EOF)
					{
						_helpId = rs.GetString("helpid");
						_textGroupId = rs.GetInt("headlinetextgroupid");
						// A missing text id becomes -1, which makes WriteProcessText offer the add
						// button.
						_textId = rs.GetInt("headlinetextid", -1);
						_initialEvent = rs.GetInt("initialevent", 0);
						_description = rs.GetString("description");
						_actConfigId = rs.GetInt("configid");

						// A NULL start step maps back to the "0" placeholder.
						_startStep = rs.GetString("wizardstartstep", "0");
					}
					else
					{
						_wizardId = -1;
					}
				}
				_write = (_actConfigId == ConfigId);

				td.Commit();
			}

			// Runs after commit; with _wizardId -1 no row matches, and the title reports that the
			// wizard does not exist.
			RecordSet recordSet = this.ExecuteQuery("SELECT name FROM portal_wizard WHERE wizardid = ?", _wizardId);

			string name = string.Empty;

			if (recordSet.EOF)
			{
				PageTitle = "Wizard-Process #" + _wizardId + " does not exist.";
			}
			else
			{
				// Double quotes are backslash-escaped before the name goes into the title and
				// package context.
				name = recordSet.GetString("name").Replace("\"", "\\\"");
				PageTitle = "Wizard-Process '" + name + "'";

				if (_actConfigId != ConfigId)
				{
					// Rows inherited from another config get no PackageContext.
					name = string.Empty;
				}
			}

			if (!String.IsNullOrEmpty(name))
			{
				PackageContext = new PackageContext
				{
					UnitType = Contracts.UnitType.Wizard,
					Name = name,
					ConfigId = _actConfigId
				};
			}
		}

		protected void WriteScripts()
		{
			// The ids let client script (copy, goto_step, edit_processtext) act on this wizard.
			using (JsonWriter writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				writer.Write("processName", _processName);
				writer.Write("wizardId", _wizardId);
				writer.Write("configId", ConfigId);
				writer.Write("verticalId", VerticalId);
				writer.Close();
			}
		}

		protected void WriteHtml()
		{
			if (_wizardId == -1)
			{
				if (_mode == "Delete")
				{
					Response.Write("<H3>The Wizard Process '" + HttpUtility.HtmlEncode(_processName ?? string.Empty) + "' was deleted.</H3>");
					return;
				}
				else
				{
					Response.Write("<H3>The Wizard Process '" + HttpUtility.HtmlEncode(_processName ?? string.Empty) + "' does not exist.</H3>");
					return;
				}
			}

			if (!_write)
			{
				// Inherited, read-only wizards can be copied into the current config.
				Response.WriteButton("Copy to Configuration", "copy_click()", "btnCopy");
			}
			// Posts back to this page; the hidden fields below feed the POST branch of OnLoad.
			Response.Write("<form id='frmProcess' name='frmProcess' action='Wizard.aspx' method='post'>");
			Response.Write("<table class='u8-designer-table'>");

			Response.Write("<TR><TD>Wizard Name:</TD>"
						+ "<TD><B>" + HttpUtility.HtmlEncode(_processName ?? string.Empty) + "</B></TD></TR>");

			Response.Write("<input type='hidden' id='processname' name='processname' value='" + HttpUtility.HtmlEncode(_processName ?? string.Empty) + "'>");

			if (_actVerticalId == 0)
			{
				Response.Write("<tr><td></td><td><b>USED IN ALL VERTICALS</b></td></tr>");
			}

			WriteInputField("Help ID:", "helpid", _helpId);

			if (_write)
			{
				Response.Write("<tr><td>Initial Step:</td>");
				Response.Write("<td><select id='startstep' style='width:500px' name='startstep'>");
				Response.Write("<option value='0'");
				if (_startStep == "0")
				{
					Response.Write(" SELECTED");
				}
				Response.Write(">Select initial wizard step or enter name for a new initial step below</option>");
				DesignerWizardPage dwp = new DesignerWizardPage();
				// Each option is marked selected when its name equals _startStep.
				IList<string> arrayWizardSteps = dwp.GetStepsArray2(_hierarchy, "normal");

				for (int i = 0; i <= arrayWizardSteps.Count - 1; i++)
				{
					Response.Write("<option value='" + HttpUtility.HtmlAttributeEncode(arrayWizardSteps[i] ?? string.Empty) + "'");
					if (_startStep == arrayWizardSteps[i])
					{
						Response.Write(" SELECTED");
					}
					Response.Write(">" + HttpUtility.HtmlEncode(arrayWizardSteps[i] ?? string.Empty) + "</option>");
				}
				Response.Write("</select></td></tr>");
				Response.Write("<tr><td></td><td><input type='checkbox' name='createnewstartstep' id='createnewstartstep'>Create new initial Step:&nbsp;<input type='text' style='width:350px' name='newstartstep' id='newstartstep' value=''></td></tr>");
			}
			else
			{
				WriteInputField("Initial Step:", "startstep", _startStep);
			}

			if (!String.IsNullOrEmpty(_startStep) & _startStep != "0")
			{
				// The step name is JavaScript-encoded for the string literal and then
				// attribute-encoded for the href.
				Response.Write("<tr><td></td><td>Go to current initial Step:&nbsp;<a href='javascript:goto_step(\"" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(_startStep)) + "\");'>" + HttpUtility.HtmlEncode(_startStep) + "</a></td></tr>");
			}

			WriteInputField("Initial Event Nr.:", "initialevent", Convert.ToString(_initialEvent,CultureInfo.CurrentCulture));
			WriteInputField("Description:", "description", _description);

			Response.Write("<tr><td>Headline Text:</td><td>");
			WriteProcessText(_textGroupId, _textId, _wizardId);
			Response.Write("</td></tr>");

			Response.Write("</table>");

			// WriteProcessText got copies of these ids, so the hidden fields keep the row's values
			// even when it substituted the wizard text group.
			Response.Write("<input type='hidden' name='textgroupid' id='textgroupid' value='" + _textGroupId.ToString() + "' />");
			Response.Write("<input type='hidden' name='textid' id='textid' value='" + _textId.ToString() + "' />");
			Response.Write("<input type='hidden' name='mode' id='mode' value='" + HttpUtility.HtmlAttributeEncode(_mode ?? string.Empty) + "' />");
			Response.Write("<input type='hidden' name='wizardid' id='wizardid' value='" + _wizardId.ToString() + "' />");
			Response.Write("<input type='hidden' name='PageCount' id='PageCount' value='" + PageCount.ToString() + "' />");

			Response.Write("</form>");

			// Only the owning config gets Save/Cancel; others get a single OK.
			if (ConfigId == _actConfigId)
			{
				Response.Write("<table><tr><td>");
				Response.WriteButtonCell("Save", "save_click()", "btnSave");
				Response.Write("</td><td>&nbsp;</td><td>");
				Response.WriteButtonCell("Cancel", "closewindow_click()", "btnClose");
				Response.Write("</td></tr></table>");
				return;
			}

			Response.WriteButtonCell("OK", "closewindow_click()", "btnClose");
		}

		/// <summary>
		/// Label and name are written unencoded, so callers pass literal text; only the value is
		/// encoded.
		/// </summary>
		private void WriteInputField(string label, string name, string value)
		{
			if (_write)
			{
				Response.Write("<tr><td>" + label + "</td><td><input style='width:500px' type='text' id='" + name + "' name='" + name + "' value='" + HttpUtility.HtmlAttributeEncode(value ?? string.Empty) + "'></td></tr>");
			}
			else
			{
				Response.Write("<tr><td>" + label + "</td><td>" + HttpUtility.HtmlEncode(value ?? string.Empty) + "</td></tr>");
			}
		}

		private int GetProcessVerticalId(int wizardId)
		{
			RecordSet rs = this.ExecuteQuery("SELECT verticalid FROM portal_wizard WHERE wizardid = ?", wizardId);

			// Falls back to the current VerticalId when the row is gone.
			return (!rs.EOF) ? rs.GetInt("verticalid") : VerticalId;
		}

		private int[] GetWizardDetails(string processName, bool onlyThisConfigId, string configuration)
		{
			// Matches the name in the current vertical or vertical 0, either in the current config
			// only or in every config of the hierarchy clause.
			RecordSet rs = onlyThisConfigId
						? this.ExecuteQuery("SELECT wizardid, verticalid, configid FROM portal_wizard WHERE name = ? AND (verticalid = ? OR verticalid = 0) AND configid = ?",
							 processName, VerticalId, ConfigId)
						: this.ExecuteQuery("SELECT wizardid, verticalid, configid FROM portal_wizard WHERE name = ? AND (verticalid = ? OR verticalid = 0) AND configid IN " + configuration,
							 processName, VerticalId);

			if (!rs.EOF)
			{
				int[] result = new int[3];
				int bestConfigId = -1;

				while (!rs.EOF)
				{
					int configId = rs.GetInt("configid");

					// Each row's config is compared with the running best through FirstOf, and the
					// row is recorded only when its own config wins. The result therefore holds
					// the row from the config FirstOf prefers; bestConfigId starts at -1.
					bestConfigId = _hierarchy.FirstOf(configId, bestConfigId);
					if (bestConfigId == configId)
					{
						result[0] = rs.GetInt("wizardid");
						result[1] = bestConfigId;
						result[2] = rs.GetInt("verticalid");
					}

					rs.MoveNext();
				}

				return result;
			}

			// Null means no matching row; callers then use -1 as the wizard id.
			return null;
		}

		private int GetWizardTextgroup()
		{
			// When the DAO reports -1 for the group in vertical 0 and config 0, one is inserted
			// there and its new identity is returned.
			int textGroupId = CreateDao<TextGroupDao>().GetTextGroupId(0, 0, "wizard_texts");

			return textGroupId == -1 ? this.ExecuteIdentityInsert("portal_textgroup", "textgroupid",
				"name, extrainfo, extrainfo2, verticalid, configid", "VALUES (",
				"?,?,?,?,?)",
				"wizard_texts", "-1", -1, 0, 0)
				: textGroupId;
		}

		private void WriteProcessText(int textGroupId, int textId, int wizardId)
		{
			Response.Write("<DIV id='divHeadlineText'><table>");
			Response.Write("<tr><td>");
			// A set text shows its default string plus edit and delete buttons; otherwise the add
			// button targets the shared wizard text group with textId -1.
			if (textId != -1)
			{
				Response.Write(GetDefaultTextFromGroupId(textGroupId, textId));
			}
			else
			{
				// Create new group for process if necessary
				if (_wizardTextGroupId < 0)
				{
					_wizardTextGroupId = GetWizardTextgroup();
				}

				textGroupId = _wizardTextGroupId;
				textId = -1;
			}

			if (_write)
			{
				if (textId != -1)
				{
					Response.Write("</td><td>" + Lib.ImageTools.GetButtonHtml("edit", "edit_processtext(" + wizardId + ", " + textGroupId + ", " + textId + ");", null) + "</td>");
					Response.Write("<td>" + Lib.ImageTools.GetButtonHtml("delete", "delete_processtext (" + wizardId + ");", null) + "</td>");
				}
				else
				{
					Response.Write("</td><td>" + Lib.ImageTools.GetButtonHtml("add", "edit_processtext(" + wizardId + ", " + textGroupId + ", " + textId + ");", null) + "</td>");
				}
			}
			else
			{
				// Read-only pages close the cell without any buttons.
				Response.Write("</td>");
			}

			Response.Write("</tr></table></div>");
		}
	}
}
