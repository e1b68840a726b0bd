/*
 * Chooses the script list for each ScriptType based on the application edition, flattens those
 * lists across types and groups, and writes one type as an element holding name arrays.
 */
using System.Collections.Generic;
using System.Linq;
using update.Lib.Contracts.Annotations;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Web.Base.Extensions
{

    public static class ScriptTypeExtensions
    {
        [NotNull]
        public static IEnumerable<string> AllScripts(this IEnumerable<ScriptType> types)
        {
            // Types are flattened in order and duplicates are kept; types whose list is empty
            // contribute nothing.
            return
                types.Select(type => type.LicensedScripts())
                    .Where(scripts => scripts != null && scripts.Any())
                    .SelectMany(scripts => scripts);
        }

        private static readonly string[] _noScripts = new string[0];

        /// <summary>
        /// Returns the first non-null of: the enterprise scripts, considered only in the enterprise
        /// version; Scripts; and an empty array. The result is therefore never null, e.g. outside
        /// the enterprise version with Scripts null it is empty.
        /// </summary>
        private static string[] LicensedScripts(this ScriptType type)
        {
            return
                new[]
                {
                    (
                        Lib.ComponentModel.Application.IsEnterpriseVersion
                            ? type.EnterpriseScripts
                            : null
                    ),
                    type.Scripts,
                    _noScripts
                }.First(s => s != null);
        }

        /// <summary>
        /// An iterator, so the groups are enumerated only when the result is.
        /// </summary>
        [NotNull]
        public static IEnumerable<ScriptType> AllTypes(this IEnumerable<IList<ScriptType>> groups)
        {
            foreach (var g in groups)
            {
                foreach (var m in g)
                {
                    yield return m;
                }
            }
        }

        public static void Feed(this ScriptType type, IChannelWriter writer)
        {
            writer.WriteElementStart(type.Name);
            // Scripts always appear, possibly as an empty array, because LicensedScripts never
            // returns null; Types and DependsOn are written only when non-null.
            var types = 
                new Dictionary<string, string[]>
                {
                    { "scripts", type.LicensedScripts() },
                    { "types", type.Types },
                    { "dependsOn", type.DependsOn }
                }
                .Where(typeProperty => typeProperty.Value != null);
            foreach (var all in types)
            {
                writer.WriteArrayStart(all.Key);
                foreach (var name in all.Value)
                {
                    writer.Write(name);
                }
                writer.WriteArrayEnd();
                
            }
            writer.WriteElementEnd();
        }
    }
}
