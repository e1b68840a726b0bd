/*
 * Prepares a confirmation page for five delete modes taken from the query: a text from a group, a
 * whole group, one language's text, a text everywhere, or a language. OnLoad reads the ids and
 * loads the text to show. DeleteTextFromLanguage takes it from the nearest configuration's custom
 * rows or the language table. Every mode except DeleteLanguage reads it from the base default.
 * OnLoad then sets title and description per mode. No data is changed here: WriteScript passes
 * ids, mode and useCustomTable to client script, and PrintBody renders the detail rows.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
	public class TextDelete : DesignerPage
	{
		private int _textId;
		private int _textConfigId;
		private int _languageId;
		private int _nr;
		private bool _useCustomTable;

		private string _text;
		private string _meaning;

		protected int TextType
		{
			get;
			private set;
		}

		protected int TextGroupId
		{
			get;
			private set;
		}

		protected string TextGroupName
		{
			get;
			private set;
		}

		protected string Description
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

		/// <summary>
		/// TextType is set to -1 in OnLoad and nothing else assigns it, so DeleteFromGroup always
		/// gets the title with group name and id.
		/// </summary>
		protected string DisplayTitle
		{
			get
			{
				if (Mode == "DeleteFromGroup")
				{
					if (TextType >= 0)
					{
						return PageTitle;
					}
					else
					{
						return "Delete Text from Textgroup " + TextGroupName + " (" + TextGroupId + ")";
					}
				}
				else if (Mode == "DeleteTextFromLanguage")
				{
					return "Delete Text for Language " + LanguageName;
				}
				else
				{
					return PageTitle;
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			TextType = -1;
			Mode = string.Empty;
			_textConfigId = 0;

			NameValueCollection savedRequest = Request.QueryString;
			// The default of -1 marks a missing group id.
			TextGroupId = savedRequest.GetInt32("textgroupId", -1);
			TextGroupName = savedRequest.GetString("name");
			// This is read early for the lookup below. The switch later reads "langId" again and
			// assigns it for both language modes.
			_languageId = savedRequest.GetInt32("langid", -1);

			_textId = savedRequest.GetInt32("textid");
			Mode = savedRequest.GetString("mode");
			_nr = savedRequest.GetInt32("nr");

			string configIdFilter = GetConfigInClause();

			// After a missing text is taken over, we have to read the 
			// text from another configuration. This configuration is
			// looked up and "_useCustomTable" is set.
			_useCustomTable = false;
			if (Mode == "DeleteTextFromLanguage")
			{
				// Sorting configid descending makes the first rows belong to the nearest
				// configuration that has custom rows.
				string query = "SELECT langid, configid, text  FROM portal_text_custom WHERE textid = ? AND configid IN " + configIdFilter + " ORDER BY configid DESC, langid ASC";

				using (RecordSet recordSet = DatabaseConnectionProviderExtensions.ExecuteQuery(this, query, Array(_textId)))
				{
					if (!recordSet.EOF)
					{
						bool bReady = false;

						_textConfigId = recordSet.GetInt("configid");
						_text = String.Empty;

						// Walks every row of the top configuration and keeps the text whose langid
						// matches; it stops at the first row of another configuration. Example:
						// rows (7,-1), (7,2), (4,2) with language 2 take the text of (7,2) and set
						// _useCustomTable. With language 5, _text stays empty.
						while (!recordSet.EOF)
						{
							if (bReady)
							{
								break;
							}

							if (_textConfigId != recordSet.GetInt("configid"))
							{
								bReady = true;
							}
							else
							{
								_useCustomTable = true;
								if (recordSet.GetInt("langid") == _languageId)
								{
									_text = recordSet.GetString("text");
								}

								recordSet.MoveNext();
							}
						}
					}
					else
					{
						// With no custom rows, the language table is used; a missing configid
						// there gives 0.
						using (RecordSet resultSet = GetLanguageText(_textId, ConfigId, _languageId))
						{
							if (!resultSet.EOF)
							{
								_text = resultSet.GetString("text");
								_textConfigId = resultSet.GetInt("configid", 0);
							}
							else
							{
								_text = String.Empty;
							}
						}
					}
				}
			}
			else if (Mode != "DeleteLanguage")
			{
				using (RecordSet resultSet = GetDefaultText(_textId, ConfigId))
				{
					if (!resultSet.EOF)
					{
						_text = resultSet.GetString("default_text");
						_meaning = resultSet.GetString("meaning");
						_textConfigId = resultSet.GetInt("configid");
					}
					else
					{
						_text = String.Empty;
						_meaning = String.Empty;
					}
				}
			}

			// Any other mode leaves Description null and PageTitle as it was before OnLoad.
			switch (Mode)
			{
				case "DeleteFromGroup":
					PageTitle = "Delete Text from Textgroup";
					Description = "Text will be deleted from this textgroup, but can still be used in other textgroups."
								  + "<br />Please note that deleting a text from a group changes the indexes of all "
								  + "subsequent strings and you might have to change the referencing pages."
								  + "<br /><b>This change will be applied to all configurations and verticals!</b>";
					break;

				case "DeleteGroup":
					PageTitle = "Delete Textgroup";
					Description = "This textgroup and all its texts will be deleted!";
					break;

				case "DeleteTextFromLanguage":
					{
						_languageId = savedRequest.GetInt32("langId");
						LanguageName = savedRequest.GetString("lang");

						PageTitle = "Delete Text for a Language";
						Description = "Text for this Language will be deleted. On further references the default text will be used."
							+ "<br /><b>This change will be applied to all configurations and verticals!</b>";
						break;
					}

				case "Delete":
					PageTitle = "Delete Text";
					Description = "Text will be deleted from all textgroups and cannot be used anymore!"
								  + "<br />Please note that deleting a text from a group changes the indexes of all "
								  + "subsequent strings and you might have to change the referencing pages."
								  + "<br /><b>This change will be applied to all configurations and verticals!</b>";
					break;

				case "DeleteLanguage":
					{
						_languageId = savedRequest.GetInt32("langId");
						LanguageName = savedRequest.GetString("lang");

						PageTitle = "Delete Language";
						Description = "This language and all texts for this language will be deleted!"
							+ "<br /><b>This change will be applied to all configurations and verticals!</b>";
					}
					break;
			}
		}

		protected void WriteScript()
		{
			using (var jsonWriter = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				jsonWriter.Write("textId", _textId);
				jsonWriter.Write("textGroupId", TextGroupId);
				jsonWriter.Write("mode", Mode);
				jsonWriter.Write("langId", _languageId);
				jsonWriter.Write("nr", _nr);
				jsonWriter.Write("useCustomTable", _useCustomTable);
			}
		}

		/// <summary>
		/// DeleteGroup and DeleteLanguage show an id and a name. The text modes show the text id,
		/// plus either the language text or the meaning and default. Every mode then adds the
		/// owning configuration.
		/// </summary>
		protected void PrintBody()
		{
			switch (Mode)
			{
				case "DeleteGroup":
					Response.Write("<tr><td class='u8-label'>Id</td>");
					Response.Write("<td>" + TextGroupId + "</td><td></td></tr>");
					Response.Write("<tr><td class='u8-label'>Name</td>");
					Response.Write("<td>" + HttpUtility.HtmlEncode(TextGroupName) + "</td></tr>");
					break;

				case "DeleteLanguage":
					Response.Write("<tr><td class='u8-label'>Id</td>");
					Response.Write("<td>" + _languageId + "</td><td></td></tr>");
					Response.Write("<tr><td class='u8-label'>Name</td>");
					Response.Write("<td>" + HttpUtility.HtmlEncode(LanguageName) + "</td></tr>");
					break;

				default:
					Response.Write("<tr><td class='u8-label'>TextId</td>");
					Response.Write("<td>" + _textId + "</td><td></td></tr>");

					if (Mode == "DeleteTextFromLanguage")
					{
						Response.Write("<tr><td class='u8-label'>Text</td>");
						Response.Write("<td>" + HttpUtility.HtmlEncode(_text) + "</td>");
					}
					else
					{
						Response.Write("<tr><td class='u8-label'>Meaning</td>");
						Response.Write("<td>" + HttpUtility.HtmlEncode(_meaning) + "</td><td></td></tr>");

						Response.Write("<tr><td class='u8-label'>Default Text</td>");
						Response.Write("<td>" + HttpUtility.HtmlEncode(_text) + "</td><td></td></tr>");
					}

					break;
			}

			Response.Write("<tr><td class='u8-label'>Configuration</td>");
			// _textConfigId stays 0 for DeleteGroup and DeleteLanguage and whenever no row was
			// found. "unknown" is the fallback passed to IdToName.
			Response.Write("<td>" + ConfigurationTools.IdToName(_textConfigId, "unknown") + "</td>");
		}
	}
}
