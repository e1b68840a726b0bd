/*
 * Tells an offline client, in an XML Response document, whether the synchronization job is still
 * in progress. It finds the job in the job manager by the key from
 * OfflineTools.SynchronizationJobKey().
 */
using System.Web;
using System.Xml;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Extensions;

namespace update.Web.Offline.Requests
{
   [Export(Name = "OfflineRequest/IsSynchronizationJobRunning", Scope = "$transient")]
   internal class IsSynchronizationJobRunning : OfflineRequestBase
   {
      public IsSynchronizationJobRunning(HttpContext context) : base(context) { }

      #region ICommand Members

      public override void Execute()
      {
         var response = Response;
         response.Clear();
         response.ContentType = "application/xml";

         IJobManager jobManager = Services.Get<IJobManager>();
         IQueuedJob synchronizationJob = jobManager.FindJobByExternalKey(OfflineTools.SynchronizationJobKey());

         using (XmlWriter writer = XmlWriter.Create(response.Output))
         {
            writer.WriteStartDocument();
            writer.WriteStartElement("Response");
            // No job counts as not running; an existing job counts as running unless its status is
            // Succeeded or Canceled.
            writer.WriteElementString("IsRunning", XmlConvert.ToString(synchronizationJob != null && synchronizationJob.Status != JobStatus.Succeeded && synchronizationJob.Status != JobStatus.Canceled));
            writer.WriteEndElement();
            writer.WriteEndDocument();
         }
      }

      #endregion
   }
}
