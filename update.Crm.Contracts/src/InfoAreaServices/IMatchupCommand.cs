/*
 * Matchup command. The inputs are a business object, its links and two switches,
 * UseExternalMatchup and ReadDeletedRecords. Execute returns a list of MatchupResponse, the same
 * element type as the read-only Responses.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Links;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IMatchupCommand : IInfoAreaCommand
    {
        IBusinessObject BusinessObject { get; set; }
        IList<IBusinessObjectLink> Links { get; set; }
        bool UseExternalMatchup { get; set; }
        bool ReadDeletedRecords { get; set; }
        IList<MatchupResponse> Responses { get; }
        IList<MatchupResponse> Execute();
    }
}
