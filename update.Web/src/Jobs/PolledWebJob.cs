/*
 * Base class for polled jobs that remember when they last ran, keeping that time as a per-user
 * setting under the path each subclass supplies. Jobs call GetLastAndSaveCurrentPollTime, which
 * works out the previous poll time first and only then stores the current local time in round-trip
 * format.
 */
using System;
using System.Globalization;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Server.Web.Jobs;

namespace update.Web.Jobs
{
    #region Helpers

    internal abstract class PolledWebJob
    {
        protected abstract string LastPollSettingPath { get; }

        protected DateTime GetLastAndSaveCurrentPollTime(IServiceLocator services, DateTime? knownLastPoll)
        {
            DateTime? lastPoll = GetLastPollTime(services, knownLastPoll);
            SavePollTime(services);

            return lastPoll.Value;
        }

        protected DateTime GetLastPollTime(IServiceLocator services, DateTime? knownLastPoll)
        {
            IUserSettingsService settings = services.Get<IUserSettingsService>();

            // A time supplied by the caller wins and the stored setting is not read. Without one,
            // the stored value is parsed, and a missing or unparsable value falls back to the
            // user's last login date.
            if (!knownLastPoll.HasValue)
            {
                string lastPoll = settings.Load(LastPollSettingPath);
                DateTime lastPollDt;
                if (!String.IsNullOrEmpty(lastPoll) && DateTime.TryParse(lastPoll, null, DateTimeStyles.RoundtripKind, out lastPollDt))
                    knownLastPoll = lastPollDt;
                else
                {
                    ICrmBaseSession session = services.Get<ICrmBaseSession>();
                    knownLastPoll = session.User.LastLoginDate;
                }
            }

            return knownLastPoll.Value;
        }

        protected void SavePollTime(IServiceLocator services)
        {
            services.Get<IUserSettingsService>().Save(LastPollSettingPath, DateTime.Now.ToString("o"));
        }

        protected PolledWebJob()
        {
        }
    }

    #endregion
}
