/*
 * Describes read-only designer settings: version data, a debugging flag, lookup of named setting
 * values, authentication ticket cryptography settings and a set of configuration names.
 */
namespace update.Configuration.Designer
{
    using System;
    using System.Collections.Generic;
    using update.Lib.Contracts.Cryptography;

    public interface IDesignerApplicationSettings
    {
        Version Version { get; }

        string DisplayVersion { get; }

        bool IsDebuggingEnabled { get; }

        bool TryGetValue(SettingName settingName, out SettingValue value);

        IEnumerable<SettingValue> Values { get; }

        ICryptographySettings AuthenticationTicketSettings { get; }

        ISet<string> ConfigNamesWithoutReasonForChange { get; }
    }
}
