/*
 * Empty request contract with no members; the SuppressMessage attribute silences the
 * one-class-per-file StyleCop rule.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;

#endregion

namespace update.Web.Contracts.Offline
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Contracts for requests to Belnevo CRM web.")]
    public class ConfigurationExportRequest
    {
    }
}
