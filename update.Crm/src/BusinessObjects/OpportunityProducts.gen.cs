using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("Y5")]
    public class OpportunityProducts : BusinessObjectBase
    {
        public OpportunityProducts()
            : base(BusinessObjectTools.GetInfoAreaService("Y5"))
        {
        }
        public OpportunityProducts(update.Lib.Contracts.Services.IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "Y5"), (string)null)
        {
        }
        public OpportunityProducts(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "Y5"), recordId)
        {
        }
        public OpportunityProducts(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }
        public OpportunityProducts(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        {
        }
        public OpportunityProducts(IBusinessObject bo) : base(bo)
        {
        }
        public override IBusinessObject CreateInstance()
        {
            return new OpportunityProducts(this.InfoArea);
        }
        public short CoGrp {
            get { return this.GetInt16(0); }
            set { ((IBusinessObject)this).Set(0, value); }
        }
        public int CoNo {
            get { return this.GetInt32(1); }
            set { ((IBusinessObject)this).Set(1, value); }
        }
        public short OpportunityStatNo {
            get { return this.GetInt16(2); }
            set { ((IBusinessObject)this).Set(2, value); }
        }
        public int OpportunitySeqNo {
            get { return this.GetInt32(3); }
            set { ((IBusinessObject)this).Set(3, value); }
        }
        public double ProdValue {
            get { return ((IBusinessObject)this).GetDouble(6); }
            set { ((IBusinessObject)this).Set(6, value); }
        }
        public double WtdProdValue {
            get { return ((IBusinessObject)this).GetDouble(7); }
            set { ((IBusinessObject)this).Set(7, value); }
        }
        public double ProbabilityP {
            get { return this.GetPercent(8); }
            set { ((IBusinessObject)this).Set(8, value); }
        }
        public double InvProbP {
            get { return this.GetPercent(9); }
            set { ((IBusinessObject)this).Set(9, value); }
        }
        public double OPWtdProdValue {
            get { return ((IBusinessObject)this).GetDouble(10); }
            set { ((IBusinessObject)this).Set(10, value); }
        }
        public string FreeK1 {
            get { return Get(14); }
            set { Set(14, value); }
        }
        public string FreeK2 {
            get { return Get(15); }
            set { Set(15, value); }
        }
        public string FreeK3 {
            get { return Get(16); }
            set { Set(16, value); }
        }
        public string FreeC1 {
            get { return Get(17); }
            set { Set(17, value); }
        }
        public string FreeC2 {
            get { return Get(18); }
            set { Set(18, value); }
        }
        public string FreeC3 {
            get { return Get(19); }
            set { Set(19, value); }
        }
        public int FreeN1 {
            get { return this.GetInt32(20); }
            set { ((IBusinessObject)this).Set(20, value); }
        }
        public int FreeN2 {
            get { return this.GetInt32(21); }
            set { ((IBusinessObject)this).Set(21, value); }
        }
        public int FreeN3 {
            get { return this.GetInt32(22); }
            set { ((IBusinessObject)this).Set(22, value); }
        }
        public System.DateTime FreeD1 {
            get { return this.GetDate(23); }
            set { ((IBusinessObject)this).Set(23, value); }
        }
        public System.DateTime FreeD2 {
            get { return this.GetDate(24); }
            set { ((IBusinessObject)this).Set(24, value); }
        }
        public System.DateTime FreeD3 {
            get { return this.GetDate(25); }
            set { ((IBusinessObject)this).Set(25, value); }
        }
        public bool FreeL1 {
            get { return this.GetBoolean(26); }
            set { ((IBusinessObject)this).Set(26, value); }
        }
        public bool FreeL2 {
            get { return this.GetBoolean(27); }
            set { ((IBusinessObject)this).Set(27, value); }
        }
        public bool FreeL3 {
            get { return this.GetBoolean(28); }
            set { ((IBusinessObject)this).Set(28, value); }
        }
        public double FreeDec1 {
            get { return ((IBusinessObject)this).GetDouble(29); }
            set { ((IBusinessObject)this).Set(29, value); }
        }
        public double FreeDec2 {
            get { return ((IBusinessObject)this).GetDouble(30); }
            set { ((IBusinessObject)this).Set(30, value); }
        }
        public double FreeDec3 {
            get { return ((IBusinessObject)this).GetDouble(31); }
            set { ((IBusinessObject)this).Set(31, value); }
        }
        public double FreeP1 {
            get { return this.GetPercent(32); }
            set { ((IBusinessObject)this).Set(32, value); }
        }
        public double FreeP2 {
            get { return this.GetPercent(33); }
            set { ((IBusinessObject)this).Set(33, value); }
        }
        public double FreeP3 {
            get { return this.GetPercent(34); }
            set { ((IBusinessObject)this).Set(34, value); }
        }
        public System.DateTime New {
            get { return this.GetDate(4010); }
            set { ((IBusinessObject)this).Set(4010, value); }
        }
        public System.DateTime Upd {
            get { return this.GetDate(4011); }
            set { ((IBusinessObject)this).Set(4011, value); }
        }
        public bool DelCd {
            get { return this.GetBoolean(4013); }
            set { ((IBusinessObject)this).Set(4013, value); }
        }
        public short Astnr {
            get { return this.GetInt16(4012); }
            set { ((IBusinessObject)this).Set(4012, value); }
        }
        public bool CmCd {
            get { return this.GetBoolean(4014); }
            set { ((IBusinessObject)this).Set(4014, value); }
        }
        public string Currency {
            get { return Get(4005); }
            set { Set(4005, value); }
        }
        public string ProdValue2C {
            get { return Get(42); }
            set { Set(42, value); }
        }
        public string WtdProdValue2C {
            get { return Get(43); }
            set { Set(43, value); }
        }
        public string OPWtdProdValue2C {
            get { return Get(44); }
            set { Set(44, value); }
        }
        public System.TimeSpan NewTime {
            get { return this.GetTime(4015); }
            set { ((IBusinessObject)this).Set(4015, value); }
        }
        public System.TimeSpan UpdTime {
            get { return this.GetTime(4016); }
            set { ((IBusinessObject)this).Set(4016, value); }
        }
    }
}
