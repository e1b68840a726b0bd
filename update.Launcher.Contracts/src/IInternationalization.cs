/*
 * Translation lookup and registration keyed by language and alias; the language may be null, and
 * GetTranslation takes a default and may itself return null.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;

using update.Lib.Contracts.Annotations;

#endregion

namespace update.Launcher.Contracts
{
    [SuppressMessage("update.FxCop.NamingRules", "NC1007:InterfaceNaming")]
    public interface IInternationalization
    {
        [CanBeNull]
        string GetTranslation([CanBeNull] string language, [NotNull] string alias, string @default);

        void AddTranslation([CanBeNull] string language, [NotNull] string alias, string translation);
    }
}
