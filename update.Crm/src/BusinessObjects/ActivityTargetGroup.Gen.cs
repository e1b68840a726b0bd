using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage()]
    [BusinessObjectAttribute("AG")]
    public class ActivityTargetGroup : BusinessObjectBase
    {
        public ActivityTargetGroup()
            : base(BusinessObjectTools.GetInfoAreaService("AG"))
        {
        }

        public ActivityTargetGroup(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AG"))
        {
        }

        public ActivityTargetGroup(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "AG"), recordId)
        {
        }

        public ActivityTargetGroup(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public ActivityTargetGroup(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public ActivityTargetGroup(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new ActivityTargetGroup(this.InfoArea);
        }

        public short CoGrp { get { return this.GetInt16(0); } set { this.Set(0, value); } }
        public int CoNo { get { return this.GetInt32(1); } set { this.Set(1, value); } }
        public short PeGrp { get { return this.GetInt16(2); } set { this.Set(2, value); } }
        public int PeNo { get { return this.GetInt32(3); } set { this.Set(3, value); } }
        public short ActivityStatNo { get { return this.GetInt16(4); } set { this.Set(4, value); } }
        public int ActivitySeqNo { get { return this.GetInt32(5); } set { this.Set(5, value); } }
        public int RepID { get { return this.GetInt32(6); } set { this.Set(6, value); } }
        public int RepGrpID { get { return this.GetInt32(7); } set { this.Set(7, value); } }
        public string Activity { get { return this.Get(8); } set { this.Set(8, value); } }
        public string ActResponse { get { return this.Get(9); } set { this.Set(9, value); } }
        public bool Inactive { get { return this.GetBoolean(10); } set { this.Set(10, value); } }
        public bool Generated { get { return this.GetBoolean(11); } set { this.Set(11, value); } }
        public bool Executed { get { return this.GetBoolean(12); } set { this.Set(12, value); } }
        public string LinkType { get { return this.Get(4006); } set { this.Set(4006, value); } }
        public short LinkStatNo { get { return this.GetInt16(4007); } set { this.Set(4007, value); } }
        public int LinkSeqNo { get { return this.GetInt32(4008); } set { this.Set(4008, value); } }
        public string Rep { get { return this.Get(16); } set { this.Set(16, value); } }
        public string RepGrp { get { return this.Get(17); } set { this.Set(17, value); } }
        public string Company { get { return this.Get(18); } set { this.Set(18, value); } }
        public string Person { get { return this.Get(19); } set { this.Set(19, value); } }
        public DateTime New { get { return this.GetDate(4010); } set { this.Set(4010, value); } }
        public DateTime Upd { get { return this.GetDate(4011); } set { this.Set(4011, value); } }
        public bool DelCd { get { return this.GetBoolean(4013); } set { this.Set(4013, value); } }
        public short Astnr { get { return this.GetInt16(4012); } set { this.Set(4012, value); } }
        public bool CmCd { get { return this.GetBoolean(4014); } set { this.Set(4014, value); } }
        public string Link { get { return this.Get(25); } set { this.Set(25, value); } }
        public TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }
        public TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
    }
}
