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
    [BusinessObject("I1")]

    public class HomepageHits : BusinessObjectBase
    {
        #region ctors

        public HomepageHits() 
            : base(BusinessObjectTools.GetInfoAreaService("I1"))
        {

        }

        public HomepageHits(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "I1"))
        {

        }

        public HomepageHits(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "I1"), recordId)
        {

        }

        public HomepageHits(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {

        }

        public HomepageHits(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {

        }

        public HomepageHits(IBusinessObject bo)
            : base(bo)
        {

        }

        #endregion

        public override IBusinessObject CreateInstance()
        {
            return new HomepageHits(InfoArea);
        }

        public Int16 CoGrp
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        public Int32 CoNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

        public Int16 PeGrp
        {
            get { return this.GetInt16(2); }
            set { this.Set(2, value); }
        }

        public Int32 PeNo
        {
            get { return this.GetInt32(3); }
            set { this.Set(3, value); }
        }

        public Int16 ProspectStatNo
        {
            get { return this.GetInt16(4); }
            set { this.Set(4, value); }
        }

        public Int32 ProspectSeqNo
        {
            get { return this.GetInt32(5); }
            set { this.Set(5, value); }
        }

        public DateTime LoginDate
        {
            get { return this.GetDate(6); }
            set { this.Set(6, value); }
        }

        public TimeSpan LoginTime
        {
            get { return this.GetTime(7); }
            set { this.Set(7, value); }
        }

        public DateTime LogoutDate
        {
            get { return this.GetDate(8); }
            set { this.Set(8, value); }
        }

        public TimeSpan LogoutTime
        {
            get { return this.GetTime(9); }
            set { this.Set(9, value); }
        }

        public string InterestGrp1
        {
            get { return Get(10); }
            set { Set(10, value); }
        }

        public string Interest1
        {
            get { return Get(11); }
            set { Set(11, value); }
        }

        public string InterestGrp2
        {
            get { return Get(12); }
            set { Set(12, value); }
        }

        public string Interest2
        {
            get { return Get(13); }
            set { Set(13, value); }
        }

        public string InterestGrp3
        {
            get { return Get(14); }
            set { Set(14, value); }
        }

        public string Interest3
        {
            get { return Get(15); }
            set { Set(15, value); }
        }

        public string InterestGrp4
        {
            get { return Get(16); }
            set { Set(16, value); }
        }

        public string Interest4
        {
            get { return Get(17); }
            set { Set(17, value); }
        }

        public string InterestGrp5
        {
            get { return Get(18); }
            set { Set(18, value); }
        }

        public string Interest5
        {
            get { return Get(19); }
            set { Set(19, value); }
        }

        public string InterestGrp6
        {
            get { return Get(20); }
            set { Set(20, value); }
        }

        public string Interest6
        {
            get { return Get(21); }
            set { Set(21, value); }
        }

        public string InterestGrp7
        {
            get { return Get(22); }
            set { Set(22, value); }
        }

        public string Interest7
        {
            get { return Get(23); }
            set { Set(23, value); }
        }

        public string InterestGrp8
        {
            get { return Get(24); }
            set { Set(24, value); }
        }

        public string Interest8
        {
            get { return Get(25); }
            set { Set(25, value); }
        }

        public string InterestGrp9
        {
            get { return Get(26); }
            set { Set(26, value); }
        }

        public string Interest9
        {
            get { return Get(27); }
            set { Set(27, value); }
        }

        public string InterestGrp10
        {
            get { return Get(28); }
            set { Set(28, value); }
        }

        public string Interest10
        {
            get { return Get(29); }
            set { Set(29, value); }
        }

        public Int16 StatNo
        {
            get { return this.GetInt16(30); }
            set { this.Set(30, value); }
        }

        public Int32 SeqNo
        {
            get { return this.GetInt32(31); }
            set { this.Set(31, value); }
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
