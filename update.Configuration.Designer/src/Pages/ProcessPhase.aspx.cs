/*
 * Serves the process phase edit page: the title comes from the phaseName parameter, and
 * WriteScript writes a JSON model holding the phase (read by id, or a new placeholder), every
 * process step in the session hierarchy, and the process the phase belongs to.
 */
using System;
using update.Configuration.Dao;
using update.Configuration.Designer.Channels;
using update.Configuration.Entities;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    /// <summary>
    /// Содержит логику страницы редактирования фаз процесса
    /// </summary>
    public partial class ProcessPhase : DesignerPage
    {
        #region Обработчики событий

        /// <summary>
        /// Обработчик загрузки страницы
        /// </summary>
        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );

            string phaseName = Request.QueryString.GetString( "phaseName" );
            PageTitle = "Phase '" + phaseName + "'";
        }

        /// <summary>
        /// Выводит JavaScript-код, который инициализирует модель страницы
        /// </summary>
        protected void WriteScript()
        {
            using ( var jw = new JsonWriter( Response.Output ) { EmitRootAsVar = true } )
            {
                int phaseId = Request.QueryString.GetInt32("phaseId");

                var processDao = CreateDao<ProcessDao>();
                var processStepDao = CreateDao<ProcessStepDao>();

                jw.WriteElementStart("model");
                // A phaseId of -1 or lower means a new phase: a placeholder with that id and type
                // "phase" is serialized instead of a stored item.
                var phase = phaseId > -1 ? processDao.ReadItemById(phaseId) : new ProcessItem {Id = phaseId, ItemType = "phase"};
                ChannelTools.Serialize( jw, "phase", phase );

                // A null result becomes an empty collection, so "steps" is always written as a
                // collection.
                var steps = processStepDao.Find( Session.ConfigurationHierarchy ) ?? EntityCollection.Create<Entities.ProcessStep>();
                ChannelTools.Serialize(jw, "steps", steps);

                var process = processDao.ReadById(phase.ProcessId);
                ChannelTools.Serialize(jw, "process", process);

                jw.WriteElementEnd();
            }
        }

        #endregion
    }
}
