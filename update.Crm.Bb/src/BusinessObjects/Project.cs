using update.Crm.Extensions;

namespace update.Crm.Bb.BusinessObjects
{
    /// <summary>project</summary>
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("PJ", Vertical = update.Lib.Contracts.VerticalType.Bb)]
    public class Project : update.Crm.BusinessObjects.BusinessObjectBase
    {
        #region constructors...

        /// <summary>Initializes a new instance of this class.</summary>
        public Project()
            : base(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("PJ"))
        {
        }

        /// <summary>Initializes a new instance of this class.</summary>
        public Project(update.Lib.Contracts.Services.IServiceLocator services)
            : this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "PJ"))
        {
        }

        /// <summary>Initializes a new instance of this class.</summary>
        public Project(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            : this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "PJ"), recordId)
        {
        }

        /// <summary>Initializes a new instance of this class.</summary>
        public Project(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        /// <summary>Initializes a new instance of this class.</summary>
        public Project(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        /// <summary>Initializes a new instance of this class.</summary>
        public Project(update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
            : base(bo)
        {
        }

        /// <summary>Create a new instance of the same type.</summary>
        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new update.Crm.Bb.BusinessObjects.Project(InfoArea);
        }
        #endregion constructors...

        #region element accessors...
        /// <summary>project status</summary>
        public short StatNo { get { return this.GetInt16(0); } set { this.Set(0, value); } }
        /// <summary>RecordID</summary>
        public int SeqNo { get { return this.GetInt32(1); } set { this.Set(1, value); } }
        /// <summary>request date</summary>
        public System.DateTime RequestDate { get { return this.GetDate(2); } set { this.Set(2, value); } }
        /// <summary>projekt type</summary>
        public string ProjType { get { return this.Get(3); } set { this.Set(3, value); } }
        /// <summary>project name</summary>
        [update.Crm.BusinessObjects.BusinessObjectField("Project")]
        public string Project_ { get { return this.Get(4); } set { this.Set(4, value); } }
        /// <summary>country</summary>
        public string Country { get { return this.Get(5); } set { this.Set(5, value); } }
        /// <summary>zip code</summary>
        public string ZipCode { get { return this.Get(6); } set { this.Set(6, value); } }
        /// <summary>postcode</summary>
        public short Postcode { get { return this.GetInt16(7); } set { this.Set(7, value); } }
        /// <summary>city</summary>
        public string City { get { return this.Get(8); } set { this.Set(8, value); } }
        /// <summary>street</summary>
        public string Street { get { return this.Get(9); } set { this.Set(9, value); } }
        /// <summary>key rep ID</summary>
        public int RepID { get { return this.GetInt32(10); } set { this.Set(10, value); } }
        /// <summary>client representative ID</summary>
        public int OfficeAgentID { get { return this.GetInt32(11); } set { this.Set(11, value); } }
        /// <summary>projekt manager ID</summary>
        public int ProjManagerID { get { return this.GetInt32(12); } set { this.Set(12, value); } }
        /// <summary>project status</summary>
        public string ProjStatus { get { return this.Get(13); } set { this.Set(13, value); } }
        /// <summary>provision awarding date</summary>
        public System.DateTime ProvAwardDate { get { return this.GetDate(14); } set { this.Set(14, value); } }
        /// <summary>provision date of dispatch</summary>
        public System.DateTime ProvDelivDate { get { return this.GetDate(15); } set { this.Set(15, value); } }
        /// <summary>probability, %</summary>
        public short ProbabilityP { get { return this.GetPercentAsInt16(16); } set { this.Set(16, value); } }
        /// <summary>contact date</summary>
        public System.DateTime ContactDate { get { return this.GetDate(17); } set { this.Set(17, value); } }
        /// <summary>offer stage no.</summary>
        public short OfferStatNo { get { return this.GetInt16(18); } set { this.Set(18, value); } }
        /// <summary>reference number offer</summary>
        public int OfferSeqNo { get { return this.GetInt32(19); } set { this.Set(19, value); } }
        /// <summary>order stage no.</summary>
        public short OrderStatNo { get { return this.GetInt16(20); } set { this.Set(20, value); } }
        /// <summary>reference number order</summary>
        public int OrderSeqNo { get { return this.GetInt32(21); } set { this.Set(21, value); } }
        /// <summary>competitor 1</summary>
        public string Competitor1 { get { return this.Get(22); } set { this.Set(22, value); } }
        /// <summary>competitor 2</summary>
        public string Competitor2 { get { return this.Get(23); } set { this.Set(23, value); } }
        /// <summary>competitor 3</summary>
        public string Competitor3 { get { return this.Get(24); } set { this.Set(24, value); } }
        /// <summary>price achieved 1</summary>
        public double Price1 { get { return this.GetDouble(25); } set { this.Set(25, value); } }
        /// <summary>Price achieved 2</summary>
        public double Price2 { get { return this.GetDouble(26); } set { this.Set(26, value); } }
        /// <summary>price achieved 3</summary>
        public double Price3 { get { return this.GetDouble(27); } set { this.Set(27, value); } }
        /// <summary>total price possible</summary>
        public double ProjTotal { get { return this.GetDouble(28); } set { this.Set(28, value); } }
        /// <summary>Probability1, %</summary>
        public short Probabilit1 { get { return this.GetPercentAsInt16(29); } set { this.Set(29, value); } }
        /// <summary>Probability2, %</summary>
        public short Probabilit2 { get { return this.GetPercentAsInt16(30); } set { this.Set(30, value); } }
        /// <summary>Probability3, %</summary>
        public short Probabilit3 { get { return this.GetPercentAsInt16(31); } set { this.Set(31, value); } }
        /// <summary>ABC</summary>
        public string ABC { get { return this.Get(32); } set { this.Set(32, value); } }
        /// <summary>document/reference (1)</summary>
        public string Document1 { get { return this.Get(33); } set { this.Set(33, value); } }
        /// <summary>document/reference (2)</summary>
        public string Document2 { get { return this.Get(34); } set { this.Set(34, value); } }
        /// <summary>text annotation</summary>
        public string Text { get { return this.Get(35); } set { this.Set(35, value); } }
        /// <summary>available</summary>
        public string FreeK1 { get { return this.Get(36); } set { this.Set(36, value); } }
        /// <summary>available</summary>
        public string FreeK2 { get { return this.Get(37); } set { this.Set(37, value); } }
        /// <summary>available</summary>
        public string FreeK3 { get { return this.Get(38); } set { this.Set(38, value); } }
        /// <summary>available</summary>
        public string FreeC1 { get { return this.Get(39); } set { this.Set(39, value); } }
        /// <summary>available</summary>
        public string FreeC2 { get { return this.Get(40); } set { this.Set(40, value); } }
        /// <summary>available</summary>
        public string FreeC3 { get { return this.Get(41); } set { this.Set(41, value); } }
        /// <summary>available</summary>
        public int FreeN1 { get { return this.GetInt32(42); } set { this.Set(42, value); } }
        /// <summary>available</summary>
        public int FreeN2 { get { return this.GetInt32(43); } set { this.Set(43, value); } }
        /// <summary>available</summary>
        public int FreeN3 { get { return this.GetInt32(44); } set { this.Set(44, value); } }
        /// <summary>available</summary>
        public System.DateTime FreeD1 { get { return this.GetDate(45); } set { this.Set(45, value); } }
        /// <summary>available</summary>
        public System.DateTime FreeD2 { get { return this.GetDate(46); } set { this.Set(46, value); } }
        /// <summary>available</summary>
        public System.DateTime FreeD3 { get { return this.GetDate(47); } set { this.Set(47, value); } }
        /// <summary>available</summary>
        public bool FreeL1 { get { return this.GetBoolean(48); } set { this.Set(48, value); } }
        /// <summary>available</summary>
        public bool FreeL2 { get { return this.GetBoolean(49); } set { this.Set(49, value); } }
        /// <summary>available</summary>
        public bool FreeL3 { get { return this.GetBoolean(50); } set { this.Set(50, value); } }
        /// <summary>Company name</summary>
        public string Company { get { return this.Get(51); } set { this.Set(51, value); } }
        /// <summary>Creat.on</summary>
        public System.DateTime New { get { return this.GetDate(4010); } set { this.Set(4010, value); } }
        /// <summary>Last change</summary>
        public System.DateTime Upd { get { return this.GetDate(4011); } set { this.Set(4011, value); } }
        /// <summary>Inactive record</summary>
        public bool DelCd { get { return this.GetBoolean(4013); } set { this.Set(4013, value); } }
        /// <summary>Sperrgruppe</summary>
        public short Astnr { get { return this.GetInt16(4012); } set { this.Set(4012, value); } }
        /// <summary>Account statement available</summary>
        public bool CmCd { get { return this.GetBoolean(4014); } set { this.Set(4014, value); } }
        /// <summary>Projektwährung</summary>
        public string Currency { get { return this.Get(4005); } set { this.Set(4005, value); } }
        /// <summary>frei dezimal</summary>
        public double FreeDec1 { get { return this.GetDouble(58); } set { this.Set(58, value); } }
        /// <summary>frei dezimal</summary>
        public double FreeDec2 { get { return this.GetDouble(59); } set { this.Set(59, value); } }
        /// <summary>frei dezimal</summary>
        public double FreeDec3 { get { return this.GetDouble(60); } set { this.Set(60, value); } }
        /// <summary>frei prozent</summary>
        public double FreeP1 { get { return this.GetPercent(61); } set { this.Set(61, value); } }
        /// <summary>frei prozent</summary>
        public double FreeP2 { get { return this.GetPercent(62); } set { this.Set(62, value); } }
        /// <summary>frei prozent</summary>
        public double FreeP3 { get { return this.GetPercent(63); } set { this.Set(63, value); } }
        /// <summary>Company group</summary>
        public short CoGrp { get { return this.GetInt16(64); } set { this.Set(64, value); } }
        /// <summary>company number</summary>
        public int CoNo { get { return this.GetInt32(65); } set { this.Set(65, value); } }
        /// <summary>representatives group ID</summary>
        public int RepGrpID { get { return this.GetInt32(66); } set { this.Set(66, value); } }
        /// <summary>Client representatives group ID</summary>
        public int OfficeAgentGrpID { get { return this.GetInt32(67); } set { this.Set(67, value); } }
        /// <summary>Project managers group ID</summary>
        public int ProjManagerGrpID { get { return this.GetInt32(68); } set { this.Set(68, value); } }
        /// <summary>representative</summary>
        public string Rep { get { return this.Get(69); } set { this.Set(69, value); } }
        /// <summary>client representative</summary>
        public string OfficeAgent { get { return this.Get(70); } set { this.Set(70, value); } }
        /// <summary>project manager</summary>
        public string ProjManager { get { return this.Get(71); } set { this.Set(71, value); } }
        /// <summary>representative group</summary>
        public string RepGrp { get { return this.Get(72); } set { this.Set(72, value); } }
        /// <summary>client representative</summary>
        public string OfficeAgentGrp { get { return this.Get(73); } set { this.Set(73, value); } }
        /// <summary>project manager group</summary>
        public string ProjManagerGrp { get { return this.Get(74); } set { this.Set(74, value); } }
        /// <summary>New at</summary>
        public System.TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }
        /// <summary>Last changed</summary>
        public System.TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
        #endregion element accessors...
    }
}
