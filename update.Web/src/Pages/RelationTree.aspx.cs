/*
 * Prepares the parameters for a relationship tree view and writes them as a relationTreeViewParams
 * feed element. A person record asking for a relationship-only tree is swapped for its linked
 * company, and the reciprocal flag is folded into the tree type. The element carries the record
 * uid, the caption images for companies, persons and relations, an optional expand level and
 * rights flag, and the three menu names.
 */
using System;
using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Configuration.Web.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib;
using update.Lib.Extensions;
using update.Web.Base;
using update.Web.Extensions;
using update.Web.Lib;

namespace update.Web.Pages
{
    [PageParameters]
    public class RelationTree : BasePage
    {
        private RelationshipTreeMask _relationTreeType;

        [RecordUidPageParameter(Name = "uid", DeprecatedName = "InfoArea/RecID", Required = true)]
        public RecordUid Uid { get; set; }

        [PageParameter(Name = "Reciprocal")]
        public bool IsReciprocal { get; set; }

        [PageParameter(Name = "CheckRights")]
        public string CheckRights { get; set; }

        [PageParameter(Name = "MenuFI")]
        public string CompanyMenu { get; set; }

        [PageParameter(Name = "MenuKP")]
        public string PersonMenu { get; set; }

        [PageParameter(Name = "MenuPB")]
        public string RelationMenu { get; set; }

        [PageParameter(Name = "RelationTreeType")]
        public RelationshipTreeMask RelationTreeType 
        { 
            get
            {
                return _relationTreeType;
            }
            set
            {
                _relationTreeType = value;
            }
        }

        [PageParameter(Name = "ExpandLevel")]
        public string ExpandLevel { get; set; }

        protected override void OnGet()
        {
            // This equality test must run before Reciprocal is ORed in below: with both set,
            // RelationTreeType would no longer equal RelationshipOnly and the person would not be
            // swapped.
            if (RelationTreeType == RelationshipTreeMask.RelationshipOnly && Uid.InfoAreaId == "KP")
            {
                // relationship tree for person is relationship tree for company; convert the RecordUid
                RecordUid myRecord = Services.GetInfoAreaService("KP").GetLinkedRecord(Uid.RecordId, LinkTools.FormatLinkName("FI"));

                if (!myRecord.IsValid)
                {
                    // A person with no linked company stops the page with an ArgumentException
                    // before any feed is written.
                    throw new ArgumentException("No company is linked to the person.");
                }

                Uid = myRecord;
            }

            if (IsReciprocal)
            {
                // RelationTreeType is combined as flags, e.g. RelationshipOnly with
                // Reciprocal=true becomes RelationshipOnly | Reciprocal.
                RelationTreeType |= RelationshipTreeMask.Reciprocal;
            }

            var captionService = ConfigurationSession.GetUnitService<ITableCaptionService>();

            TableCaption tableCaptionConfigCompany = captionService.GetUnit("FI");
            TableCaption tableCaptionConfigPerson = captionService.GetUnit("KP");
            TableCaption tableCaptionConfigRelation = captionService.GetUnit("PB");

            WriteFeed(writer =>
            {
                writer.WriteElementStart("relationTreeViewParams");

                Uid.Feed(writer);

                writer.WriteNameIfNotNull("companyImage", tableCaptionConfigCompany.Image);
                writer.WriteNameIfNotNull("personImage", tableCaptionConfigPerson.Image);
                writer.WriteNameIfNotNull("relationImage", tableCaptionConfigRelation.Image);

                if (!String.IsNullOrEmpty(ExpandLevel))
                {
                    // Int32.Parse turns "2" into 2 and throws FormatException for text that is not
                    // an integer.
                    writer.Write("expandLevel", Int32.Parse(ExpandLevel));
                }

                if (!String.IsNullOrEmpty(CheckRights))
                {
                    // Boolean.Parse accepts true or false in any letter case; other text throws
                    // FormatException.
                    writer.Write("checkRights", Boolean.Parse(CheckRights));
                }

                // Menu names go to the writer unconditionally, unlike the optional values above.
                writer.Write("companyMenu", CompanyMenu);
                writer.Write("personMenu", PersonMenu);
                writer.Write("relationMenu", RelationMenu);

                writer.WriteElementEnd();
            });

            // The base handler runs only after the feed has been written.
            base.OnGet();
        }
    }
}
