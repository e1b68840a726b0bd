/*
 * Shows one text with its default value and its value in every visible language, plus the buttons
 * for editing it. OnLoad resolves the text by id, or by group and position. When asked, it first
 * copies the text into the session's configuration hierarchy. It then reads the base text and any
 * custom default from TextGroupCustomTextDao. The flags it sets decide which buttons WriteDefault
 * and WriteLanguageText render, so OnLoad must run before them. WriteLanguages calls
 * WriteLanguageText for each visible language.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using update.Configuration.Dao;
using update.Configuration.Designer.Lib;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
	[SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
	public class Text : DesignerPage
	{
		/// <summary>
		/// True when customTextDao.Read with language -1 returned a record for the session
		/// hierarchy.
		/// </summary>
		private bool _customTextExists;

		/// <summary>
		/// Starts from the base text and is overridden by the custom record when one exists.
		/// </summary>
		private bool _isSealed;

		/// <summary>
		/// True when the base text belongs to the current ConfigId.
		/// </summary>
		private bool _isEditable;

		/// <summary>
		/// True by default; false when the custom record belongs to another configuration.
		/// </summary>
		private bool _isCustomTextEditable;

		private int _textGroupId;

		private string _textCustom;

		private string _textDefault;

		private TextGroupText _text;

		protected bool NoHeader
		{
			get;
			private set;
		}

		protected int TextId
		{
			get;
			private set;
		}

		protected string Meaning
		{
			get;
			private set;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			PageTitle = "Edit Text";

			NameValueCollection form = Request.QueryString;
			_textGroupId = form.GetInt32("textgroupid");
			// -1 marks "no id given", which switches to the position lookup below.
			TextId = form.GetInt32("id", -1);
			NoHeader = form.GetBool("noHeader");

			// Check if the customer wants to take ownership of the text
			string wantsOwnership = form.GetString("TakeOwnerShip");

			// ownership object from session
			ConfigData ownId = Session.ConfigurationHierarchy;

			// dao for custom texts
			var customTextDao = this.CreateDao<TextGroupCustomTextDao>();

			// copy custom text from default or parent config
			if (!String.IsNullOrEmpty(wantsOwnership))
			{
				// This runs before the reads below, so the flags already reflect the copy just
				// made.
				customTextDao.Copy(ownId, TextId, null);
			}

			// read the text that has to be edited
			var textGroupDao = this.CreateDao<TextGroupDao>();
			_text = null;
			if (TextId < 0)
			{
				// Example: without an id but with nr=3, ReadTextById(group, 3) finds the text and
				// TextId takes its id. Without nr, TextId stays -1 and _text stays null.
				int nr = form.GetInt32("nr", -1);

				if (nr >= 0)
				{
					_text = textGroupDao.ReadTextById(_textGroupId, nr);

					if (_text != null)
					{
						TextId = _text.Id;
					}
				}
				else
				{
					TextId = -1;
				}
			}
			else
			{
				_text = textGroupDao.ReadTextByTextId(TextId);
			}

			// When no text is found, every flag stays false and every string stays null, so the
			// render methods show empty values and almost no buttons.
			if (_text != null)
			{
				PageTitle = "Edit text no. " + TextId + " for all languages";

				// default values
				_isSealed = _text.IsSealed;
				_textDefault = _text.DefaultText;
				Meaning = _text.Meaning;
				_isEditable = _text.ConfigId == ConfigId;
				_isCustomTextEditable = true;

				// custom from the occurence (default, parent config ...)
				var customText = customTextDao.Read(ownId, _text.Id, -1);
				// A custom record replaces the sealed flag and meaning taken from the base text.
				// Its text is shown instead of the base default.
				_customTextExists = (customText != null);

				if (customText != null)
				{
					_textCustom = customText.Text;
					_isSealed = customText.IsSealed != 0;
					Meaning = customText.Meaning;
					_isCustomTextEditable = customText.ConfigId == ConfigId;
				}
			}
		}

		protected void WriteScript()
		{
			using (var jsonWriter = new JsonWriter(Response.Output) { EmitRootAsVar = true })
			{
				jsonWriter.Write("customTextExists", _customTextExists);
				jsonWriter.Write("noHeader", NoHeader);
			}
		}

		/// <summary>
		/// Change is offered for an own base text or an own custom copy. Delete is offered only for
		/// an own base text with a non-empty default. Copy Text is offered when neither the base
		/// text nor a custom copy belongs to this configuration.
		/// </summary>
		protected void WriteDefault()
		{
			Response.Write("<td class='u8-label'>Default Text</td><td><div>");
			Response.Write(HttpUtility.HtmlEncode(_customTextExists ? _textCustom : _textDefault));

			if (_isSealed)
				Response.Write(" <strong>(SEALED)</strong>");

			Response.Write("</div></td>");

			// edit button
			Response.Write("<td align=\"right\">");
			if (_isEditable || (_customTextExists && _isCustomTextEditable))
				Response.WriteButton("Change", "btnEditDefault_onclick(" + TextId + ")", "btnEditDefault");
			else
				Response.Write("&nbsp;");
			Response.Write("</td>");

			// delete button
			if (!String.IsNullOrEmpty(_textDefault) && _isEditable)
			{
				Response.Write("<td align=\"right\" width=\"80\">");
				Response.WriteButton("Delete", "btnDeleteDefault_onclick(" + TextId + ")", "btnDelete");
				Response.Write("</td>");
			}

			// take ownership button
			if (!_isEditable)
			{
				if (!_customTextExists || !_isCustomTextEditable)
				{
					Response.Write("<td align=\"right\" width=\"140\">");
					Response.WriteButton("Copy Text", "btnCopyText(" + TextId + "," + _textGroupId + ")", "btnCopy");
					Response.Write("</td>");
				}
			}
		}

		/// <summary>
		/// In NoHeader mode the group name is printed in bold instead of as a link that calls
		/// parent.NavigateTo.
		/// </summary>
		protected void WriteGroup()
		{
			Response.Write("<td class='u8-label'>Used in text group</td>");

			Response.Write("<td colspan='3'>");
			var textGroupDao = this.CreateDao<TextGroupDao>();
			Entities.TextGroup resultGroup = textGroupDao.ReadByTextId(TextId);
			if (resultGroup == null)
			{
				// The text group might not be found for non-active text
				Response.Write("This text is not used in any text group.");
			}
			else
			{
				if (NoHeader)
				{
					Response.Write("<strong>" + HttpUtility.HtmlEncode(resultGroup.Name) + "</strong>");
				}
				else
				{
					// The name is URL-escaped first, then attribute-encoded, because it sits
					// inside a quoted script call inside an href.
					var groupNameLink =
					"javascript:parent.NavigateTo (\"TextGroup.aspx\", \"&id="
					+ resultGroup.Id + "&name="
					+ HttpUtility.HtmlAttributeEncode(Uri.EscapeDataString(resultGroup.Name)) + "\");";
				
					Response.Write("<a href='" + groupNameLink + "'>" + HttpUtility.HtmlEncode(resultGroup.Name) + "</a>");
				}

				// Description of the text group
				if (resultGroup.Description != null)
					Response.Write("<br/><small>" + HttpUtility.HtmlEncode(resultGroup.Description) + "</small>");
			}
			Response.Write("</td>");
		}

		protected void WriteLanguages()
		{
			using (RecordSet recordSet = LanguageTools.GetAllLanguages(ConfigId, "Visible"))
			{
				while (!recordSet.EOF)
				{
					WriteLanguageText(recordSet.GetInt("langid"), recordSet.GetString("name"));
					recordSet.MoveNext();
				}
			}
		}

		/// <summary>
		/// Writes one language row. The value comes from the text group DAO when no custom text
		/// exists, otherwise from the custom DAO for this hierarchy and language. When there is no
		/// language value, the row shows the default instead.
		/// </summary>
		private void WriteLanguageText(int languageId, string languageName)
		{
			// The same textId_langId form that TextEdit.WriteScript emits as its id, e.g. 12_3.
			string divId = TextId + "_" + languageId;

			string textDefault;
			string textLanguage = null;
			bool isDeleteable;
			bool isEditable;
			bool isText;

			// text is default text
			if (!_customTextExists)
			{
				textDefault = _textDefault;
				var textGroupDao = this.CreateDao<TextGroupDao>();
				textLanguage = textGroupDao.ReadLanguageText(TextId, languageId);
				// A language value can only be deleted when one exists and the base text is own.
				isDeleteable = _isEditable && textLanguage != null;
				isEditable = _isEditable && _isSealed == false;
			}
			// text with custom flag
			else
			{
				TextGroupCustomText customText;
				textDefault = _textCustom;
				var customTextDao = this.CreateDao<TextGroupCustomTextDao>();
				customText = customTextDao.Read(Session.ConfigurationHierarchy, TextId, languageId);
				if (customText != null) textLanguage = customText.Text;
				isDeleteable = _customTextExists && (_isCustomTextEditable && customText != null);
				isEditable = _customTextExists && (_isCustomTextEditable && _isSealed == false);
			}

			// God mode forces the Change button but does not change whether Delete is offered.
			if (DesignerApplication.Current.IsGodMode()) isEditable = true;

			if (textLanguage != null) textDefault = textLanguage;
			// isText true means the row shows the default, so a check mark replaces the delete
			// button.
			isText = textLanguage == null;

			Response.Write("<tr><td>" + languageId + "</td>");
			Response.Write("<td>" + HttpUtility.HtmlEncode(languageName) + "</td>");
			Response.Write("<td><div id='" + divId + "'>");
			Response.Write(HttpUtility.HtmlEncode(textDefault));
			Response.Write("</div></td>");

			// A language unknown to the configuration gets two empty cells instead of buttons.
			LanguageInfo languageInfo = LanguageTools.GetLanguage(languageId, ConfigId);
			if (languageInfo != null)
			{
				if (languageInfo.IsVisible)
				{
					Response.Write("<td>");
					// edit button
					if (isEditable)
					{
						Response.WriteButton("Change", "btnEdit_onclick(" + TextId + "," + languageId + ",\"" + languageName + "\")", "btnEdit");
					}
					else
						Response.Write("&nbsp;");
					Response.Write("</td>");

					if (isText)
	                {
		                    Response.Write("<td>&nbsp;</td><td align='center'><span class='u8-img-checkbox-checked-xs img'></span></td>");
	                }
	                else
	                {
		                // delete button
						Response.Write("<td>");
						if (isDeleteable)
						{
							Response.WriteButton("Delete", "btnDelete_onclick(" + TextId + "," + languageId + ",\"" + languageName + "\")", "btnDelete");
						}
						Response.Write("</td>");
						Response.Write("<td align='center'><b>"+  (_isSealed ? "?" : "&nbsp;") + "</b></td>");

	                }
				}
				else
				{
					Response.Write("</td><td>&nbsp;</td>");
				}
			}
			else
			{
				Response.Write("<td></td><td>&nbsp;</td>");
			}
			Response.Write("</tr>\n");
		}
	}
}
