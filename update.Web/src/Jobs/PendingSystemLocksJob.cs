/*
 * Polls for a pending system lock and, once it is due within the configured check interval, posts
 * an informational message box announcing it. The text gives the minutes remaining or says the
 * lock is due, followed by the lock's own note if it has one.
 */
using System;
using System.Globalization;
using update.Configuration.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Server.Web.Jobs;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Jobs
{
    [Export(Name = "PolledJobs/SystemLocks")]
    internal class PendingSystemLocksJob : IPolledJob
    {
        public void Execute(IServiceLocator services, IChannelWriter writer, DateTime? lastKnownPollTime)
        {
            var systemLock = services.Get<Crm.Contracts.Services.ISystemTrackingService>().GetPendingLock();
            if (systemLock == null)
                return;

            // A missing setting yields 0, so then only locks due now are announced.
            int min = services.Get<Configuration.Contracts.IConfigurationSession>().Configuration.GetWebConfigValue("Maintenance.CheckForSystemLocksInterval", 0);
            // Rounds down: 90 seconds gives 1, while 30 seconds or a past due time gives 0 or
            // less, meaning due now.
            int due = Convert.ToInt32(Math.Floor(systemLock.DueIn.TotalMinutes));
            if (due > 0 && min < due)
                return;

            string text;
            if (due > 0)
                text = string.Format(CultureInfo.InvariantCulture, Configuration.Texts.Current.TXT_Admin_Text_13, due);
            else
                text = Configuration.Texts.Current.TXT_Admin_Text_15;

            if (!string.IsNullOrEmpty(systemLock.Text))
                text += string.Format(CultureInfo.InvariantCulture, Environment.NewLine + Configuration.Texts.Current.TXT_Admin_Text_14, systemLock.Text);

            services.Get<IChannelMessageService>().Write(new ChannelMessage { Severity = Severity.Information, Target = "MessageBox", Text = text });
        }
    }
}
