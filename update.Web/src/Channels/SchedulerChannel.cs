using System;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Extensions;

// NOTE: If you change the name of the 'Channel' class, please also revise 'ChannelBaseService' because there the term 'Channel' is hard-coded
namespace update.Web.Channels
{
    /// <summary>
    /// Provides scheduler channel methods.
    /// </summary>
    [Channel]
    public class SchedulerChannel : Channel
    {
        /// <summary>
        /// Schedules an activity.
        /// </summary>
        /// <param name="writer">The channel writer.</param>
        /// <param name="type">The kind of activity.</param>
        /// <param name="request">The scheduling request.</param>
        /// <param name="message">The message.</param>
        [ChannelMethod]
        public void Schedule(IChannelWriter writer, string type, string request, string message)
        {
            var svc = Services.Get<ISchedulerService>();
            var scheduleRequest = new ScheduleRequest
                {
                    TodoType = (TodoType) Enum.Parse(typeof (TodoType), type, true),
                    Request = request
                };
            var response = svc.Schedule(scheduleRequest);
            response.Uid.Feed(writer);
            // The optional message is written only after scheduling succeeds, so it is never shown
            // for a failed request.
            if (!String.IsNullOrEmpty(message))
            {
                Messages.Write(Severity.Information, message);
            }
        }
    }
}
