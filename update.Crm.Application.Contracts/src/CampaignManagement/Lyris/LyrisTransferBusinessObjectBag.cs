/*
 * Holds the business objects for one contact transfer and derives the linked record, its e-mail
 * field id and its e-mail value from them. LinkedEmail depends on EmailFieldId, which depends on
 * LinkedBusinessObject, so at least one of BusinessObjectKP, BusinessObjectPE or BusinessObjectFI
 * must be set first.
 */
using System;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Schema;

namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    public class LyrisTransferBusinessObjectBag
    {
        #region Public properties
        public IBusinessObject BusinessObjectAG { get; set; }
        public IBusinessObject BusinessObjectKP { get; set; }
        public IBusinessObject BusinessObjectPE { get; set; }
        public IBusinessObject BusinessObjectFI { get; set; }

        /// <summary>
        /// Returns the first non-null object in the order KP, PE, FI. For example, with both KP and
        /// FI set, KP is chosen and EmailFieldId returns PersonFieldIds.Email1.
        /// </summary>
        public IBusinessObject LinkedBusinessObject
        {
            get { return BusinessObjectKP ?? BusinessObjectPE ?? BusinessObjectFI; }
        }

        public int EmailFieldId
        {
            get
            {
                switch (LinkedBusinessObject.InfoArea.InfoAreaId)
                {
                    case "FI":
                        return CompanyFieldIds.Email1;
                    case "KP":
                        return PersonFieldIds.Email1;
                    case "PE":
                        return 5;
                    default:
                        // Any info area id other than FI, KP or PE ends here; no default field is
                        // used.
                        throw new ArgumentOutOfRangeException("infoAreaId", "infoAreaId should be either FI, PE or KP");
                }
            }
        }

        public string LinkedEmail
        {
            get { return LinkedBusinessObject.Get(EmailFieldId); }
        }

        /// <summary>
        /// Reads only BusinessObjectAG, so it needs that object set regardless of the other three.
        /// </summary>
        public string LyrisContactId
        {
            get { return BusinessObjectAG.Get(27); }
        }
        #endregion
    }
}
