/*
 * Creates or edits a text group and renders either the entry form or the save result. OnLoad fills
 * the private fields from the form on a POST or from the query string on a GET, then calls Save
 * only on a POST. WriteHtml and WriteScripts read those same fields, so they give meaningful
 * output only after OnLoad has run. The hidden inputs written at the end of WriteHtml carry the
 * mode, ids and linked group into the next post, where OnLoad reads them back.
 */
using System;
using System.Web;
using System.Web.UI;

using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Designer.Data;
using update.Configuration.Designer.Lib;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    /// <summary>
    /// Form for creating or editing a text group; a GET shows the form, and a POST saves and shows
    /// the result.
    /// </summary>
    public class TextGroupProperties : DesignerPage
    {
        private int _groupId;
        private int _linkedGroupId;
        /// <summary>
        /// Travels through the form round trip; it is -1 after a parent-config clash, or on an Edit
        /// GET whose query string has no textgroupid.
        /// </summary>
        private int _textGroupId;
        private string _description;
        /// <summary>
        /// Stays null unless Save finds the name already taken; WriteHtml uses it to choose between
        /// the error heading and the success line.
        /// </summary>
        private string _errorText;
        private string _groupName;
        /// <summary>
        /// Compared with "Edit" by exact, case-sensitive string equality, so any other value,
        /// including "edit", follows the New path.
        /// </summary>
        private string _mode;

        /// <summary>
        /// Decides both whether Save runs and which half of WriteHtml is rendered.
        /// </summary>
        protected bool Post { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            Post = false;
            PageTitle = "Add new / Edit: Textgroup";
            if (Request.ServerVariables["REQUEST_METHOD"] == "POST")
            {
                Post = true;
                _textGroupId = Request.Form.GetInt32("textgroupid");
                // -1 means there is no linked group.
                _linkedGroupId = Request.Form.GetInt32("linkedgroupid", -1);
                _groupName = Request.Form.GetString("groupname");
                _description = Request.Form.GetString("description");

                // In edit mode the stored name replaces the posted one, because the name field is
                // read-only in that mode. If the row is missing, the posted name is kept.
                using (var rs = this.ExecuteQuery("SELECT name FROM portal_textgroup WHERE textgroupid = ?", _textGroupId))
                {
                    _mode = Request.Form.GetString("Mode");
                    if (_mode == "Edit")
                    {
                        _groupName = !rs.EOF ? rs.GetString("name") : _groupName;
                    }
                }
            }
            else
            {
                _linkedGroupId = Request.QueryString.GetInt32("linkedgroupid", -1);
                _mode = Request.QueryString.GetString("Mode", "New");
                if (_mode == "Edit")
                {
                    // In the default "New" mode the group id stays 0 on GET.
                    _textGroupId = Request.QueryString.GetInt32("textgroupid", -1);
                    using (var rs = this.ExecuteQuery("SELECT name, extrainfo, description FROM portal_textgroup WHERE textgroupid = ?", _textGroupId))
                    {
                        // If no row matches, the name and description stay null and the form shows
                        // them empty.
                        if (!rs.EOF)
                        {
                            _groupName = rs.GetString("name");
                            _description = rs.GetString("description");
                        }
                    }
                }
            }

            // Save runs only after every field has been read, so it sees the final mode, name and
            // ids.
            if (Post)
            {
                Save();
            }
        }

        /// <summary>
        /// The id comes from the entity returned by the DAO's Create, not from the one passed in.
        /// </summary>
        private int Add(Entities.TextGroup textGroup)
        {
            textGroup = CreateDao<TextGroupDao>().Create(textGroup);
            return textGroup.Id;
        }
        private void Update(Entities.TextGroup textGroup)
        {
            CreateDao<TextGroupDao>().Update(textGroup);
        }

        /// <summary>
        /// Sets _textGroupId and _errorText for WriteHtml. An edit never reports an error, so a
        /// post in Edit mode always shows the success line.
        /// </summary>
        private void Save()
        {
            // An edit updates only the description for this id; the name is never changed here.
            if (_mode == "Edit")
            {
                // ConfigId and VerticalId come from the page's own properties rather than from the
                // form.
                var textGroup = new Entities.TextGroup
                {
                    ConfigId = ConfigId, 
                    VerticalId = VerticalId,
                    Description = _description,
                    Id = _textGroupId
                };
                Update(textGroup);
            }
            else
            {
                // Looks for the name in the base vertical (0) or the current vertical across the
                // config hierarchy, highest configid first. Only the first row decides the
                // outcome.
                var sql = "SELECT textgroupid, configid FROM portal_textgroup WHERE name = ? AND (verticalid = 0 OR verticalid = ?) AND configid IN " + GetConfigInClause() + " ORDER BY configid DESC";

                // Example: with current config 5 and parent config 1, a name stored only in config
                // 1 returns configid 1 first and hits the parent error. A name stored in config 5
                // sorts first and hits "already exists".
                using (var rs = this.ExecuteQuery(sql, _groupName, VerticalId))
                {
                    if (rs.EOF)
                    {
                        var textGroup = new Entities.TextGroup
                        {
                            ConfigId    = ConfigId,
                            VerticalId  = VerticalId,
                            Name        = _groupName,
                            Description = _description,
                        };

                        // _errorText stays null here, so WriteHtml shows the success line together
                        // with the new id.
                        _textGroupId = Add(textGroup);
                    }
                    else if (rs.GetInt("configid") == ConfigId)
                    {
                        // The existing group's id is kept, so the details block describes that
                        // group under the error heading.
                        _textGroupId = rs.GetInt("textgroupid");
                        _errorText = "Textgroup already exists:";
                    }
                    else
                    {
                        _errorText = "You cannot create a group with this name because the textgroup name is used by a parent configuration!";
                        _textGroupId = -1;
                    }
                    // _groupId is set only on create, so after an Edit post the GroupId cell shows
                    // 0.
                    _groupId = _textGroupId;
                }
            }
        }

        /// <summary>
        /// Texts taken from the request or the database are HTML-encoded before they are written.
        /// The id fields are integers and are written as they are.
        /// </summary>
        protected void WriteHtml()
        {
            var res = Response;
            res.Write("<table cellpadding='2' class='u8-designer-table'>");
            if (!Post)
            {
                res.Write("<tr><td class='u8-label'>Name</td><td>");
                if (_mode != "Edit")
                {
                    // The name can be entered only in New mode; it is posted as "groupname", which
                    // OnLoad reads back.
                    res.Write("<input style='width: 300' name='groupname' id='groupname' value='" + HttpUtility.HtmlAttributeEncode(_groupName) + "' />");
                }
                else
                {
                    res.Write("<strong>" + HttpUtility.HtmlEncode(_groupName) + "</strong>&nbsp;");
                    // Renaming is left to the client-side renameTextGroup handler; Save on this
                    // page does not change the name.
                    res.Write(ImageTools.GetButtonHtml("edit", "renameTextGroup(this);"));
                }
                res.Write("</td></tr><tr><td class='u8-label'>Description</td><td><textarea rows='5' name='description' id='description' style='width: 300px;'>");
                res.Write(HttpUtility.HtmlEncode(_description));
                res.Write("</textarea></td></tr><tr><td></td></tr>");
            }
            else
            {
                if (!string.IsNullOrEmpty(_errorText))
                {
                    res.Write("<TR><TD><H3>" + HttpUtility.HtmlEncode(_errorText) + "</H3></TD></TR>");
                }
                else
                {
                    res.Write("<TR><td colspan='2'><strong>Textgroup was successfully saved!</strong></td></tr>");
                }
                // Shown after a successful save or a duplicate in the current config, but not
                // after a clash with a parent config.
                if (_textGroupId > -1)
                {
                    res.Write("<tr><td>&nbsp; </td></tr>");
                    res.Write("<tr><td class='u8-label'>GroupId</td><td>");
                    res.Write(_groupId);
                    res.Write("</td></tr><tr><td class='u8-label'>Name</td><td>");
                    res.Write(HttpUtility.HtmlEncode(_groupName));
                    res.Write("</td></tr><tr><td class='u8-label'>Configuration</td><td>");
                    res.Write(ConfigId);
                    res.Write("</td></tr><tr><td class='u8-label'>Vertical Id</td><td>");
                    res.Write(VerticalId);
                    res.Write("</td></tr><tr><td class='u8-label'>Linked Group Id</td><td>");
                    // Shows -1 when no linked group was supplied.
                    res.Write(_linkedGroupId);
                    res.Write("</td></tr>");

                    // The description can be null, for example on a post where the form sent no
                    // description field, so the row is skipped then.
                    if (_description != null)
                    {
                        res.Write("<tr><td class='u8-label'>Description</td><td>" + HttpUtility.HtmlEncode(_description) + "</td></tr>");
                    }

                    res.Write("<tr><td>&nbsp; </td></tr>");
                    res.Write("<tr><td><a onclick='new_text()'><u>Add a new Text to this Group</u></a></td></tr>");
                    res.Write("<tr><td><a onclick='allgroups()'><u>Show all textgroups</u></a></td></tr>");
                    res.Write("<tr><td><a onclick='allstrings()'><u>Show all texts for this group</u></a> </td></tr>");
                }
            }
            res.Write("</table><br />");
            // These hidden fields carry the id and mode into the next post; OnLoad reads them back
            // by these names.
            res.Write("<input type='hidden' name='linkedgroupid' id='linkedgroupid' value='" + _linkedGroupId + "' />");
            res.Write("<input type='hidden' name='Mode' id='Mode' value='" + HttpUtility.HtmlAttributeEncode(_mode) + "' />");
            res.Write("<input type='hidden' name='textgroupid' id='textgroupid' value='" + _textGroupId + "' />");
            // PageCount comes from the base page and is passed along unchanged.
            res.Write("<input type='hidden' name='PageCount' id='PageCount' value='" + PageCount + "' />");
        }

        /// <summary>
        /// Emits the name, id and mode as a JSON root variable for client script, using the values
        /// left by OnLoad and Save; the name may be null.
        /// </summary>
        protected void WriteScripts()
        {
            using (var jsonWriter = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                jsonWriter.Write("groupName", _groupName);
                jsonWriter.Write("textGroupId", _textGroupId);
                jsonWriter.Write("mode", _mode);
            }
        }
    }
}
