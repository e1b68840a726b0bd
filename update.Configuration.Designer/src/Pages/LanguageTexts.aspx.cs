/*
 * Lists the texts of one text group for one language and saves edits to them. A GET takes the
 * group, mode and language from the query string. A POST hands the same fields to UpdateTexts,
 * which stores the submitted texts through TextGroupDao before the page renders again. OnLoad then
 * resolves the language name, the group name when it was not passed, the title and the group
 * description. The markup calls WriteText once per text and WriteScripts once. The text_, def_ and
 * ro_ fields that WriteText emits are the fields UpdateTexts reads back on the next POST.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
	public class LanguageTexts : DesignerPage
	{
		protected string Description
		{
			get;
			private set;
		}

		protected bool DisplayMeaning
		{
			get;
			private set;
		}

		protected string GroupName
		{
			get;
			private set;
		}

		protected int LangId
		{
			get;
			private set;
		}

		protected string LanguageName
		{
			get;
			private set;
		}

		protected string Mode
		{
			get;
			private set;
		}

		protected RecordSet RecordSet
		{
			get;
			private set;
		}

		protected int TextGroupId
		{
			get;
			private set;
		}

		protected string TextIds { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			NameValueCollection savedRequest = Request.QueryString;

			// UpdateTexts also sets TextGroupId, GroupName, Mode and LangId from the form, so the
			// code below renders with the posted values.
			if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
			{
				UpdateTexts();
			}
			else
			{
				TextGroupId = savedRequest.GetInt32("textgroupid");
				GroupName = savedRequest.GetString("groupname", string.Empty);
				Mode = savedRequest.GetString("mode");
				LangId = savedRequest.GetInt32("lang");
			}

			// This is the only assignment, so WriteText always builds its description from the
			// meaning column.
			DisplayMeaning = true;

			using (RecordSet recordSet = DatabaseConnectionProviderExtensions.ExecuteQuery(this, "SELECT name FROM portal_language WHERE langid = ?", Array(LangId)))
			{
				// An unknown language id gives an empty name instead of an error.
				LanguageName = !recordSet.EOF ? recordSet.GetString("name") : string.Empty;

				// Read GroupName from database
				if (string.IsNullOrEmpty(GroupName) && TextGroupId >= 0)
				{
					using (RecordSet textGroupID = DatabaseConnectionProviderExtensions.ExecuteQuery(this, "SELECT name FROM portal_textgroup WHERE textgroupid = ?", Array(TextGroupId)))
					{
						if (!textGroupID.EOF)
						{
							GroupName = textGroupID.GetString("name");
						}
					}
				}
			}

			PageTitle = LanguageName + " Texts of " + GroupName;
			PageTitle = LanguageName + " Texts for textgroup '" + GroupName + "' (#" + TextGroupId + ")";

			Description = null;

			string configIdFilter = Sql.InClause(Session.ConfigurationHierarchy);
			RecordSet = GetTextGroupInfo(TextGroupId, configIdFilter, VerticalId, string.Empty);
			// The record set stays on the RecordSet property and is not disposed here, so it can
			// still be read after OnLoad.
			if (!RecordSet.EOF)
			{
				Description = RecordSet.GetString("description");

				// For a group that is found, mode AddText aborts the request with
				// NotImplementedException.
				if (Mode == "AddText")
				{
					throw new NotImplementedException("We didn't expect you to end up here! How did you do this? Please contact alex.sample@vendor.example");
				}
			}
		}

		protected void WriteScripts()
		{
			using (var jsonWriter = new JsonWriter(Response.Output)
			{
				EmitRootAsVar = true
			})
			{
				jsonWriter.Write("groupName", GroupName);
				jsonWriter.Write("configId", ConfigId);
				jsonWriter.Write("verticalId", VerticalId);
			}
		}

		/// <summary>
		/// Emits one table row for a text. Lookup order: first, custom rows from the highest
		/// configuration in the session hierarchy that has any; otherwise the portal_text_lang row
		/// for LangId, with the portal_text default as the fallback. The configId parameter is
		/// compared with the page's ConfigId to decide whether the row is editable.
		/// </summary>
		protected void WriteText(int index, int textId, int configId)
		{
			string description;
			string defaultText;
			string textGroupText;

			bool isSealed = false;
			bool hasCustomText;
			bool isGrayedOut;

			string configIdFilter = Sql.InClause(Session.ConfigurationHierarchy);
			// Sorting configid descending puts every row of the nearest configuration first, with
			// those rows ordered by langid.
			string query = "SELECT langid,text,configid FROM portal_text_custom WHERE textid = ? AND configid IN " + configIdFilter + " ORDER BY configid DESC, langid";
			
			using (RecordSet recordSet = DatabaseConnectionProviderExtensions.ExecuteQuery(this, query, textId))
			{
				if (!recordSet.EOF)
				{
					bool bReady = false;
					// Only rows that carry this configid are considered; rows from lower
					// configurations are ignored.
					int topconfigId = recordSet.GetInt("configid");
					isGrayedOut = true;
					defaultText = recordSet.GetString("text");
					description = "*COPIED* (Cannot be modified here)";
					textGroupText = defaultText;
					hasCustomText = true;

					// Example: rows (5,lang 1), (5,lang 2), (3,lang 2) with LangId 2. The first
					// row does not match. The second matches, takes its text and clears
					// hasCustomText. With LangId 7, the scan stops at configid 3 and keeps the
					// first row's text.
					while (!recordSet.EOF & !bReady)
					{
						if (recordSet.GetInt("configid") != topconfigId)
						{
							bReady = true;
						}
						else
						{
							if (recordSet.GetInt("langid") == LangId)
							{
								textGroupText = recordSet.GetString("text");
								bReady = true;
								hasCustomText = false;
							}

							recordSet.MoveNext();
						}
					}
				}
				else
				{
					// No language specific text found?
					isGrayedOut = false;
					using (RecordSet resultSet = DatabaseConnectionProviderExtensions.ExecuteQuery(this,
						"SELECT text FROM portal_text_lang WHERE textid = ? AND langid = ?",
						textId, LangId))
					{
						using (RecordSet textsettingSet = DatabaseConnectionProviderExtensions.ExecuteQuery(this, "select portal_text.meaning, portal_text.default_text, portal_text.is_sealed from portal_text where textid = ?", textId))
						{
							defaultText = textsettingSet.GetString("default_text");

							// Sealed default texts are not listed for editing
							isSealed = textsettingSet.GetBoolean("is_sealed");

							if (DisplayMeaning)
							{
								description = "Meaning: " + textsettingSet.GetString("meaning");
							}
							else
							{
								description = defaultText;
							}
						}

						// With no language row, the default is shown and hasCustomText is true,
						// which disables the textarea and checks the def_ box below.
						if (resultSet.EOF)
						{
							hasCustomText = true;
							textGroupText = defaultText;
						}
						else
						{
							hasCustomText = false;
							textGroupText = resultSet.GetString("text");
						}
					}
				}
			}

			// Sealed texts and texts with an empty default only emit a hidden def_ field.
			// UpdateTexts then treats them as "use default" and sends a null text.
			if (isSealed == false && !string.IsNullOrEmpty(defaultText))
			{
				var textIdURL = "Text.aspx?configurationid=" + ConfigId + "&verticalid=" + VerticalId + "&textgroupid=" + TextGroupId + "&id=" + textId;

				Response.Write("<tr><td><a href='" + textIdURL + "'>" + textId + "</a></td><td>" + index + "</td>");

				// A read-only row emits the hidden ro_ field, which makes UpdateTexts skip the
				// text entirely.
				if (isGrayedOut || (configId != ConfigId))
				{
					Response.Write("<td><textarea disabled wrap='soft' cols='30' rows='2' style='width:100%;'>" + HttpUtility.HtmlEncode(textGroupText) + "</textarea></td>");
					Response.Write("<td></td>");
					Response.Write("<td>");
					Response.Write("<input type='hidden' id='ro_" + textId + "' name='ro_" + textId + "' value='on'>");
				}
				else
				{

					Response.Write("<td><textarea id='text_" + textId + "' name='text_" + textId + "' wrap='soft' ");

					// Browsers do not submit disabled textareas, so in this state only the checked
					// def_ box is posted.
					if (hasCustomText)
						Response.Write("disabled ");

					Response.Write("cols='30' rows='2' style='width:100%;'>" + HttpUtility.HtmlEncode(textGroupText) + "</textarea></td>");
					Response.Write("<td><input type='checkbox' name='def_" + textId + "' id='def_" + textId + "' onclick='checkbox_changed(" + textId + ");'");

					if (hasCustomText)
						Response.Write(" checked");

					Response.Write("></td>");
					Response.Write("<td>");
				}

				Response.Write("<div>" + HttpUtility.HtmlEncode(defaultText) + "</div>");
				Response.Write("<i>" + HttpUtility.HtmlEncode(description.Trim()) + "</i>");

				Response.Write("</td>");
				Response.Write("</tr>");
			}
			else
			{
				Response.Write("<input type='hidden' id='def_" + textId + "' name='def_" + textId + "' value='on'>");
			}
		}

		/// <summary>
		/// Builds (textId, text) pairs from the posted textids. A null text means the default is
		/// used; texts flagged ro_ are left out. Convert.ToInt32 throws on a non-numeric id.
		/// </summary>
		private void UpdateTexts()
		{
			//If we came back from Submit, reevaluate the posted variables.
			NameValueCollection savedRequest = Request.Form; //Use Request.Form, because "POST" was used
			TextGroupId = savedRequest.GetInt32("textgroupid");
			GroupName = savedRequest.GetString("groupname");
			Mode = savedRequest.GetString("mode");
			LangId = savedRequest.GetInt32("lang");

			string[] textIds = savedRequest.GetArray("textids");

			List<KeyValuePair<int, string>> languageTexts = new List<KeyValuePair<int, string>>();
			foreach (string textIdString in textIds)
			{
				if (string.IsNullOrEmpty(savedRequest.GetString("ro_" + textIdString)))
				{
					// "Read only" must not be passed to the server (Read only is defined if this field is intentionally disabled)
					bool isDefaultValueUsed = !string.IsNullOrEmpty(savedRequest.GetString("def_" + textIdString));
					int textId = Convert.ToInt32(textIdString, CultureInfo.CurrentCulture);
					// Null is the marker for "use default"; otherwise the typed text is stored
					// trimmed.
					string text = isDefaultValueUsed ? null : savedRequest.GetString("text_" + textIdString).Trim();
					languageTexts.Add(new KeyValuePair<int, string>(textId, text));
				}
			}

			var textGroupDao = this.CreateDao<TextGroupDao>();
			textGroupDao.UpdateLanguageTexts(languageTexts, LangId, null);
		}
	}
}
