/*
 * Holds four optional link-record references for an appointment record, each exposed through a
 * plain read-write property with no checks.
 */
using update.Crm.Contracts;
using update.Lib.Contracts;
namespace LORRALOR.Template.Channels
{
    public class AppointmentRecordOptions
    {
        /// <summary>
        /// Every link starts as null and stays null until set, so readers must treat null as an
        /// absent link.
        /// </summary>
        private LinkRecordUid m_Company_Link = null;
        private LinkRecordUid m_Person_Link = null;
        private LinkRecordUid m_MasterAccount_Link = null;
        private LinkRecordUid m_X3_Link = null;

        public LinkRecordUid CompanyLink { get => m_Company_Link; set => m_Company_Link = value; }
        public LinkRecordUid PersonLink { get => m_Person_Link; set => m_Person_Link = value; }
        public LinkRecordUid MALink { get => m_MasterAccount_Link; set => m_MasterAccount_Link = value; }
        public LinkRecordUid X3Link { get => m_X3_Link; set => m_X3_Link = value; }
    }
}
