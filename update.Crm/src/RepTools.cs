/*
 * Helpers for rep ids. Special ids, written as "S_" plus a SpecialRepId name, are parsed and
 * resolved against the current session's user. Rep sets are expanded into plain id lists, and
 * numeric rep and participant ids are formatted as nine-digit text and parsed back.
 * GetSpecialRepId and ResolveSpecialReps fetch the session and the rep service from the service
 * locator on each call, so they need a locator that provides those services.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Services;
using update.Crm.Filters;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm
{
    public static class RepTools
    {
        public const string SpecialRepPrefix = "S_";
        public const string ImpossibleRepId = "999999999";
        public const string RepIdFormat = "000000000";

        public static string GetSpecialRepId(IServiceLocator services, string repId)
        {
            return GetSpecialRepId(services, Parse(repId));
        }

        /// <summary>
        /// The "S_" prefix is optional. Enum.Parse throws for names not in SpecialRepId, and a null
        /// repId throws before any parsing.
        /// </summary>
        public static SpecialRepId Parse(string repId)
        {
            if (repId.StartsWith(SpecialRepPrefix, StringComparison.CurrentCulture))
            {
                repId = repId.Substring(SpecialRepPrefix.Length);
            }

            return (SpecialRepId)Enum.Parse(typeof(SpecialRepId), repId);
        }

        public static string GetSpecialRepId(IServiceLocator services, SpecialRepId specialRepId)
        {
            var session = services.Get<ICrmBaseSession>();
            switch (specialRepId)
            {
                case SpecialRepId.CurrentRep:
                    return FormatId(session.User.RepId);

                case SpecialRepId.CurrentOrgGroup:
                    return FormatId(session.User.RepGroupId);

                case SpecialRepId.CurrentRepsOrgGroup:
                    // A missing or invalid group or rep record resolves to ImpossibleRepId rather
                    // than throwing.
                    var repOrgGroup = session.User.RepOrgGroup;
                    if (repOrgGroup == null || repOrgGroup.RecordId.IsInvalid)
                    {
                        return ImpossibleRepId;
                    }

                    return repOrgGroup.Get(71);

                case SpecialRepId.CurrentRepsGroup:
                    var rep = session.User.Rep;
                    if (rep == null || rep.RecordId.IsInvalid)
                    {
                        return ImpossibleRepId;
                    }

                    return rep.Get(73);

                case SpecialRepId.ParticipantGroup:
                    return "*";

                case SpecialRepId.PerfGroupSkipper:
                    return ImpossibleRepId;

                default:
                    // Any enum value not listed above ends up here, including a numeric one that
                    // Enum.Parse accepted.
                    throw new ArgumentException("Invalid SpecialRepId '" + specialRepId + "'.");
            }
        }

        public static string[] ResolveSpecialReps(IServiceLocator services, RepSet repSet)
        {
            if (repSet == null || repSet.Items == null)
            {
                return new string[0];
            }

            // Only the keys are used. They remove duplicate ids, and their order in the result is
            // whatever order the dictionary yields.
            var resolvedRepIds = new Dictionary<string, string>();
            foreach (var item in repSet.Items)
            {
                var itemRepId = item.RepId;
                if (!itemRepId.StartsWith(SpecialRepPrefix, StringComparison.CurrentCulture))
                {
                    resolvedRepIds[itemRepId] = null;
                    continue;
                }

                var specialRepId = Parse(itemRepId);
                // CurrentRepsGroup is replaced by the groups whose deputy is the user's rep group,
                // and adds nothing when there are none. Other special ids stay in the result in
                // their "S_" form.
                if (specialRepId == SpecialRepId.CurrentRepsGroup)
                {
                    var session = services.Get<ICrmBaseSession>();
                    var deputyGroupIds = services.Get<IRepsService>().WhoseDeputyIs(session.User.RepGroupId);

                    if (deputyGroupIds != null && deputyGroupIds.Count > 0)
                    {
                        foreach (var deputyGroupId in deputyGroupIds)
                        {
                            resolvedRepIds[deputyGroupId.ToString(CultureInfo.CurrentCulture)] = null;
                        }
                    }
                }
                else
                {
                    resolvedRepIds[itemRepId] = itemRepId;
                }
            }

            var result = new string[resolvedRepIds.Count];
            resolvedRepIds.Keys.CopyTo(result, 0);
            return result;
        }

        public static IFilterNode CreateFilterFor(int repId)
        {
            return Filter.Equals(0, Filter.Value(repId));
        }

        public static string FormatId(this int repId)
        {
            // Example: 42 gives "000000042"; zero and negative ids give an empty string.
            return repId > 0 ? repId.ToString(RepIdFormat) : string.Empty;
        }

        public static string FormatParticipantId(int repId)
        {
            // Unlike FormatId, zero is kept and written as "000000000".
            if (repId == 0)
            {
                return repId.ToString(RepIdFormat, CultureInfo.CurrentCulture);
            }

            // Ids from 1,000,000,000 upward are written as 'U' plus their last eight digits, so
            // 1000000042 becomes "U00000042". ParseParticipantIdOrDefault reverses this by adding
            // 1,000,000,000 back.
            return repId < 1000000000
                ? FormatId(repId)
                : 'U' + (repId % 100000000).ToString("00000000", CultureInfo.CurrentCulture);
        }

        public static int ParseParticipantIdOrDefault(string repId)
        {
            // Null or empty input gives 0.
            if (string.IsNullOrEmpty(repId))
            {
                return 0;
            }

            if (repId.StartsWith("U", StringComparison.CurrentCulture))
            {
                return repId.Substring(1).TryParseInt32() + 1000000000;
            }

            return repId.TryParseInt32();
        }
    }
}
