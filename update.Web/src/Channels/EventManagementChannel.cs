using update.Crm.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

// NOTE: If you change the name of the 'Channel' class, please also revise 'ChannelBaseService' because there the term 'Channel' is hard-coded
namespace update.Web.Channels
{
    /// <summary>
    /// Provides event management channel methods.
    /// </summary>
    [Channel]
    public class EventManagementChannel : Channel
    {
        /// <summary>
        /// Schedules an event action for evaluation
        /// </summary>
        /// <param name="code">The event action code.</param>
        [ChannelMethod]
        public void ScheduleEventEvaluation(string code)
        {
            // The evaluation is scheduled by the event management service; this method writes
            // nothing back to the client.
            var svc = Services.Get<IEventManagement>();
            svc.ScheduleEvaluation(code);
        }
    }
}
