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
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("Y2")]
    public class OpportunityParticipant : BusinessObjectBase
    {
        public OpportunityParticipant()
            : base(BusinessObjectTools.GetInfoAreaService("Y2"))
        {
        }
        public OpportunityParticipant(update.Lib.Contracts.Services.IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "Y2"), (string)null)
        {
        }
        public OpportunityParticipant(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "Y2"), recordId)
        {
        }
        public OpportunityParticipant(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }
        public OpportunityParticipant(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        {
        }
        public OpportunityParticipant(IBusinessObject bo) : base(bo)
        {
        }
        public override IBusinessObject CreateInstance()
        {
            return new OpportunityParticipant(this.InfoArea);
        }
        public short CoGrp {
            get { return this.GetInt16(0); }
            set { ((IBusinessObject)this).Set(0, value); }
        }
        public int CoNo {
            get { return this.GetInt32(1); }
            set { ((IBusinessObject)this).Set(1, value); }
        }
        public short PeGrp {
            get { return this.GetInt16(2); }
            set { ((IBusinessObject)this).Set(2, value); }
        }
        public int PeNo {
            get { return this.GetInt32(3); }
            set { ((IBusinessObject)this).Set(3, value); }
        }
        public short OpportunityStatNo {
            get { return this.GetInt16(4); }
            set { ((IBusinessObject)this).Set(4, value); }
        }
        public int OpportunitySeqNo {
            get { return this.GetInt32(5); }
            set { ((IBusinessObject)this).Set(5, value); }
        }
        public string Participation {
            get { return Get(6); }
            set { Set(6, value); }
        }
        public string Position {
            get { return Get(7); }
            set { Set(7, value); }
        }
        public string Influence {
            get { return Get(8); }
            set { Set(8, value); }
        }
        public short Evaluation {
            get { return this.GetInt16(9); }
            set { ((IBusinessObject)this).Set(9, value); }
        }
        public string Opportunity {
            get { return Get(10); }
            set { Set(10, value); }
        }
        public string Company {
            get { return Get(11); }
            set { Set(11, value); }
        }
        public string Country {
            get { return Get(12); }
            set { Set(12, value); }
        }
        public string ZipCode {
            get { return Get(13); }
            set { Set(13, value); }
        }
        public short Postcode {
            get { return this.GetInt16(14); }
            set { ((IBusinessObject)this).Set(14, value); }
        }
        public string City {
            get { return Get(15); }
            set { Set(15, value); }
        }
        public string CountryCode {
            get { return Get(16); }
            set { Set(16, value); }
        }
        public string AreaCode {
            get { return Get(17); }
            set { Set(17, value); }
        }
        public string TelComp {
            get { return Get(18); }
            set { Set(18, value); }
        }
        public string FaxComp {
            get { return Get(19); }
            set { Set(19, value); }
        }
        public string Sex {
            get { return Get(20); }
            set { Set(20, value); }
        }
        public string Title {
            get { return Get(21); }
            set { Set(21, value); }
        }
        public string LastName {
            get { return Get(22); }
            set { Set(22, value); }
        }
        public string FirstName {
            get { return Get(23); }
            set { Set(23, value); }
        }
        public string TelPers {
            get { return Get(24); }
            set { Set(24, value); }
        }
        public string FaxPers {
            get { return Get(25); }
            set { Set(25, value); }
        }
        public string Influence2 {
            get { return Get(26); }
            set { Set(26, value); }
        }
        public string Position2 {
            get { return Get(27); }
            set { Set(27, value); }
        }
        public string Lang {
            get { return Get(28); }
            set { Set(28, value); }
        }
        public string Text {
            get { return Get(29); }
            set { Set(29, value); }
        }
        public string FreeK1 {
            get { return Get(30); }
            set { Set(30, value); }
        }
        public string FreeK2 {
            get { return Get(31); }
            set { Set(31, value); }
        }
        public string FreeK3 {
            get { return Get(32); }
            set { Set(32, value); }
        }
        public string FreeC1 {
            get { return Get(33); }
            set { Set(33, value); }
        }
        public string FreeC2 {
            get { return Get(34); }
            set { Set(34, value); }
        }
        public string FreeC3 {
            get { return Get(35); }
            set { Set(35, value); }
        }
        public int FreeN1 {
            get { return this.GetInt32(36); }
            set { ((IBusinessObject)this).Set(36, value); }
        }
        public int FreeN2 {
            get { return this.GetInt32(37); }
            set { ((IBusinessObject)this).Set(37, value); }
        }
        public int FreeN3 {
            get { return this.GetInt32(38); }
            set { ((IBusinessObject)this).Set(38, value); }
        }
        public System.DateTime FreeD1 {
            get { return this.GetDate(39); }
            set { ((IBusinessObject)this).Set(39, value); }
        }
        public System.DateTime FreeD2 {
            get { return this.GetDate(40); }
            set { ((IBusinessObject)this).Set(40, value); }
        }
        public System.DateTime FreeD3 {
            get { return this.GetDate(41); }
            set { ((IBusinessObject)this).Set(41, value); }
        }
        public bool FreeL1 {
            get { return this.GetBoolean(42); }
            set { ((IBusinessObject)this).Set(42, value); }
        }
        public bool FreeL2 {
            get { return this.GetBoolean(43); }
            set { ((IBusinessObject)this).Set(43, value); }
        }
        public bool FreeL3 {
            get { return this.GetBoolean(44); }
            set { ((IBusinessObject)this).Set(44, value); }
        }
        public double FreeDec1 {
            get { return ((IBusinessObject)this).GetDouble(45); }
            set { ((IBusinessObject)this).Set(45, value); }
        }
        public double FreeDec2 {
            get { return ((IBusinessObject)this).GetDouble(46); }
            set { ((IBusinessObject)this).Set(46, value); }
        }
        public double FreeDec3 {
            get { return ((IBusinessObject)this).GetDouble(47); }
            set { ((IBusinessObject)this).Set(47, value); }
        }
        public double FreeP1 {
            get { return this.GetPercent(48); }
            set { ((IBusinessObject)this).Set(48, value); }
        }
        public double FreeP2 {
            get { return this.GetPercent(49); }
            set { ((IBusinessObject)this).Set(49, value); }
        }
        public double FreeP3 {
            get { return this.GetPercent(50); }
            set { ((IBusinessObject)this).Set(50, value); }
        }
        public int RepID {
            get { return this.GetInt32(51); }
            set { ((IBusinessObject)this).Set(51, value); }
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
        public string OPForm {
            get { return Get(57); }
            set { Set(57, value); }
        }
        public string OPType {
            get { return Get(58); }
            set { Set(58, value); }
        }
        public string Level {
            get { return Get(59); }
            set { Set(59, value); }
        }
        public string Status {
            get { return Get(60); }
            set { Set(60, value); }
        }
        public string OPcompany {
            get { return Get(61); }
            set { Set(61, value); }
        }
        public string OPcountry {
            get { return Get(62); }
            set { Set(62, value); }
        }
        public string OPZip {
            get { return Get(63); }
            set { Set(63, value); }
        }
        public string OPCity {
            get { return Get(64); }
            set { Set(64, value); }
        }
        public int RepGrpID {
            get { return this.GetInt32(65); }
            set { ((IBusinessObject)this).Set(65, value); }
        }
        public string Rep {
            get { return Get(66); }
            set { Set(66, value); }
        }
        public string RepGrp {
            get { return Get(67); }
            set { Set(67, value); }
        }
        [BusinessObjectField("Ref-Opportunity")]
        public string RefOpportunity {
            get { return Get(68); }
            set { Set(68, value); }
        }
        [BusinessObjectField("Ref-Company")]
        public string RefCompany {
            get { return Get(69); }
            set { Set(69, value); }
        }
        public string Person {
            get { return Get(70); }
            set { Set(70, value); }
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
