/*
 * Loads the language-independent default text, meaning and sealed flag of one text for a
 * default-text editing page. The bUseCustomTable query flag picks the source: the custom row of
 * the current configuration or the base text.
 */
using System;
using System.Collections.Specialized;
using update.Configuration.Designer.Data;

namespace update.Configuration.Designer.Pages
{
	public class TextDefault : DesignerPage
	{
		protected int TextId
		{
			get;
			private set;
		}

		protected bool UseCustomTable
		{
			get;
			private set;
		}

		protected bool IsSealed
		{
			get;
			private set;
		}

		protected string Text
		{
			get;
			private set;
		}

		protected string Meaning
		{
			get;
			private set;
		}

		protected string Description
		{
			get;
			private set;
		}

		protected string StyleComment
		{
			get;
			private set;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			NameValueCollection form = Request.QueryString;

			// -1 when the parameter is missing; no row then matches, and all values fall back to
			// empty.
			TextId = form.GetInt32("textid", -1);
			UseCustomTable = form.GetBool("bUseCustomTable");

			if (UseCustomTable)
			{
				// Load the default texts when the custom table is selected
				using (RecordSet recordSet = GetDefaultCustomText(TextId, ConfigId))
				{
					if (!recordSet.EOF)
					{
						Text = recordSet.GetString("text");
						Meaning = recordSet.GetString("meaning");
						// Only a stored value of 1 counts as sealed.
						IsSealed = recordSet.GetInt("is_sealed") == 1;
					}
					else
					{
						Text = string.Empty;
						Meaning = string.Empty;
						IsSealed = false;
					}
				}
			}
			else
			{
				// Load the UnitBase texts (high level) texts when the configuration table is selected
				using (RecordSet recordSet = GetDefaultText(TextId, ConfigId))
				{
					if (!recordSet.EOF)
					{
						Text = recordSet.GetString("default_text");
						Meaning = recordSet.GetString("meaning");
						IsSealed = recordSet.GetInt("is_sealed") == 1;
					}
					else
					{
						Text = string.Empty;
						Meaning = string.Empty;
						IsSealed = false;
					}
				}
			}

			StyleComment = string.Empty;

			Description = "You can change the text, which is used when no language text is defined.<br />";

			// ConfigMsg is appended only when the base table is edited.
			if (!UseCustomTable)
			{
				Description += ConfigMsg;
			}
		}

		/// <summary>
		/// Selects the row with langid -1 for this configuration; that is the same language value
		/// Text.OnLoad reads for a custom default.
		/// </summary>
		private RecordSet GetDefaultCustomText(int textId, int configId)
		{
			return DatabaseConnectionProviderExtensions.ExecuteQuery(this, "SELECT * FROM portal_text_custom WHERE textid = ? and configid=? and langid=-1", Array(textId, configId));
		}
	}
}
