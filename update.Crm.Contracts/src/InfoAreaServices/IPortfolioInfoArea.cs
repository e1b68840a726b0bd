/*
 * Portfolio fields: a nullable type field id and two arrays of PortfolioQAField. The naming-rule
 * suppressions keep the A and B property names.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IPortfolioInfoArea
    {
        int? PortfolioTypeFieldId { get; }

        [SuppressMessage("update.FxCop.NamingRules", "NC1002:MemberPropertyNaming")]
        PortfolioQAField[] TargetAFields { get; }

        [SuppressMessage("update.FxCop.NamingRules", "NC1002:MemberPropertyNaming")]
        PortfolioQAField[] TargetBFields { get; }
    }
}
