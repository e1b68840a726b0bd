/*
 * Lists, one page at a time, the default texts that have no translation in the language given by
 * langid, within the current configuration hierarchy and vertical. OnLoad reads langid, name and
 * offset. GetTexts then loads up to PageSize distinct pairs of default text and vertical, starting
 * at offset, and sets _more when further rows exist. WriteHtml writes one row per pair with the
 * untranslated text ids and the translations already stored for that text. WriteScripts gives the
 * client the paging values.
 */
namespace update.Configuration.Designer.Pages
{
	#region Namespaces

	using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Web;
    using update.Configuration.Designer.Data;
    using update.Web.Base.Channels.FeedWriters;

	#endregion Namespaces

	/// <summary>Summary description for TextUntranslated.</summary>
	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Untranslated", Justification = "'Untranslated' is a correct word! False positive mr. fxcop!")]
	public class TextUntranslated : DesignerPage
	{
		/// <summary>
		/// Rows per page. It also fixes the range in the title and the next and previous offsets.
		/// </summary>
		private const int PageSize = 50;

		private int _langId;

		private string _name;
		private int _textId;
		private int _offset;
		/// <summary>
		/// Set only by GetTexts, so WriteScripts reports it correctly only after OnLoad.
		/// </summary>
		private bool _more;

		private IList<Tuple<int, string, int>> _texts;
		private string _inClause;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			_langId = Request.QueryString.GetInt32("langid");
			_name = Request.QueryString.GetString("name");
			_offset = Request.QueryString.GetInt32("offset", 0);
			_more = false;

			_inClause = this.GetConfigInClause();
			_texts = GetTexts();

			// The range is nominal: offset 50 gives 51 - 100 even when fewer rows follow.
			PageTitle = String.Format(CultureInfo.InvariantCulture, "Untranslated {0} Texts ({1} - {2})", _name, _offset + 1, _offset + PageSize);
		}

		protected void WriteScripts()
		{
			using (var json = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				json.Write("canNext", _more);
				json.Write("canPrev", _offset > 0);

				json.Write("langId", _langId);
				json.Write("name", _name);

				json.Write("offsetNext", _offset + PageSize);
				json.Write("offsetPrev", _offset - PageSize);
			}

		}

		private IList<Tuple<int, string, int>> GetTexts()
		{
			var texts = new List<Tuple<int, string, int>>();
			// Grouping by default_text and verticalid turns each pair into one row, however many
			// text ids share it. Sealed texts and texts already in portal_text_lang for the
			// language are left out.
			const string sql = "SELECT default_text, verticalid FROM portal_text, portal_textgroup_entry, portal_textgroup WHERE portal_textgroup.textgroupid = portal_textgroup_entry.textgroupid AND portal_textgroup_entry.textid = portal_text.textid AND (is_sealed IS Null or is_sealed = 0) AND NOT portal_text.default_text is null AND portal_textgroup.configid IN " + "{0}" + " AND (portal_textgroup.verticalid = ? OR portal_textgroup.verticalid = 0) AND portal_text.textid NOT IN (SELECT textid FROM portal_text_lang WHERE langid = ?) GROUP BY default_text, verticalid ORDER BY default_text, verticalid";
			using (var recSet = this.ExecuteQuery(String.Format(CultureInfo.InvariantCulture, sql, _inClause), this.VerticalId, _langId))
			{
				// Rows are skipped in memory, not by the query. Example: 120 rows at offset 50
				// give count 70, which is capped to 50 with _more set. At offset 130 the count is
				// negative and becomes 0. With exactly 50 rows left, _more stays false.
				var count = recSet.RecordCount - _offset;
				if (count < 0)
				{
					count = 0;
				}
				else if (count > PageSize)
				{
					count = PageSize;
					_more = true;
				}

				var page = _offset;
				// index advances only when a row is added, while page first counts down the offset
				// rows. The cursor therefore moves offset plus count times.
				for (var index = 0; index < count; )
				{
					if (page > 0)
					{
						page--;
					}
					else
					{
						// Item1 is the position on the page, Item2 the default text and Item3 the
						// vertical id.
						texts.Add(new Tuple<int, string, int>(index++, recSet.GetString("default_text"), recSet.GetInt("verticalid")));
					}

					recSet.MoveNext();
				}
			}

			return texts;
		}

		protected void WriteHtml()
		{
			foreach (var text in _texts)
			{
				Response.Write("<TR>");
				Response.Write("<TD width='300px'>" + HttpUtility.HtmlEncode(text.Item2) + "</TD>");
				Response.Write("<TD>");
				// Vertical id 0 marks the base.
				if (text.Item3 == 0)
				{
					Response.Write("<i>BASE</i>");
				}
				else
				{
					Response.Write("<i>Vertical</i>");
				}
				Response.Write("</TD>");

				Response.Write("<TD>");

				// Unlike GetTexts, this matches the vertical exactly, so a base row lists only
				// base text ids.
				const string sql = "SELECT portal_text.textid FROM portal_text, portal_textgroup_entry, portal_textgroup WHERE portal_textgroup.textgroupid = portal_textgroup_entry.textgroupid AND portal_textgroup_entry.textid = portal_text.textid AND portal_textgroup.configid IN " + "{0}" + " AND portal_textgroup.verticalid = ? AND default_text = ? AND (is_sealed IS Null OR is_sealed = 0) AND NOT EXISTS (SELECT * FROM portal_text_lang WHERE textid = portal_text.textid AND langid = ?)ORDER BY default_text, verticalid";
				using (var recSetText = this.ExecuteQuery(String.Format(CultureInfo.InvariantCulture, sql, _inClause), text.Item3, text.Item2, _langId))
				{
					while (!recSetText.EOF)
					{
						_textId = recSetText.GetInt("textid");
						Response.Write("<a href='javascript:gototext (" + _textId + ");'>" + _textId + "</a> ");
						recSetText.MoveNext();
					}
				}
				Response.Write("</TD>");

				Response.Write("<TD>");
				// Counts each distinct translation already stored in this language for texts with
				// the same default text. The result is shown as, for example, 3 x 'text', joined
				// by commas.
				const string textIdFromSql = "SELECT text, count(*) As c FROM portal_textfromid, portal_textgroup, portal_text_lang WHERE portal_textgroup.textgroupid = portal_textfromid.textgroupid AND portal_textgroup.configid IN " + "{0}" + " AND portal_textgroup.verticalid = ? AND default_text = ? AND portal_text_lang.textid = portal_textfromid.textid AND portal_text_lang.langid = ? GROUP BY text ORDER BY text";
				using (var recSetTextFromWrite = this.ExecuteQuery(String.Format(CultureInfo.InvariantCulture, textIdFromSql, _inClause), text.Item3, text.Item2, _langId))
				{
					var index = 0;
					while (!recSetTextFromWrite.EOF)
					{
						if (index++ > 0)
						{
							Response.Write(", ");
						}

						Response.Write(String.Format(CultureInfo.CurrentCulture, "{1} x '{0}'", HttpUtility.HtmlEncode(recSetTextFromWrite.GetString("text")), recSetTextFromWrite.GetInt("c")));
						recSetTextFromWrite.MoveNext();
					}
				}

				Response.Write("</TD>");

				Response.Write("</TR>");
			}
		}
	}
}
