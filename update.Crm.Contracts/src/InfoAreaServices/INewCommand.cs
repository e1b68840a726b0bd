/*
 * Creates a record from a business object and its links. CreateNewCatalogValues and WriteFlags are
 * extra inputs, and Execute is annotated never to return null.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Links;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface INewCommand : IInfoAreaCommand
    {
        IBusinessObject BusinessObject { get; set; }
        IList<IBusinessObjectLink> Links { get; set; }
        bool CreateNewCatalogValues { get; set; }
        WriteFlags Flags { get; set; }

        [NotNull]
        NewResult Execute();
    }
}
