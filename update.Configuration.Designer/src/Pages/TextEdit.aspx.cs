/*
 * Backs the page that edits one text in one language. OnLoad reads the text, language and table
 * choice from the query. WriteDefault shows the default text and meaning, taken either from the
 * current configuration's custom row (langid -1) or from the base text. WriteText then prints the
 * language's current value. WriteDefault must run first: WriteText returns early unless
 * WriteDefault stored a non-empty default in _languageText, and that default is also the fallback
 * when no language row exists.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
	public class TextEdit : DesignerPage
	{
		/// <summary>
		/// Set from the bUseCustomTable query flag; it picks the custom table over the base text
		/// and language tables in both WriteDefault and WriteText.
		/// </summary>
		private bool _useCustomTable;
		private int _textId;
		private int _langId;
		/// <summary>
		/// Filled by WriteDefault with the default text, then replaced by WriteText when a language
		/// row exists.
		/// </summary>
		private string _languageText;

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

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			//Start Page Evaluation

			NameValueCollection savedRequest = Request.QueryString;
			_textId = savedRequest.GetInt32("textid");
			_langId = savedRequest.GetInt32("langid");
			LanguageName = savedRequest.GetString("lang");
			_useCustomTable = savedRequest.GetBool("bUseCustomTable");

			Description = "You can change the text for one language.<br />";

			if (!_useCustomTable)
			{
				Description += ConfigMsg;
			}
		}

		protected void WriteScript()
		{
			using (var jsonWriter = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				// Matches the div id that Text.WriteLanguageText writes, e.g. 12_3, so script can
				// locate that element.
				jsonWriter.Write("id", _textId + "_" + _langId);
				jsonWriter.Write("textId", _textId);
				jsonWriter.Write("langId", _langId);
				jsonWriter.Write("useCustomTable", _useCustomTable);
			}
		}

		protected void WriteDefault()
		{
			// A negative id writes nothing and leaves _languageText null, so WriteText writes
			// nothing either.
			if (_textId < 0)
			{
				return;
			}

			RecordSet recordSet;
			if (_useCustomTable)
			{
				recordSet = DatabaseConnectionProviderExtensions.ExecuteQuery(this, "SELECT text, meaning FROM portal_text_custom WHERE textid = ? and configid=? and langid=-1"
					, Array(_textId, ConfigId));
				if (!recordSet.EOF) _languageText = recordSet.GetString("text");
			}
			else
			{
				recordSet = DatabaseConnectionProviderExtensions.ExecuteQuery(this, "SELECT default_text, meaning FROM portal_text WHERE textid = ?", Array(_textId));
				if (!recordSet.EOF) _languageText = recordSet.GetString("default_text");
			}

			// The using disposes whichever query ran. When no row was found, nothing is written.
			using (recordSet)
			{
				if (recordSet.EOF) return;

				Response.Write("<div class='u8-label-caption'>Default Text</div>");
				Response.Write("<tr><td><textarea id='deftext' name='deftext' readonly wrap='soft' cols='75' rows='4' style='width: 100%;' class='u8-boxsizing-borderbox'>");
				Response.Write(HttpUtility.HtmlEncode(_languageText));
				Response.Write("</textarea>");

				// The meaning is trimmed, and a blank meaning hides the Info caption.
				String meaning = recordSet.GetString("meaning", String.Empty).Trim();
				if (!String.IsNullOrEmpty(meaning))
				{
					Response.Write("<div class='u8-label-caption'>Info</div>" + HttpUtility.HtmlEncode(meaning));
				}
			}
		}

		protected void WriteText()
		{
			if (String.IsNullOrEmpty(_languageText)) return;

			// The custom table is also filtered by the current ConfigId; the language table is
			// not.
			using (RecordSet resultSet = _useCustomTable
				? DatabaseConnectionProviderExtensions.ExecuteQuery(this, "SELECT text FROM portal_text_custom WHERE textid = ? AND langid = ? AND configid=?", Array(_textId, _langId, ConfigId))
				: DatabaseConnectionProviderExtensions.ExecuteQuery(this, "SELECT text FROM portal_text_lang WHERE textid = ? AND langid = ?", Array(_textId, _langId)))
			{
				if (!resultSet.EOF)
				{
					_languageText = resultSet.GetString("text");
				}
			}

			// Falls back to the default text when the language has no row of its own.
			Response.Write(HttpUtility.HtmlEncode(_languageText));
		}
	}
}
