/*
 * Splits the int range into configuration id kinds: below 1000 reserved (negative ids included),
 * 1000 to 99999 group, 100000 to 100000000 user, and 100000001 upward dummy. IsValid accepts 0
 * through 100000000, and IsValidOrDummy also accepts dummies. Example: 100000001 passes
 * IsDummyConfigurationId but fails IsValid, and Invalid (-1) fails both validity checks.
 */
namespace update.Configuration
{
    public static class ConfigurationIds
    {
        public const int Invalid = -1;

        public const int MinUserConfigurationId = 100000;

        public const int MaxUserConfigurationId = 100000000;

        public const int MinDummyConfigurationId = 100000001;

        public static bool IsUserConfigurationId(int configId)
        {
            return configId >= MinUserConfigurationId && configId <= MaxUserConfigurationId;
        }

        public static bool IsDummyConfigurationId(int configId)
        {
            return configId >= MinDummyConfigurationId;
        }

        public static bool IsReservedConfigurationId(int configId)
        {
            return configId < 1000;
        }

        public static bool IsGroupConfigurationId(int configId)
        {
            return configId >= 1000 && configId < MinUserConfigurationId;
        }

        public static bool IsValid(int configId)
        {
            return configId >= 0 && configId < MinDummyConfigurationId;
        }

        public static bool IsValidOrDummy(int configId)
        {
            return configId >= 0;
        }
    }
}
