/*
 * Resolves a serial entry name and a link into serial entry options. It looks for a JSON settings
 * file named after the serial entry. Failing that, it parses the name as step notation, such as
 * ST(INV->ITEM), or compact notation, such as INV->ITEM. Otherwise it treats the name as a serial
 * entry type. Each path obtains a SerialEntryBase through GetSerialEntry, sets its link, and
 * leaves the final options to that object.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.IO;
using update.Lib.Web.Json.Serialization;

namespace update.Crm.SerialEntry
{
    /// <summary>
    /// This class provides access to serial entries.
    /// </summary>
    public static class SerialEntryTools
    {
        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="name">The name.</param>
        /// <param name="link">The link.</param>
        /// <returns></returns>
        public static SerialEntryOptions GetOptions(IServiceLocator services, string name, LinkRecordUid link)
        {
            if (name == null)
                throw new ArgumentNullException("name");

            if (link == null)
                throw new ArgumentNullException("link");

            // convert step notation (e.g. ST(INV->ITEM))
            Match mMatchCl = Regex.Match(name, @"^(\w+)\((\w+)[-=]+\>(\w+)\)$");

            // convert compact notation (e.g. INV->ITEM)
            Match mMatchCo = Regex.Match(name, @"^(\w+)[-=]+\>(\w+)$");

            // Both patterns accept any run of '-' or '=' before '>', so "INV=>ITEM" and
            // "INV-->ITEM" also match. Both are tested before the file check, but they are used
            // only when no settings file exists.
            SerialEntryBase serialEntry;

            SerialEntryOptions options = null;
            // PathTools.ValidateFileName is applied to the name before it becomes part of the file
            // path under the application base directory's data\settings folder.
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"data\settings\SerialEntry." + PathTools.ValidateFileName(name) + ".json.js");
            if (File.Exists(path))
            {
                string json = File.ReadAllText(path);
                options = new JsonDeserializer().Deserialize<SerialEntryOptions>(json);
                // A settings file without SerialEntryType falls back to the "Default" type through
                // GetSerialEntry.
                serialEntry = GetSerialEntry(services, options.SerialEntryType);
                serialEntry.Link = link;
            }
            // use Match method to view if regular expression is true
            else if (mMatchCl.Success)
            {
                // For "ST(INV->ITEM)", the name is "ST", the source is INV and the target is ITEM.
                // New options are created with that name and type "Default", which also sets Query
                // totals.
                serialEntry = GetSerialEntry(services, "Default");
                string serialEntryName = mMatchCl.Groups[1].Value;

                serialEntry.Link = link;
                serialEntry.SourceInfoAreaId = mMatchCl.Groups[2].Value;
                serialEntry.TargetInfoAreaId = mMatchCl.Groups[3].Value;
                options = new SerialEntryOptions(serialEntryName, "Default");
            }
            else if (mMatchCo.Success)
            {
                // Unlike step notation, this path leaves options null and passes only the source
                // and target to the serial entry.
                serialEntry = GetSerialEntry(services, "Default");

                serialEntry.Link = link;
                serialEntry.SourceInfoAreaId = mMatchCo.Groups[1].Value;
                serialEntry.TargetInfoAreaId = mMatchCo.Groups[2].Value;
            }
            else
            {
                // Any other name is used directly as a serial entry type, so an unregistered name
                // ends in NotSupportedException.
                serialEntry = GetSerialEntry(services, name);
                serialEntry.Link = link;
            }

            return serialEntry.GetOptions(options);
        }

        /// <summary>
        /// Gets the serial entry.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="serialEntryType">Type of the serial entry.</param>
        /// <returns></returns>
        public static SerialEntryBase GetSerialEntry(IServiceLocator services, string serialEntryType)
        {
            // The service id is "SerialEntry/" followed by the type, with null mapped to
            // "Default". For example, type "Order" gives "SerialEntry/Order".
            var serviceId = (ServiceId)("SerialEntry/" + (serialEntryType ?? "Default"));

            var serialEntry = services.TryCreate(serviceId) as SerialEntryBase;

            // A null here covers both a service that TryCreate didn't create and one that isn't a
            // SerialEntryBase.
            if (serialEntry == null)
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to get serial entry! Serial entry type '{0}' is not supported.", serialEntryType));

            return serialEntry;
        }
    }
}
