/*
 * Memberless request passed to IWebApi.IsSyncRunningAsync; its attribute silences StyleCop's
 * one-class-per-file rule.
 */
#region Using Directives

using System.Diagnostics.CodeAnalysis;

#endregion

namespace update.Web.Contracts.Offline
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass",
        Justification = "Contracts for requests to Belnevo CRM web.")]
    public class IsSyncRunningRequest
    {
    }
}
