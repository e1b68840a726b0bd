#region

using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Extensions;
using update.Lib.Contracts;

#endregion

namespace update.Crm.Links
{
  /// <summary>
  /// Link builder implementation for documents in the document info area.
  /// </summary>
  [Export(Name = "Link/D3/$Parent")]
  internal class DocumentLinkBuilder : IReadLinkBuilder
  {
    public RecordUid ReadLink(IInfoAreaService infoArea, IBusinessObjectLink link)
    {
      // A document's owner is found through its generic link, whatever info area the owner lives
      // in.
      return infoArea.GetLinkedRecord(link.Uid.RecordId, "$GenericLink");
    }
  }
}
