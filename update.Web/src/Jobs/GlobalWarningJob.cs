/*
 * When global warnings are enabled in the application settings, writes the current global warning
 * text as two warning channel messages: one aimed at the "MessageBox" target and one with no
 * target. Otherwise it writes nothing.
 */
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts;
using update.Server.Web.Jobs;

namespace update.Web.Jobs
{
    [Export(Name = "PolledJobs/GlobalWarning")]
    internal class GlobalWarningJob : IPolledJob
    {
        public void Execute(IServiceLocator services, IChannelWriter writer, System.DateTime? lastKnownPollTime)
        {
            var session = services.Get<IWebSession>();
            if (!session.Application.Settings.IsGlobalWarningEnabled)
                return;

            IChannelMessageService messages = services.Get<IChannelMessageService>();

            string text = session.Application.Settings.FormatCurrentGlobalWarningText();

            // Both messages carry the same formatted text and are written through
            // IChannelMessageService.
            new[]
            {
                new ChannelMessage { Severity = Severity.Warning, Target = "MessageBox", Text = text },
                new ChannelMessage { Severity = Severity.Warning, Text = text }
            }.ForEach(m => messages.Write(m));
        }
    }
}
