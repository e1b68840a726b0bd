/*
 * Renders the designer page for one text group. OnLoad resolves the group from the id or name
 * query value, loads its records across the configuration hierarchy and decides whether the
 * current configuration owns it. WriteTable, WriteHtml and WriteScripts then write the header
 * panel, the text rows and the client variables from the fields OnLoad filled, so they must run
 * after it. WriteHtml hands every text to WriteText. WriteText keeps _lastNr and _offset between
 * calls, so numbering runs on from one group record to the next and gaps in the numbering get
 * insert links.
 */
using System.Globalization;
using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
	#region Namespaces

	using System;

	#endregion Namespaces



	public class TextGroup : DesignerPage
	{
		/// <summary>Is this texgroup configured at the currently selected configuration?</summary>
		private bool _change;
		/// <summary>Does this textgroup also exist in a parent config?</summary>
		private bool _isDuplicate;
		/// <summary>
		/// Holds the page and query arguments for the navigation call. The embedded quote, comma,
		/// quote closes the first JavaScript string and opens the second, so it only works when
		/// wrapped in quotes where it is used.
		/// </summary>
		private string _parameter;
		private string _description;
		private int _groupId;
		private string _groupName;
		/// <summary>
		/// Group records from GetTextGroupInfo, one per matching configuration. WriteHtml walks it
		/// to the end, so the rows can be rendered only once.
		/// </summary>
		private RecordSet _recordSet1;
		/// <summary>
		/// Added to each text's nr when it is displayed, so numbering continues across group
		/// records. It grows in WriteText whenever nr starts again.
		/// </summary>
		private int _offset;
		
		/// <summary>
		/// Client function used in every link, chosen once in OnLoad.
		/// </summary>
		private string _navigationFunction;

		protected bool IsMissing
		{
			get;
			private set;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			var query = Request.QueryString;
			// -1 marks a missing id and triggers the lookup by name below.
			_groupId = query.GetInt32("id", -1);
			_groupName = query.GetString("name");

			var configClause = this.GetConfigInClause();

			this.IsMissing = false;
			// WriteScripts reports this choice to the client as navigateParent.
			_navigationFunction = PageCount >= 0 ? "parent.NavigateTo" : "navigateto";

			// A given name is used to look up the id only when no id was passed. When both are
			// given, the id is not checked against the name.
			if (string.IsNullOrEmpty(_groupName))
			{
				//Get group name
				using (var recSet = this.ExecuteQuery("SELECT name FROM portal_textgroup WHERE textgroupid = ?", _groupId))
				{
					_groupName = recSet.EOF ? "unknown" : recSet.GetString("name");
				}
			}
			else if (_groupId < 0)
			{
				//Get group id
				const string sql = "SELECT textgroupid FROM portal_textgroup WHERE name = ? AND (verticalid = ? OR verticalid = 0) AND configid IN " + "{0}" + " ORDER BY configid DESC, verticalid DESC";
				using (var recSet = this.ExecuteQuery(string.Format(CultureInfo.InvariantCulture, sql, configClause), _groupName, this.VerticalId))
				{
					if (!recSet.EOF)
					{
						_groupId = recSet.GetInt("textgroupid");
					}
					else
					{

						this.IsMissing = true;
					}

				}
			}

			//Get configid and description
			if (!this.IsMissing)
			{
				// An empty result here also marks the group as missing.
				_recordSet1 = GetTextGroupInfo(_groupId, configClause, this.VerticalId, string.Empty);

				if (_recordSet1.EOF)
				{

					this.IsMissing = true;
				}
			}

			PageTitle = "Textgroup '" + _groupName + "'";

			if (!this.IsMissing)
			{
				_description = _recordSet1.GetString("description");
				// The first record decides ownership. _change is true only when the group lives in
				// the selected configuration, and that enables the edit buttons and the insert
				// links.
				_change = ConfigId == _recordSet1.GetInt("configid");

				if (query.GetString("mode") == "AddText")
				{
					throw new NotImplementedException("We didn't expect you to end up here! How did you do this? Please contact designer.support@example.com");
				}

				_parameter = "TextCreate.aspx\", \"&textgroupid= " + _groupId + "&groupname=" + HttpUtility.UrlEncode(_groupName);

				var config = this.Session.ConfigurationHierarchy;
				// The duplicate check runs only for owned groups, because WriteTable shows the
				// warning only then.
				if (_change)
				{
					// Does this text group exist in a parent config?
					_isDuplicate = this.CreateDao<TextGroupDao>().ReadParentByName(config, _groupName) != null;
				}
			}
		}


		/// <summary>
		/// Last nr written by WriteText. -1 means nothing has been written yet for the current
		/// group record.
		/// </summary>
		private int _lastNr = -1;

		private void WriteText(int number, int textId, int textGroupId)
		{
			var config = this.Session.ConfigurationHierarchy;
			var configClause = this.GetConfigInClause(config);

			
			// A smaller nr means the next group record has started again from 0. Example: after nr
			// 4 with offset 0, the next record's nr 0 sets offset to 5, so it is shown as 5.
			if (number < _lastNr)
			{
				_offset = _offset + _lastNr + 1;
				_lastNr = -1;
			}

			// Fills gaps in the numbering. Going from _lastNr -1 to nr 2 writes insert links for 0
			// and 1 before the row, but only when the group is owned.
			while (number > _lastNr + 1)
			{
				_lastNr++;

				if (_change)
				{
					Response.Write("<tr><td></td><td colspan='6'><a href= 'javascript:" + _navigationFunction + "(\"" + _parameter + "&nr=" + _lastNr + "\")'>Insert new text at index " + _lastNr + "</a></td></tr>");
				}
			}



			using (var recSetText = this.ExecuteQuery("Select * from portal_text where textid = ?", textId))
			{
				bool isLocal = false;
				bool isCustom = false;
				bool editable = false;

				// Custom copies of the text (langid -1) within the hierarchy, highest configid
				// first. The first row is therefore the copy closest to the current configuration.
				const string sql = "SELECT * FROM PORTAL_TEXT_CUSTOM WHERE textid=" + "{0}" + " AND langid=-1 AND configid IN " + "{1}" + " ORDER BY configid DESC";
				using (var recSetCustom = this.ExecuteQuery(string.Format(CultureInfo.InvariantCulture, sql, textId, configClause)))
				{
					// Configuration that defines the base text, or -1 when the value is absent.
					int configId = recSetText.GetInt("configid", -1);

					if (configId == ConfigId)
					{
						editable = true;
					}

					string text;
					string configName;

					// A custom copy replaces the default text, and its configuration is shown
					// instead. isLocal is true only when that copy belongs to the current
					// configuration.
					if (!recSetCustom.EOF)
					{
						configId = recSetCustom.GetInt("configid");
						text = recSetCustom.GetString("text");
						configName = config.GetName(configId) ?? "unknown";
						isLocal = configId == ConfigId;
						isCustom = true;
					}
					else
					{
						text = recSetText.GetString("default_text");
						if (configId < 0)
						{
							configName = "deleted configuration";
						}
						else
						{
							configName = config.GetName(configId) ?? ConfigurationTools.IdToName(configId);
						}
					}

					var jsLink =  "javascript:" + _navigationFunction + "(\"Text.aspx\", \"&textgroupid=" + textGroupId + "&id=" + textId + "\");";

					Response.Write("<tr>" +
					              "<td><a href='" + jsLink + "'>" + textId + "</a></td>" +
						              "<td>" + (number + _offset) + "</td>" +
										  "<td class='clsTextBox'>" + HttpUtility.HtmlEncode(text) + "&nbsp;</td>");

					Response.Write("<td width='50'><TABLE><TR><TD>");

					// Own copies, or any text when ConfigId is 0, get an edit button. The
					// delete-copy button appears only when the group itself is not owned.
					if (isLocal || ConfigId == 0)
					{
						Response.Write(ImageTools.GetButtonHtml("edit", jsLink));

						Response.Write("</TD><TD>");

						if (!_change)
						{
							Response.Write(ImageTools.GetButtonHtml("delete", "delete_text(" + textGroupId + "," + textId + ")"));
						}
						else
						{
							Response.Write("&nbsp;");
						}

					}
					else
					{
						// Texts from other configurations can only be viewed. They get a copy
						// button unless the configuration shown is the current one.
						Response.Write(ImageTools.GetButtonHtml("view", jsLink));
						Response.Write("</TD><TD>");//create empty second column for better formatting
						// configId here is the custom copy's configuration when one was found,
						// otherwise the base text's.
						if (configId != ConfigId)
						{
							Response.Write(ImageTools.GetButtonHtml("copy", "add_text(" + textGroupId + ", " + textId + ")"));
						}
					}

					Response.Write("</TD></TR></TABLE>");
					Response.Write("<td>" + HttpUtility.HtmlEncode(recSetText.GetString("meaning")) + "&nbsp;</td>");
					Response.Write("</td>");
					// Deleting the base text is offered only in the configuration that defines it,
					// and only when it has a default text.
					if (editable)
					{
						Response.Write("<td width='80px'>");
						if (!string.IsNullOrEmpty(recSetText.GetString("default_text")))
						{
							Response.WriteButton("Delete", "btnDelete_onclick(" + textId + "," + textGroupId + "," + number + ")", "btnDelete");
						}
						else
						{
							Response.Write("&nbsp;");
						}
						Response.Write("</td>");
					}
					else
					{
						Response.Write("<td width='80px'>&nbsp;</td>");
					}
					Response.Write("<td><I>" + configName);

					if (isCustom)
					{
						Response.Write(" (copy)");
					}

					Response.Write("</I></td>");
					Response.Write("</tr>\r\n");

					// Kept for the gap and restart checks on the next call.
					_lastNr = number;
				}

			}

		}

		protected void WriteTable()
		{
			//Description
			var content = string.Empty;

			// _isDuplicate is only computed when _change is true, so both are tested.
			if (this._change && _isDuplicate)
			{
				content += "<div class='u8-warning'><strong>WARNING: </strong>This text group already exists in a parent configuration. " + GetButton("Rename", "javascript:btnEditGroup_onclick(" + this._groupId + ");") + " this text group to avoid conflicts with the parent text group's texts.</div>";
			}
			if (_description != null)
			{
				content += "<table><tr><td class='u8-label'>Description</td><td>" + HttpUtility.HtmlEncode(_description) + "</td></tr></table>";
				content += "<br />";
			}


			if (_change)
			{
				content += GetButton("Edit Textgroup Properties", "javascript:btnEditGroup_onclick(" + _groupId + ");");
				content += "<br />";

				content += GetButton("Add a new Text to this group", "javascript:" + _navigationFunction + "(\"" + _parameter + "\")");
				content += "<br />";

				content += GetButton("Delete this group", "javascript:btnDeleteGroup_onclick(" + _groupId + "," + ConfigId + "," + VerticalId + ")");
				content += "<br />";

				// The language selector is written only when at least one language exists.
				using (var recSetLanguages = this.ExecuteQuery("SELECT name, langid FROM portal_language ORDER BY langid"))
				{
					if (!recSetLanguages.EOF)
					{
						content += GetButton("Edit texts for this language", "javascript:edit_language(" + _groupId + ");");

						content += "<select id='selLang' name='selLang'>";
						while (!recSetLanguages.EOF)
						{
							content += "<option value='" + recSetLanguages.GetInt("langid")
											+ "'>" + recSetLanguages.GetString("name") + "</option>";
							recSetLanguages.MoveNext();
						}
						content += "</select>";
					}
				}

			}

			// Nothing is written when the group is not owned and has no description.
			if (content != string.Empty)
			{
				Response.Write("<header class=\"u8-panel u8-margin-bottom-l\">" + content + "</header>");
			}
		}

		private string GetButton(string text, string link)
		{
			return "<a href='" + link + "'>" + text + "</a>";
		}

		protected void WriteHtml()
		{
			// Relies on OnLoad having loaded _recordSet1, which happens only when the group was
			// found. Each record's texts are written with that record's group id, and WriteText
			// carries the numbering from one record to the next.
			while (!_recordSet1.EOF)
			{

				using (var recSetTexts = GetTextFromGroup(_recordSet1.GetInt("textgroupid"), _recordSet1.GetInt("configid")))
				{
					while (!recSetTexts.EOF)
					{
						WriteText(recSetTexts.GetInt("nr"), recSetTexts.GetInt("textid"), _recordSet1.GetInt("textgroupid"));
						recSetTexts.MoveNext();
					}

					_recordSet1.MoveNext();

				}
			}

		}

		protected void WriteScripts()
		{
			using (var json = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				json.Write("groupName", _groupName);
				// True exactly when PageCount was non-negative in OnLoad.
				json.Write("navigateParent", _navigationFunction.IndexOf("parent", StringComparison.CurrentCulture) != -1);
			}
		}
	}
}
