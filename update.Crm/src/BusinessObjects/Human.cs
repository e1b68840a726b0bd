using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;

namespace update.Crm.BusinessObjects
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [BusinessObject("PE")]

    public class Human : BusinessObjectBase
    {
        #region ctors

        public Human() 
            : base(BusinessObjectTools.GetInfoAreaService("PE"))
        {

        }

        public Human(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "PE"))
        {

        }

        public Human(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "PE"), recordId)
        {

        }

        public Human(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {

        }

        public Human(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {

        }

        public Human(IBusinessObject bo)
            : base(bo)
        {

        }

        #endregion

        public override IBusinessObject CreateInstance()
        {
            return new Human(InfoArea);
        }

        public Int16 PeGrp
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        public Int32 PeNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

        public string Sex
        {
            get { return Get(2); }
            set { Set(2, value); }
        }

        public string LastName
        {
            get { return Get(3); }
            set { Set(3, value); }
        }

        public string FirstName
        {
            get { return Get(4); }
            set { Set(4, value); }
        }

        [BusinessObjectField("E-mail1")]
        public string Email1
        {
            get { return Get(5); }
            set { Set(5, value); }
        }

        public string Country
        {
            get { return Get(6); }
            set { Set(6, value); }
        }

        public string ZipCode
        {
            get { return Get(7); }
            set { Set(7, value); }
        }

        public string City
        {
            get { return Get(8); }
            set { Set(8, value); }
        }

        public string Street
        {
            get { return Get(9); }
            set { Set(9, value); }
        }

        public string County
        {
            get { return Get(10); }
            set { Set(10, value); }
        }

        public string CountryCode
        {
            get { return Get(11); }
            set { Set(11, value); }
        }

        public string AreaCode
        {
            get { return Get(12); }
            set { Set(12, value); }
        }

        public string TelPriv
        {
            get { return Get(13); }
            set { Set(13, value); }
        }

        public string FaxPriv
        {
            get { return Get(14); }
            set { Set(14, value); }
        }

        public DateTime DOB
        {
            get { return this.GetDate(15); }
            set { this.Set(15, value); }
        }

        public Int16 Postcode
        {
            get { return this.GetInt16(16); }
            set { this.Set(16, value); }
        }

        public string Lang
        {
            get { return Get(17); }
            set { Set(17, value); }
        }

        public string Qualification
        {
            get { return Get(18); }
            set { Set(18, value); }
        }

        public Int32 RepID
        {
            get { return this.GetInt32(19); }
            set { this.Set(19, value); }
        }

        public Int32 RepGrpID
        {
            get { return this.GetInt32(20); }
            set { this.Set(20, value); }
        }

        public Int32 Rep2ID
        {
            get { return this.GetInt32(21); }
            set { this.Set(21, value); }
        }

        public Int32 Rep2GrpID
        {
            get { return this.GetInt32(22); }
            set { this.Set(22, value); }
        }

        public Int16 MergePeGr
        {
            get { return this.GetInt16(23); }
            set { this.Set(23, value); }
        }

        public Int32 MergePeNo
        {
            get { return this.GetInt32(24); }
            set { this.Set(24, value); }
        }

        public Int32 TenantNo
        {
            get { return this.GetInt32(4003); }
            set { this.Set(4003, value); }
        }

        public string PeType
        {
            get { return Get(26); }
            set { Set(26, value); }
        }

        public string PeType2
        {
            get { return Get(27); }
            set { Set(27, value); }
        }

        public string PeType3
        {
            get { return Get(28); }
            set { Set(28, value); }
        }

        public string PeType4
        {
            get { return Get(29); }
            set { Set(29, value); }
        }

        public string PeType5
        {
            get { return Get(30); }
            set { Set(30, value); }
        }

        public string Currency
        {
            get { return Get(4005); }
            set { Set(4005, value); }
        }

        public Double Fees
        {
            get { return this.GetDouble(32); }
            set { this.Set(32, value); }
        }

        public Double DisturbanceAllowance
        {
            get { return this.GetDouble(33); }
            set { this.Set(33, value); }
        }

        public Double SpeechRating
        {
            get { return this.GetDouble(34); }
            set { this.Set(34, value); }
        }

        public string Internet
        {
            get { return Get(35); }
            set { Set(35, value); }
        }

        public string ExtSystem
        {
            get { return Get(36); }
            set { Set(36, value); }
        }

        public string ExtKey
        {
            get { return Get(37); }
            set { Set(37, value); }
        }

        public string Rep
        {
            get { return Get(38); }
            set { Set(38, value); }
        }

        public string RepGrp
        {
            get { return Get(39); }
            set { Set(39, value); }
        }

        public string Rep2
        {
            get { return Get(40); }
            set { Set(40, value); }
        }

        public string Rep2Grp
        {
            get { return Get(41); }
            set { Set(41, value); }
        }

        public string Fees2C
        {
            get { return Get(42); }
            set { Set(42, value); }
        }

        public string DisturbanceAllowance2C
        {
            get { return Get(43); }
            set { Set(43, value); }
        }

        public string Text
        {
            get { return Get(HumanFieldIds.Text); }
            set { Set(HumanFieldIds.Text, value); }
        }

        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        public Boolean DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        public Int16 Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        public Boolean CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        public string LeadStatus
        {
            get { return Get(HumanFieldIds.LeadStatus); }
            set { Set(HumanFieldIds.LeadStatus, value); }
        }

        public string Label
        {
            get { return Get(HumanFieldIds.Label); }
            set { Set(HumanFieldIds.Label, value); }
        }

        public Boolean ExclActivity
        {
            get { return this.GetBoolean(HumanFieldIds.ExclActivity); }
            set { this.Set(HumanFieldIds.ExclActivity, value); }
        }

        public string PreferredChannel
        {
            get { return Get(HumanFieldIds.PreferredChannel); }
            set { Set(HumanFieldIds.PreferredChannel, value); }
        }

        public Boolean ExclSelection
        {
            get { return this.GetBoolean(HumanFieldIds.ExclSelection); }
            set { this.Set(HumanFieldIds.ExclSelection, value); }
        }

        public Int32 KpTC
        {
            get { return this.GetInt32(HumanFieldIds.KpTC); }
            set { this.Set(HumanFieldIds.KpTC, value); }
        }

        public Int32 KpDC
        {
            get { return this.GetInt32(HumanFieldIds.KpDC); }
            set { this.Set(HumanFieldIds.KpDC, value); }
        }

        public string LinkedInURL
        {
            get { return Get(HumanFieldIds.LinkedInURL); }
            set { Set(HumanFieldIds.LinkedInURL, value); }
        }

        public string XingURL
        {
            get { return Get(HumanFieldIds.XingURL); }
            set { Set(HumanFieldIds.XingURL, value); }
        }

        public string TwitterURL
        {
            get { return Get(HumanFieldIds.TwitterURL); }
            set { Set(HumanFieldIds.TwitterURL, value); }
        }

        public string GooglePlusURL
        {
            get { return Get(HumanFieldIds.GooglePlusURL); }
            set { Set(HumanFieldIds.GooglePlusURL, value); }
        }

        public string FacebookURL
        {
            get { return Get(HumanFieldIds.FacebookURL); }
            set { Set(HumanFieldIds.FacebookURL, value); }
        }

        public Double Latitude
        {
            get { return this.GetDouble(HumanFieldIds.Latitude); }
            set { this.Set(HumanFieldIds.Latitude, value); }
        }

        public Double Longitude
        {
            get { return this.GetDouble(HumanFieldIds.Longitude); }
            set { this.Set(HumanFieldIds.Longitude, value); }
        }

        public string GeoCoordPrecision
        {
            get { return Get(HumanFieldIds.GeoCoordPrecision); }
            set { Set(HumanFieldIds.GeoCoordPrecision, value); }
        }

        public long GeoCoordLastUpdated
        {
            get { return this.GetInt32(HumanFieldIds.GeoCoordLastUpdated); }
            set { this.Set(HumanFieldIds.GeoCoordLastUpdated, (double)value); }
        }

        public string Image
        {
            get { return Get(HumanFieldIds.Image); }
            set { Set(HumanFieldIds.Image, value); }
        }

        public Boolean PrivateCustomer
        {
            get { return this.GetBoolean(HumanFieldIds.PrivateCustomer); }
            set { this.Set(HumanFieldIds.PrivateCustomer, value); }
        }

        public string PrivateMobileTel
        {
            get { return Get(HumanFieldIds.PrivateMobileTel); }
            set { Set(HumanFieldIds.PrivateMobileTel, value); }
        }

        public string ABC
        {
            get { return Get(HumanFieldIds.ABC); }
            set { Set(HumanFieldIds.ABC, value); }
        }

        public string Nationality
        {
            get { return Get(HumanFieldIds.Nationality); }
            set { Set(HumanFieldIds.Nationality, value); }
        }

        public Boolean Inactive
        {
            get { return this.GetBoolean(HumanFieldIds.Inactive); }
            set { this.Set(HumanFieldIds.Inactive, value); }
        }

        public string ReasonForExclusion
        {
            get { return Get(HumanFieldIds.ReasonForExclusion); }
            set { Set(HumanFieldIds.ReasonForExclusion, value); }
        }

        public DateTime ActiveSince
        {
            get { return this.GetDate(HumanFieldIds.ActiveSince); }
            set { this.Set(HumanFieldIds.ActiveSince, value); }
        }

        public DateTime InactiveSince
        {
            get { return this.GetDate(HumanFieldIds.InactiveSince); }
            set { this.Set(HumanFieldIds.InactiveSince, value); }
        }

        public Int32 DeactivatedByRepID
        {
            get { return this.GetInt32(HumanFieldIds.DeactivatedByRepID); }
            set { this.Set(HumanFieldIds.DeactivatedByRepID, value); }
        }

        public string DeactivatedByRep
        {
            get { return Get(HumanFieldIds.DeactivatedByRep); }
            set { Set(HumanFieldIds.DeactivatedByRep, value); }
        }

        public string SkypeForBusinessID
        {
            get { return Get(HumanFieldIds.SkypeForBusinessID); }
            set { Set(HumanFieldIds.SkypeForBusinessID, value); }
        }

        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
