/*
 * Address search command. BusinessObject and Links are the inputs, and Execute returns a list of
 * FindAddressResponseItem. Responses is a read-only list of the same item type.
 */
using System.Collections.Generic;
using update.Lib.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;
using update.Crm.Contracts.Links;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IFindAddressCommand : IInfoAreaCommand
    {
        IBusinessObject BusinessObject { get; set; }

        IList<IBusinessObjectLink> Links { get; set; }

        IList<FindAddressResponseItem> Responses { get; }

        IList<FindAddressResponseItem> Execute();
    }
}
