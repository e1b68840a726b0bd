/*
 * Builds a scheduled job description from an XML element and adds it to a schedule. The element
 * needs a schedule attribute and either serviceId, which wins when present, or type, naming a type
 * that implements IJob. An optional name sets the job name, and the whole element's XML is stored
 * as the job configuration. Each call gets fresh GUIDs for UID and session id.
 */
using System;
using System.Xml.XPath;

using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Xml;

namespace update.Lib.Jobs
{
  public static class JobScheduleExtensions
  {
    public static void Add(this IJobSchedule jobSchedule, IServiceLocator services, XPathNavigator node)
    {
      var serviceFactory = services.Get<IServiceFactory>();

      string scheduleString = node.GetAttributeValue("schedule");

      if (String.IsNullOrEmpty(scheduleString))
      {
        throw new InvalidOperationException("Failed to add job to schedule! Missing XML attribute 'schedule'.");
      }

      var jobDescription = new ScheduledJobDescription { UID = Guid.NewGuid().ToString() };
      jobDescription.SessionId = Guid.NewGuid().ToString();

      string serviceId = node.GetAttributeValue("serviceId");
      if (!String.IsNullOrEmpty(serviceId))
      {
        jobDescription.ServiceId = serviceId;
      }
      else
      {
        string type = node.GetAttributeValue("type");
        if (!String.IsNullOrEmpty(type))
        {
          // A type name that cannot be resolved, or that does not implement IJob, leaves JobType
          // null, which the check below turns into an exception.
          jobDescription.JobType = Type.GetType(type);

          if (typeof(IJob).IsAssignableFrom(jobDescription.JobType) == false)
            jobDescription.JobType = null;
        }
      }

      if (jobDescription.JobType == null && jobDescription.ServiceId == null)
      {
        throw new InvalidOperationException(
          "Failed to add job to schedule! Either XML attribute 'serviceId' or 'type' must reference a type implementing interface 'IJob'.");
      }

      string name = node.GetAttributeValue("name");
      if (!String.IsNullOrEmpty(name)) jobDescription.JobName = name;

      jobDescription.ConfigurationXml = node.OuterXml;

      jobSchedule.Add(scheduleString, jobDescription);
    }
  }
}
