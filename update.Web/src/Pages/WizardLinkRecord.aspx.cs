using update.Configuration;
using update.Web.Base;
using update.Web.Base.Contracts.Channels;
using update.Crm.Contracts.Services;
using update.Web.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Links;
using update.Crm.Lib;
using update.Lib.Logging;
using update.Lib;
using update.Lib.Extensions;
using System;

namespace update.Web.Pages
{
    [PageParameters]
    public class WizardLinkRecord : BasePage
    {
        [PageParameter(Name = "RelationName")]
        protected string RelationName { get; set; }

        protected override void OnGet()
        {
            // Input:  two records are selected Uid and LinkedUid. Uid should become linked record of LinkedUid.
            // Output: RecordUid of the linked records are shown: first linked uid and then uid.
            var recUid = Request.QueryString.GetRecordUid();
            var linkedUid = Request.QueryString.GetBusinessObjectLink();

            var bo = new BusinessObject(Services, recUid.InfoAreaId);
            bo.Uid = recUid;

            try
            {
                // if relation is provided in input -> create recordLink with Uid1-->Uid2.
                // if the relation is NOT provided in input -> create recordLink with Uid2-->Uid1.
                if (!String.IsNullOrEmpty(RelationName))
                {
                    var linkUid = linkedUid.Uid;

                    bo.Update(new IBusinessObjectLink[] { linkUid.AsLink(RelationName) });
                }
                else
                {
                    bo.Update(new IBusinessObjectLink[] { linkedUid });
                }

                // The feed holds the uid of the updated record.
                WriteFeed(writer =>
                {
                    bo.Uid.Feed(writer);
                });
            }
            catch (Exception e)
            {
                // The log guards against a null linked link, since parsing may have yielded none
                // before the update failed.
                Log.Current.Error(LogFacilities.Default, string.Format(System.Globalization.CultureInfo.InvariantCulture, "Failed to create a relation between '{0}' and '{1}'.", bo.InfoArea.InfoAreaId, linkedUid == null ? "<null>" : linkedUid.Uid.InfoAreaId), e);
                WritePageError(e);
            }
        }
    }
}
