/*
 * Resolves the parent record of the current record for the info area given as ParentInfoArea. The
 * info area id becomes a link name, and the current record's info-area service follows that link
 * from the record. The result is stored in ParentRecordUid, and no feed is written.
 */
using update.Configuration;
using update.Web.Base;
using update.Web.Base.Contracts.Channels;
using update.Crm.Contracts.Services;
using update.Web.Extensions;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Crm.Contracts;
using update.Lib.Extensions;
using update.Lib;

namespace update.Web.Pages
{
    [PageParameters]
    public class WizardGetParentRecord : BasePage
    {
        [PageParameter(Name = "ParentInfoArea", Required = true)]
        protected string ParentInfoAreaId { get; set; }

        public RecordUid ParentRecordUid { get; private set; }


        protected override void OnGet()
        {
            base.OnGet();

            var parentLinkName = LinkTools.FormatLinkName(ParentInfoAreaId);
            var recUid = this.GetRecordUid(true);

            ParentRecordUid = Services.GetInfoAreaService(recUid.InfoAreaId).GetLinkedRecord(recUid.AsLink(parentLinkName));
        }
    }
}
