/*
 * Checks at run time whether the interceptor SDK assembly can be loaded by its full strong name.
 * It logs under the given facility whether monitoring is enabled or disabled and returns that
 * answer. Nothing is cached, so each call repeats the check and the log entry.
 */
using System;
using System.Globalization;
using System.Reflection;
using update.Lib.Logging;

namespace update.Lib.External
{
    public static class ActionalSdkUtil
    {
        public static bool ValidateActionalSDK(ILog logger, LogFacility loggingFacility)
        {
            try
            {
                // Assembly.Load reports a missing assembly by throwing rather than returning null,
                // so the catch block below is the usual path when the SDK is absent.
                var assembly = Assembly.Load(
                    "Actional.Interceptor.SDK, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=583edba3c0670a49");
                if (assembly == null)
                {
                    logger.Warning(
                        loggingFacility,
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "Actional SDK is not registered. Actional monitoring is DISABLED"
                        )
                    );
                    return false;
                }
                logger.Info(
                    loggingFacility,
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Actional monitoring is ENABLED"
                    )
                );
                return true;

            }
            catch (Exception)
            {
                // Any load failure counts as not registered and gives false, with the same warning
                // as the null branch.
                logger.Warning(
                    loggingFacility,
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Actional SDK is not registered. Actional monitoring is DISABLED"
                    )
                );
                return false;
            }
        }
    }
}
