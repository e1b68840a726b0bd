namespace update.Crm.Bb.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.BusinessObjects;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;

    /// <summary>
    /// This class provides access to the "Projects" business object.
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("OJ", Vertical = VerticalType.SV)]
    public class Projects : BusinessObjectBase
    {
        public Projects()
            : base(BusinessObjectTools.GetInfoAreaService("OJ"))
        {
        }

        public Projects(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "OJ"))
        {
        }

        public Projects(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "OJ"), recordId)
        {
        }

        public Projects(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }

        public Projects(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        {
        }

        public Projects(IBusinessObject bo) : base(bo)
        {
        }
                                    
        /// <summary>
        /// Creates a new instance of this business object class within the specified info area.
        /// </summary>
        public override IBusinessObject CreateInstance()
        {
            return new Projects(this.InfoArea);
        }

        public short StatNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        public int SeqNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "SourceID" property.
        /// </summary>
        public int SourceID
        {
            get { return this.GetInt32(2); }
            set { this.Set(2, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Type of project" property.
        /// </summary>
        public string ProjType
        {
            get { return this.Get(3); }
            set { this.Set(3, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Construction division" property.
        /// </summary>
        public string ConstrDivision
        {
            get { return this.Get(4); }
            set { this.Set(4, value); }
        }

        public string Project
        {
            get { return this.Get(5); }
            set { this.Set(5, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Country" property.
        /// </summary>
        public string Country
        {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Zip Code" property.
        /// </summary>
        public string ZipCode
        {
            get { return this.Get(7); }
            set { this.Set(7, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "City" property.
        /// </summary>
        public string City
        {
            get { return this.Get(8); }
            set { this.Set(8, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Borough" property.
        /// </summary>
        public string Borough
        {
            get { return this.Get(9); }
            set { this.Set(9, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Street" property.
        /// </summary>
        public string Street
        {
            get { return this.Get(10); }
            set { this.Set(10, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "County" property.
        /// </summary>
        public string County
        {
            get { return this.Get(11); }
            set { this.Set(11, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Area" property.
        /// </summary>
        public string Area
        {
            get { return this.Get(12); }
            set { this.Set(12, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Territory" property.
        /// </summary>
        public string Territory
        {
            get { return this.Get(13); }
            set { this.Set(13, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "District" property.
        /// </summary>
        public string District
        {
            get { return this.Get(14); }
            set { this.Set(14, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Rep1ID" property.
        /// </summary>
        public int Rep1ID
        {
            get { return this.GetInt32(15); }
            set { this.Set(15, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Rep2ID" property.
        /// </summary>
        public int Rep2ID
        {
            get { return this.GetInt32(16); }
            set { this.Set(16, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Rep3ID" property.
        /// </summary>
        public int Rep3ID
        {
            get { return this.GetInt32(17); }
            set { this.Set(17, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Decision Maker" property.
        /// </summary>
        public string DecisMaker
        {
            get { return this.Get(18); }
            set { this.Set(18, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Project status" property.
        /// </summary>
        public string ProjectStatus
        {
            get { return this.Get(19); }
            set { this.Set(19, value); }
        }

        public DateTime ActivityTracking
        {
            get { return this.GetDate(20); }
            set { this.Set(20, value); }
        }

        public string ABC
        {
            get { return this.Get(21); }
            set { this.Set(21, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Construction phase" property.
        /// </summary>
        public string BuildPhase
        {
            get { return this.Get(22); }
            set { this.Set(22, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Expected construction start-MM/YY" property.
        /// </summary>
        public DateTime BuildStartMMYYYY
        {
            get { return this.GetDate(23); }
            set { this.Set(23, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Construction start from" property.
        /// </summary>
        public DateTime ConstStartfrom
        {
            get { return this.GetDate(24); }
            set { this.Set(24, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Construction start to" property.
        /// </summary>
        public DateTime ConstStartto
        {
            get { return this.GetDate(25); }
            set { this.Set(25, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Order value" property.
        /// </summary>
        public double OrderValue
        {
            get { return this.GetDouble(26); }
            set { this.Set(26, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Construction costs from" property.
        /// </summary>
        public double ConstrCostsfrom
        {
            get { return this.GetDouble(27); }
            set { this.Set(27, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Construction costs to" property.
        /// </summary>
        public double ConstrCoststo
        {
            get { return this.GetDouble(28); }
            set { this.Set(28, value); }
        }

        public DateTime FirstInfo
        {
            get { return this.GetDate(29); }
            set { this.Set(29, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Final info" property.
        /// </summary>
        public DateTime FinalInfo
        {
            get { return this.GetDate(30); }
            set { this.Set(30, value); }
        }

        public string Report
        {
            get { return this.Get(31); }
            set { this.Set(31, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Published on" property.
        /// </summary>
        public DateTime Published
        {
            get { return this.GetDate(32); }
            set { this.Set(32, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Date of first contact" property.
        /// </summary>
        public DateTime FirstContact
        {
            get { return this.GetDate(33); }
            set { this.Set(33, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Completion until" property.
        /// </summary>
        public DateTime CompletDate
        {
            get { return this.GetDate(34); }
            set { this.Set(34, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Duration" property.
        /// </summary>
        public short Duration
        {
            get { return this.GetInt16(35); }
            set { this.Set(35, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Closed" property.
        /// </summary>
        public string Closed
        {
            get { return this.Get(36); }
            set { this.Set(36, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Lost to" property.
        /// </summary>
        public string Lostto
        {
            get { return this.Get(37); }
            set { this.Set(37, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Allow reference" property.
        /// </summary>
        public bool Reference
        {
            get { return this.GetBoolean(38); }
            set { this.Set(38, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Contacts" property.
        /// </summary>
        public short ContactQty
        {
            get { return this.GetInt16(39); }
            set { this.Set(39, value); }
        }

        [BusinessObjectField("Re-AppTries")]
        public short ReAppTries
        {
            get { return this.GetInt16(40); }
            set { this.Set(40, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Distribution code" property.
        /// </summary>
        public string AllocCode
        {
            get { return this.Get(41); }
            set { this.Set(41, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Conclusion prob.(%)" property.
        /// </summary>
        public double CompletProb
        {
            get { return this.GetDouble(42); }
            set { this.Set(42, value); }
        }

        public double Income
        {
            get { return this.GetDouble(43); }
            set { this.Set(43, value); }
        }

        public string Document1
        {
            get { return this.Get(44); }
            set { this.Set(44, value); }
        }

        public string Document2
        {
            get { return this.Get(45); }
            set { this.Set(45, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Construction site" property.
        /// </summary>
        public string ConstrProject
        {
            get { return this.Get(46); }
            set { this.Set(46, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Address Provider" property.
        /// </summary>
        public string AddrProvNo
        {
            get { return this.Get(47); }
            set { this.Set(47, value); }
        }

        public string FreeK1
        {
            get { return this.Get(48); }
            set { this.Set(48, value); }
        }

        public string FreeK2
        {
            get { return this.Get(49); }
            set { this.Set(49, value); }
        }

        public string FreeK3
        {
            get { return this.Get(50); }
            set { this.Set(50, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC1" property.
        /// </summary>
        public string FreeC1
        {
            get { return this.Get(51); }
            set { this.Set(51, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC2" property.
        /// </summary>
        public string FreeC2
        {
            get { return this.Get(52); }
            set { this.Set(52, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC3" property.
        /// </summary>
        public string FreeC3
        {
            get { return this.Get(53); }
            set { this.Set(53, value); }
        }

        public int FreeN1
        {
            get { return this.GetInt32(54); }
            set { this.Set(54, value); }
        }

        public int FreeN2
        {
            get { return this.GetInt32(55); }
            set { this.Set(55, value); }
        }

        public int FreeN3
        {
            get { return this.GetInt32(56); }
            set { this.Set(56, value); }
        }

        public DateTime FreeD1
        {
            get { return this.GetDate(57); }
            set { this.Set(57, value); }
        }

        public DateTime FreeD2
        {
            get { return this.GetDate(58); }
            set { this.Set(58, value); }
        }

        public DateTime FreeD3
        {
            get { return this.GetDate(59); }
            set { this.Set(59, value); }
        }

        public double FreeDec1
        {
            get { return this.GetDouble(60); }
            set { this.Set(60, value); }
        }

        public double FreeDec2
        {
            get { return this.GetDouble(61); }
            set { this.Set(61, value); }
        }

        public double FreeDec3
        {
            get { return this.GetDouble(62); }
            set { this.Set(62, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec4" property.
        /// </summary>
        public double FreeDec4
        {
            get { return this.GetDouble(63); }
            set { this.Set(63, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec5" property.
        /// </summary>
        public double FreeDec5
        {
            get { return this.GetDouble(64); }
            set { this.Set(64, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec6" property.
        /// </summary>
        public double FreeDec6
        {
            get { return this.GetDouble(65); }
            set { this.Set(65, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec7" property.
        /// </summary>
        public double FreeDec7
        {
            get { return this.GetDouble(66); }
            set { this.Set(66, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec8" property.
        /// </summary>
        public double FreeDec8
        {
            get { return this.GetDouble(67); }
            set { this.Set(67, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec9" property.
        /// </summary>
        public double FreeDec9
        {
            get { return this.GetDouble(68); }
            set { this.Set(68, value); }
        }

        public double FreeDec10
        {
            get { return this.GetDouble(69); }
            set { this.Set(69, value); }
        }

        public double FreeDec11
        {
            get { return this.GetDouble(70); }
            set { this.Set(70, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec12" property.
        /// </summary>
        public double FreeDec12
        {
            get { return this.GetDouble(71); }
            set { this.Set(71, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Project Postal Code" property.
        /// </summary>
        public short Postcode
        {
            get { return this.GetInt16(72); }
            set { this.Set(72, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Description" property.
        /// </summary>
        public string Text
        {
            get { return this.Get(73); }
            set { this.Set(73, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "External source" property.
        /// </summary>
        public string ExtSystem
        {
            get { return this.Get(74); }
            set { this.Set(74, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "ExtKey" property.
        /// </summary>
        public string ExtKey
        {
            get { return this.Get(75); }
            set { this.Set(75, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Created on" property.
        /// </summary>
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Updated on" property.
        /// </summary>
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Is deleted" property.
        /// </summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Probability %" property.
        /// </summary>
        public short ProbabilityP
        {
            get { return this.GetPercentAsInt16(81); }
            set { this.Set(81, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "WtdProjVal" property.
        /// </summary>
        public double WtdProjVal
        {
            get { return this.GetDouble(82); }
            set { this.Set(82, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Currency" property.
        /// </summary>
        public string Currency
        {
            get { return this.Get(4005); }
            set { this.Set(4005, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "State" property.
        /// </summary>
        public string State
        {
            get { return this.Get(84); }
            set { this.Set(84, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Rep4ID" property.
        /// </summary>
        public int Rep4ID
        {
            get { return this.GetInt32(85); }
            set { this.Set(85, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC4" property.
        /// </summary>
        public string FreeC4
        {
            get { return this.Get(86); }
            set { this.Set(86, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeL1" property.
        /// </summary>
        public bool FreeL1
        {
            get { return this.GetBoolean(87); }
            set { this.Set(87, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeL2" property.
        /// </summary>
        public bool FreeL2
        {
            get { return this.GetBoolean(88); }
            set { this.Set(88, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeL3" property.
        /// </summary>
        public bool FreeL3
        {
            get { return this.GetBoolean(89); }
            set { this.Set(89, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeP1" property.
        /// </summary>
        public double FreeP1
        {
            get { return this.GetPercent(90); }
            set { this.Set(90, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeP2" property.
        /// </summary>
        public double FreeP2
        {
            get { return this.GetPercent(91); }
            set { this.Set(91, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeP3" property.
        /// </summary>
        public double FreeP3
        {
            get { return this.GetPercent(92); }
            set { this.Set(92, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "ParentStatNo" property.
        /// </summary>
        public short ParentStatNo
        {
            get { return this.GetInt16(93); }
            set { this.Set(93, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "ParentProjNo" property.
        /// </summary>
        public int ParentProjNo
        {
            get { return this.GetInt32(94); }
            set { this.Set(94, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "HierarchyLevel" property.
        /// </summary>
        public short HierarchyLevel
        {
            get { return this.GetInt16(95); }
            set { this.Set(95, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Tenant Number" property.
        /// </summary>
        public int TenantNo
        {
            get { return this.GetInt32(4003); }
            set { this.Set(4003, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC5" property.
        /// </summary>
        public string FreeC5
        {
            get { return this.Get(97); }
            set { this.Set(97, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC6" property.
        /// </summary>
        public string FreeC6
        {
            get { return this.Get(98); }
            set { this.Set(98, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC7" property.
        /// </summary>
        public string FreeC7
        {
            get { return this.Get(99); }
            set { this.Set(99, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC8" property.
        /// </summary>
        public string FreeC8
        {
            get { return this.Get(100); }
            set { this.Set(100, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC9" property.
        /// </summary>
        public string FreeC9
        {
            get { return this.Get(101); }
            set { this.Set(101, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC10" property.
        /// </summary>
        public string FreeC10
        {
            get { return this.Get(102); }
            set { this.Set(102, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeD4" property.
        /// </summary>
        public DateTime FreeD4
        {
            get { return this.GetDate(103); }
            set { this.Set(103, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeD5" property.
        /// </summary>
        public DateTime FreeD5
        {
            get { return this.GetDate(104); }
            set { this.Set(104, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeD6" property.
        /// </summary>
        public DateTime FreeD6
        {
            get { return this.GetDate(105); }
            set { this.Set(105, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeD7" property.
        /// </summary>
        public DateTime FreeD7
        {
            get { return this.GetDate(106); }
            set { this.Set(106, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeD8" property.
        /// </summary>
        public DateTime FreeD8
        {
            get { return this.GetDate(107); }
            set { this.Set(107, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeD9" property.
        /// </summary>
        public DateTime FreeD9
        {
            get { return this.GetDate(108); }
            set { this.Set(108, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeD10" property.
        /// </summary>
        public DateTime FreeD10
        {
            get { return this.GetDate(109); }
            set { this.Set(109, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec13" property.
        /// </summary>
        public double FreeDec13
        {
            get { return this.GetDouble(110); }
            set { this.Set(110, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec14" property.
        /// </summary>
        public double FreeDec14
        {
            get { return this.GetDouble(111); }
            set { this.Set(111, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec15" property.
        /// </summary>
        public double FreeDec15
        {
            get { return this.GetDouble(112); }
            set { this.Set(112, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec16" property.
        /// </summary>
        public double FreeDec16
        {
            get { return this.GetDouble(113); }
            set { this.Set(113, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec17" property.
        /// </summary>
        public double FreeDec17
        {
            get { return this.GetDouble(114); }
            set { this.Set(114, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec18" property.
        /// </summary>
        public double FreeDec18
        {
            get { return this.GetDouble(115); }
            set { this.Set(115, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec19" property.
        /// </summary>
        public double FreeDec19
        {
            get { return this.GetDouble(116); }
            set { this.Set(116, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeDec20" property.
        /// </summary>
        public double FreeDec20
        {
            get { return this.GetDouble(117); }
            set { this.Set(117, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "SourceGrpID" property.
        /// </summary>
        public int SourceGrpID
        {
            get { return this.GetInt32(118); }
            set { this.Set(118, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Rep1GrpID" property.
        /// </summary>
        public int Rep1GrpID
        {
            get { return this.GetInt32(119); }
            set { this.Set(119, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Rep2GrpID" property.
        /// </summary>
        public int Rep2GrpID
        {
            get { return this.GetInt32(120); }
            set { this.Set(120, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Rep3GrpID" property.
        /// </summary>
        public int Rep3GrpID
        {
            get { return this.GetInt32(121); }
            set { this.Set(121, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Rep4GrpID" property.
        /// </summary>
        public int Rep4GrpID
        {
            get { return this.GetInt32(122); }
            set { this.Set(122, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Source" property.
        /// </summary>
        public string Source
        {
            get { return this.Get(123); }
            set { this.Set(123, value); }
        }

        public string Rep1
        {
            get { return this.Get(124); }
            set { this.Set(124, value); }
        }

        public string Rep2
        {
            get { return this.Get(125); }
            set { this.Set(125, value); }
        }

        public string Rep3
        {
            get { return this.Get(126); }
            set { this.Set(126, value); }
        }

        public string Rep4
        {
            get { return this.Get(127); }
            set { this.Set(127, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "SourceGrp" property.
        /// </summary>
        public string SourceGrp
        {
            get { return this.Get(128); }
            set { this.Set(128, value); }
        }

        public string Rep1Grp
        {
            get { return this.Get(129); }
            set { this.Set(129, value); }
        }

        public string Rep2Grp
        {
            get { return this.Get(130); }
            set { this.Set(130, value); }
        }

        public string Rep3Grp
        {
            get { return this.Get(131); }
            set { this.Set(131, value); }
        }

        public string Rep4Grp
        {
            get { return this.Get(132); }
            set { this.Set(132, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Land code" property.
        /// </summary>
        public string CountryCode
        {
            get { return this.Get(133); }
            set { this.Set(133, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Land/city code" property.
        /// </summary>
        public string AreaCode
        {
            get { return this.Get(134); }
            set { this.Set(134, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Telephone" property.
        /// </summary>
        public string Tel
        {
            get { return this.Get(135); }
            set { this.Set(135, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Fax" property.
        /// </summary>
        public string Fax
        {
            get { return this.Get(136); }
            set { this.Set(136, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK4" property.
        /// </summary>
        public string FreeK4
        {
            get { return this.Get(137); }
            set { this.Set(137, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK5" property.
        /// </summary>
        public string FreeK5
        {
            get { return this.Get(138); }
            set { this.Set(138, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK6" property.
        /// </summary>
        public string FreeK6
        {
            get { return this.Get(139); }
            set { this.Set(139, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK7" property.
        /// </summary>
        public string FreeK7
        {
            get { return this.Get(140); }
            set { this.Set(140, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK8" property.
        /// </summary>
        public string FreeK8
        {
            get { return this.Get(141); }
            set { this.Set(141, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK9" property.
        /// </summary>
        public string FreeK9
        {
            get { return this.Get(142); }
            set { this.Set(142, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK10" property.
        /// </summary>
        public string FreeK10
        {
            get { return this.Get(143); }
            set { this.Set(143, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK11" property.
        /// </summary>
        public string FreeK11
        {
            get { return this.Get(144); }
            set { this.Set(144, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK12" property.
        /// </summary>
        public string FreeK12
        {
            get { return this.Get(145); }
            set { this.Set(145, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK13" property.
        /// </summary>
        public string FreeK13
        {
            get { return this.Get(146); }
            set { this.Set(146, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK14" property.
        /// </summary>
        public string FreeK14
        {
            get { return this.Get(147); }
            set { this.Set(147, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK15" property.
        /// </summary>
        public string FreeK15
        {
            get { return this.Get(148); }
            set { this.Set(148, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK16" property.
        /// </summary>
        public string FreeK16
        {
            get { return this.Get(149); }
            set { this.Set(149, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK17" property.
        /// </summary>
        public string FreeK17
        {
            get { return this.Get(150); }
            set { this.Set(150, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK18" property.
        /// </summary>
        public string FreeK18
        {
            get { return this.Get(151); }
            set { this.Set(151, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK19" property.
        /// </summary>
        public string FreeK19
        {
            get { return this.Get(152); }
            set { this.Set(152, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeK20" property.
        /// </summary>
        public string FreeK20
        {
            get { return this.Get(153); }
            set { this.Set(153, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC11" property.
        /// </summary>
        public string FreeC11
        {
            get { return this.Get(154); }
            set { this.Set(154, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC12" property.
        /// </summary>
        public string FreeC12
        {
            get { return this.Get(155); }
            set { this.Set(155, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC13" property.
        /// </summary>
        public string FreeC13
        {
            get { return this.Get(156); }
            set { this.Set(156, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC14" property.
        /// </summary>
        public string FreeC14
        {
            get { return this.Get(157); }
            set { this.Set(157, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC15" property.
        /// </summary>
        public string FreeC15
        {
            get { return this.Get(158); }
            set { this.Set(158, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC16" property.
        /// </summary>
        public string FreeC16
        {
            get { return this.Get(159); }
            set { this.Set(159, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC17" property.
        /// </summary>
        public string FreeC17
        {
            get { return this.Get(160); }
            set { this.Set(160, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC18" property.
        /// </summary>
        public string FreeC18
        {
            get { return this.Get(161); }
            set { this.Set(161, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC19" property.
        /// </summary>
        public string FreeC19
        {
            get { return this.Get(162); }
            set { this.Set(162, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeC20" property.
        /// </summary>
        public string FreeC20
        {
            get { return this.Get(163); }
            set { this.Set(163, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeN4" property.
        /// </summary>
        public int FreeN4
        {
            get { return this.GetInt32(164); }
            set { this.Set(164, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeN5" property.
        /// </summary>
        public int FreeN5
        {
            get { return this.GetInt32(165); }
            set { this.Set(165, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeN6" property.
        /// </summary>
        public int FreeN6
        {
            get { return this.GetInt32(166); }
            set { this.Set(166, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeN7" property.
        /// </summary>
        public int FreeN7
        {
            get { return this.GetInt32(167); }
            set { this.Set(167, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeN8" property.
        /// </summary>
        public int FreeN8
        {
            get { return this.GetInt32(168); }
            set { this.Set(168, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeN9" property.
        /// </summary>
        public int FreeN9
        {
            get { return this.GetInt32(169); }
            set { this.Set(169, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeN10" property.
        /// </summary>
        public int FreeN10
        {
            get { return this.GetInt32(170); }
            set { this.Set(170, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeL4" property.
        /// </summary>
        public bool FreeL4
        {
            get { return this.GetBoolean(171); }
            set { this.Set(171, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "FreeL5" property.
        /// </summary>
        public bool FreeL5
        {
            get { return this.GetBoolean(172); }
            set { this.Set(172, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Geo latitude" property.
        /// </summary>
        public double Latitude
        {
            get { return this.GetDouble(173); }
            set { this.Set(173, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Geo longitude" property.
        /// </summary>
        public double Longitude
        {
            get { return this.GetDouble(174); }
            set { this.Set(174, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Geo Precision" property.
        /// </summary>
        public string GeoCoordPrecision
        {
            get { return this.Get(175); }
            set { this.Set(175, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Geo timestamp" property.
        /// </summary>
        public long GeoCoordLastUpdated
        {
            get { return this.GetInt32(176); }
            set { this.Set(176, (double)value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Picture" property.
        /// </summary>
        public string Image
        {
            get { return this.Get(177); }
            set { this.Set(177, value); }
        }

        public short MergeStatNo
        {
            get { return this.GetInt16(178); }
            set { this.Set(178, value); }
        }

        public int MergeSeqNo
        {
            get { return this.GetInt32(179); }
            set { this.Set(179, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Time created" property.
        /// </summary>
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>
        /// Gets or sets the value of the "Time updated" property.
        /// </summary>
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
