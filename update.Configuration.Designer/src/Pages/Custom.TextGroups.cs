/*
 * Lists the text groups of the session's configuration hierarchy as JSON, optionally with
 * translation counts for one language. OnLoad checks the "lang" query parameter, and statistics
 * are enabled only when it names an existing language. Otherwise _langId ends as -1 and _showStat
 * as false. WriteTextGroupScripts reads both fields, so OnLoad must run first.
 */
using System;

using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    public class TextGroups : DesignerPage
    {
        private bool _showStat;
        private int _langId;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _langId = Request.QueryString.GetInt32("lang", -1);
            if (_langId < 0)
            {
                _showStat = false;
                PageTitle = "Text Groups";
                return;
            }

            var lang = CreateDao<LanguageDao>().ReadById(_langId);

            if (lang == null)
            {
                _showStat = false;
                PageTitle = "Text Groups";
                // The id is reset so the model never carries the id of a language that was not
                // found.
                _langId = -1;
                return;
            }

            PageTitle = "Text Groups - Language '" + lang.Name + "'";
            _showStat = true;
        }

        protected void WriteScripts()
        {
            using (var jsonWriter = new JsonWriter(Response.Output) {EmitRootAsVar = true})
            {
                jsonWriter.WriteElementStart("model");

                jsonWriter.Write("langId", _langId);
                jsonWriter.Write("showStat", _showStat);
                // The name is passed through unchanged from the query string.
                jsonWriter.Write("name", Request.QueryString.GetString("name"));

                WriteTextGroupScripts(jsonWriter);

                jsonWriter.WriteElementEnd();
            }
        }

        private void WriteTextGroupScripts(JsonWriter writer)
        {
            var dao = CreateDao<TextGroupDao>();
            var groups = dao.Find(Session.ConfigurationHierarchy, -1);
            
            writer.WriteArrayStart("textGroups");
            // Only the first group of each run of consecutive same-named groups is written. For
            // names A, A, B, A, this writes A, B, A. Because oldName starts empty, a first group
            // with an empty name is skipped.
            var oldName = string.Empty;

            ConfigData configurationData = Session.ConfigurationHierarchy;

            // When the DAO returns null, an empty "textGroups" array is still written.
            if (groups != null)
            {
                foreach (var textGroup in groups)
                {
                    if (textGroup.Name != oldName)
                    {
                        oldName = textGroup.Name;

                        writer.WriteElementStart("textGroup");
                        writer.Write("id", textGroup.Id);
                        writer.Write("verticalId", textGroup.VerticalId);
                        writer.Write("name", textGroup.Name);
                        writer.Write("configId", textGroup.ConfigId);
                        writer.Write("description", textGroup.Description);

                        if (_showStat)
                        {
                            // Statistics cost one DAO call for each group written.
                            var stats = dao.ReadTextGroupStats(configurationData, textGroup.Name, _langId);

                            writer.Write("numberOfTexts", stats.NumberOfTexts);
                            writer.Write("numberOfLanguageTexts", stats.NumberOfLanguageTexts);
                        }
                        writer.WriteElementEnd();
                    }
                }
            }
            writer.WriteArrayEnd();
        }
    }
}
