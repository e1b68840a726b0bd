/*
 * Computes cache times from a start instant using fixed server and client durations given in
 * seconds.
 */
using System;

namespace update.Web.Base.Contracts.Caching.Time
{
    public class ShortTime : IModelQuery<DateTime, CacheTime>
    {
        private readonly int _serverTimeInSeconds;
        private readonly int _clientTimeInSeconds;

        public ShortTime(int serverTimeInSeconds, int clientTimeInSeconds)
        {
            // Negative durations are clamped to zero, so Execute never yields an expiry before its
            // input.
            if (serverTimeInSeconds < 0)
                serverTimeInSeconds = 0;

            _serverTimeInSeconds = serverTimeInSeconds;

            if (clientTimeInSeconds < 0)
                clientTimeInSeconds = 0;

            _clientTimeInSeconds = clientTimeInSeconds;
        }

        public CacheTime Execute(DateTime model)
        {
            // Example: ShortTime(3600, 60) at 10:00 gives expiry 11:00 and a 60-second client
            // span; the DateTime converts implicitly to DateTimeOffset according to its Kind.
            return new CacheTime {
                AbsoluteExpiration = model.AddSeconds(_serverTimeInSeconds),
                ClientTimeSpan = TimeSpan.FromSeconds(_clientTimeInSeconds)
            };
        }
    }
}
