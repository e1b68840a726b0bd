/*
 * Update command. It takes the business object, the object as it was before the update, the links,
 * CreateNewCatalogValues and WriteFlags, and Execute is annotated never to return null.
 * IInfoAreaChangesObserver receives this command in both of its methods.
 */
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Links;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IUpdateCommand : IInfoAreaCommand
    {
        IBusinessObject BusinessObject { get; set; }
        IBusinessObject BusinessObjectBeforeUpdate { get; set; }
        IList<IBusinessObjectLink> Links { get; set; }
        bool CreateNewCatalogValues { get; set; }
        WriteFlags Flags { get; set; }

        [NotNull]
        UpdateResult Execute();
    }
}
