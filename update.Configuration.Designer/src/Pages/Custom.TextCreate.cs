/*
 * Adds a text to a text group. A GET reads the group id, name and position from the query string
 * and replaces the name with the one stored for that id. A POST reads the posted fields, creates
 * the text through TextGroupDao.AddText and keeps its new id. WriteScripts then writes the
 * resulting parameter string, group id and name, so it must run after OnLoad.
 */
using System;

using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Designer.Data;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    public class TextCreate : DesignerPage
    {
        private string _parameter;

        protected bool BooleanPost { get; private set; }
        protected string GroupName { get; private set; }
        protected string Meaning { get; private set; }
        protected int Nr { get; private set; }
        protected int TextGroupId { get; private set; }
        protected string Text { get; private set; }

        /// <summary>
        /// Integer flag: -1 means not sealed, and any value of 0 or more means sealed.
        /// </summary>
        protected int IsSealed { get; set; }

        protected int TextId { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Both start at -1, so a GET keeps -1, and a POST without an isSealed field falls back
            // to -1.
            IsSealed = -1;
            TextId = -1;

            BooleanPost = false;
            // The comparison is with the exact string "POST"; every other method takes the GET
            // path.
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                BooleanPost = true;

                var form = Request.Form;
                TextGroupId = form.GetInt32("textgroupid");
                Meaning     = form.GetString("meaning");
                GroupName   = form.GetString("groupname");
                // A missing text field yields null rather than an empty string.
                Text        = form.GetString("text", null);
                Nr          = form.GetInt32("nr");
                IsSealed    = form.GetInt32("isSealed", IsSealed);
            }
            else
            {
                var query   = Request.QueryString;
                TextGroupId = query.GetInt32("textgroupid");
                GroupName   = query.GetString("groupname");

                // When a row exists, the stored name overrides any name from the query. When no
                // row exists, the query name is kept.
                if (TextGroupId >= 0)
                {
                    using (var rs = this.ExecuteQuery("SELECT name FROM portal_textgroup WHERE textgroupid = ?", TextGroupId))
                    {
                        if (!rs.EOF)
                        {
                            GroupName = rs.GetString("name");
                        }
                    }
                }

                // A missing position gives -1.
                Nr = query.GetInt32("nr", -1);
            }

            PageTitle = "Add a new Text to " + GroupName;

            if (BooleanPost)
            {
                // A posted isSealed of 0 counts as sealed; only negative values leave the text
                // unsealed.
                var textGroupText = new TextGroupText
                {
                    TextGroupId	= TextGroupId,
                    Meaning		= Meaning,
                    DefaultText	= Text,
                    IsSealed	= IsSealed >= 0,
                    Index		= Nr,
                    ConfigId    = ConfigId,
                    VerticalId  = VerticalId,
                };

                textGroupText = CreateDao<TextGroupDao>().AddText(textGroupText);
                TextId = textGroupText.Id;
                // For example, group 5 and new text 42 give "&textgroupid=5&id=42". On a GET the
                // string stays empty, which tells the client that nothing was created.
                _parameter = "&textgroupid=" + TextGroupId + "&id=" + TextId;
            }
            else
            {
                _parameter = string.Empty;
            }
        }

        protected void WriteScripts()
        {
            // No "model" element is opened here. The three values go directly under the root.
            using (var jsonWriter = new JsonWriter(Response.Output) {EmitRootAsVar = true})
            {
                jsonWriter.Write("param", _parameter);
                jsonWriter.Write("textGroupId", TextGroupId);
                jsonWriter.Write("groupName", GroupName);
            }
        }
    }
}
