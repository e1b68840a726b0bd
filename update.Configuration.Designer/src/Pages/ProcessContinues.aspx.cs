/*
 * Serves a designer page for process-continue records in two modes: a list of every record in the
 * session's configuration hierarchy, or a single record chosen by id. OnLoad must run before
 * WriteScripts, because it fills _entities and ProcessContinueId, which WriteScripts then writes
 * as JSON into the page response.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    public class ProcessContinues : DesignerPage
    {
        private IEnumerable<ProcessContinue> _entities;

        protected int ProcessContinueId
        {
            get;
            private set;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The id comes from processContinueId and falls back to id; -1, when neither is
            // present, selects list mode.
            ProcessContinueId = Request.Params.GetInt32("processContinueId", -1);
            if (ProcessContinueId < 0)
            {
                ProcessContinueId = Request.Params.GetInt32("id", -1);
            }
            ProcessContinueDao processContinueDao = CreateDao<ProcessContinueDao>();
            // Set on the DAO before Find is called, so it applies to the list read.
            processContinueDao.OrderById = true;
            if (ProcessContinueId < 0)
            {
                _entities = processContinueDao.Find(Session.ConfigurationHierarchy);
                PageTitle = "Process-Continues";
            }
            else
            {
                ProcessContinue processContinue = processContinueDao.ReadById(ProcessContinueId);
                if (processContinue == null)
                {
                    // An unknown id ends the request with HTTP 404 instead of rendering an empty
                    // page.
                    throw new HttpException(404, "Process-Continue not found.");
                }
                // Wrapping the single record keeps _entities one sequence type for both modes;
                // WriteScripts calls Single() on it.
                _entities = Enumerable.Repeat(processContinue, 1);
                PageTitle = string.Format(CultureInfo.CurrentCulture, "Process-Continue '{0}'", processContinue.Name);
            }
        }

        protected void WriteScripts()
        {
            var jsonWriter = new JsonWriter(Response.Output)
            {
                EmitRootAsVar = true
            };
            using (var webWriter = jsonWriter)
            {
                webWriter.WriteElementStart("o");
                webWriter.Write("configId", Session.ConfigId);
                webWriter.WriteElementStart("model");
                // The test is <= 0 rather than < 0, so an id of 0 loads one record in OnLoad but
                // is still written here as a one-item list of summary fields.
                if (ProcessContinueId <= 0)
                {
                    webWriter.WriteArrayStart("entities");
                    foreach (ProcessContinue entity in _entities)
                    {
                        webWriter.WriteElementStart("entity");
                        webWriter.Write("id", entity.Id);
                        webWriter.Write("name", entity.Name);
                        webWriter.Write("configId", entity.ConfigId);
                        webWriter.Write("verticalId", entity.VerticalId);
                        webWriter.WriteElementEnd();
                    }
                    webWriter.WriteArrayEnd();
                }
                else
                {
                    ProcessContinue source = _entities.Single();
                    // Detail mode serializes the whole entity, while list mode writes only id,
                    // name, configId and verticalId for each item.
                    ChannelTools.Serialize(webWriter, "entity", source);
                }
                webWriter.WriteElementEnd();
                webWriter.WriteElementEnd();
            }
        }
    }
}
