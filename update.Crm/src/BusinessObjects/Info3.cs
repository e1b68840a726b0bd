using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
  [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
  [ExcludeFromCodeCoverage]
  [BusinessObject("X3")]
  public class Info3 : BusinessObjectBase
  {
    public Info3() : base(BusinessObjectTools.GetInfoAreaService("X3")) { }

    public Info3(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "X3")) { }

    public Info3(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "X3"), recordId) { }

    public Info3(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

    public Info3(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }

    public Info3(IBusinessObject bo) : base(bo) { }

    public override IBusinessObject CreateInstance() { return new Info3(InfoArea); }

    public short CoGrp { get { return this.GetInt16(0); } set { this.Set(0, value); } }
    public int CoNo { get { return this.GetInt32(1); } set { this.Set(1, value); } }
    public short PeGrp { get { return this.GetInt16(2); } set { this.Set(2, value); } }
    public int PeNo { get { return this.GetInt32(3); } set { this.Set(3, value); } }
    public short StatNo { get { return this.GetInt16(4); } set { this.Set(4, value); } }
    public int SeqNo { get { return this.GetInt32(5); } set { this.Set(5, value); } }
    public int RepID { get { return this.GetInt32(6); } set { this.Set(6, value); } }
    public int Rep2ID { get { return this.GetInt32(7); } set { this.Set(7, value); } }
    public int Rep3ID { get { return this.GetInt32(8); } set { this.Set(8, value); } }
    public int Rep4ID { get { return this.GetInt32(9); } set { this.Set(9, value); } }
    public int Rep5ID { get { return this.GetInt32(10); } set { this.Set(10, value); } }
    public int RepGrpID { get { return this.GetInt32(11); } set { this.Set(11, value); } }
    public int Rep2GrpID { get { return this.GetInt32(12); } set { this.Set(12, value); } }
    public int Rep3GrpID { get { return this.GetInt32(13); } set { this.Set(13, value); } }
    public int Rep4GrpID { get { return this.GetInt32(14); } set { this.Set(14, value); } }
    public int Rep5GrpID { get { return this.GetInt32(15); } set { this.Set(15, value); } }
    public string ExtSystem { get { return this.Get(16); } set { this.Set(16, value); } }
    public string ExtKey { get { return this.Get(17); } set { this.Set(17, value); } }
    public string FreeK1 { get { return this.Get(18); } set { this.Set(18, value); } }
    public string FreeK2 { get { return this.Get(19); } set { this.Set(19, value); } }
    public string FreeK3 { get { return this.Get(20); } set { this.Set(20, value); } }
    public string FreeK4 { get { return this.Get(21); } set { this.Set(21, value); } }
    public string FreeK5 { get { return this.Get(22); } set { this.Set(22, value); } }
    public string FreeK6 { get { return this.Get(23); } set { this.Set(23, value); } }
    public string FreeK7 { get { return this.Get(24); } set { this.Set(24, value); } }
    public string FreeK8 { get { return this.Get(25); } set { this.Set(25, value); } }
    public string FreeK9 { get { return this.Get(26); } set { this.Set(26, value); } }
    public string FreeK10 { get { return this.Get(27); } set { this.Set(27, value); } }
    public string FreeK11 { get { return this.Get(28); } set { this.Set(28, value); } }
    public string FreeK12 { get { return this.Get(29); } set { this.Set(29, value); } }
    public string FreeK13 { get { return this.Get(30); } set { this.Set(30, value); } }
    public string FreeK14 { get { return this.Get(31); } set { this.Set(31, value); } }
    public string FreeK15 { get { return this.Get(32); } set { this.Set(32, value); } }
    public string FreeK16 { get { return this.Get(33); } set { this.Set(33, value); } }
    public string FreeK17 { get { return this.Get(34); } set { this.Set(34, value); } }
    public string FreeK18 { get { return this.Get(35); } set { this.Set(35, value); } }
    public string FreeK19 { get { return this.Get(36); } set { this.Set(36, value); } }
    public string FreeK20 { get { return this.Get(37); } set { this.Set(37, value); } }
    public string FreeC1 { get { return this.Get(38); } set { this.Set(38, value); } }
    public string FreeC2 { get { return this.Get(39); } set { this.Set(39, value); } }
    public string FreeC3 { get { return this.Get(40); } set { this.Set(40, value); } }
    public string FreeC4 { get { return this.Get(41); } set { this.Set(41, value); } }
    public string FreeC5 { get { return this.Get(42); } set { this.Set(42, value); } }
    public string FreeC6 { get { return this.Get(43); } set { this.Set(43, value); } }
    public string FreeC7 { get { return this.Get(44); } set { this.Set(44, value); } }
    public string FreeC8 { get { return this.Get(45); } set { this.Set(45, value); } }
    public string FreeC9 { get { return this.Get(46); } set { this.Set(46, value); } }
    public int FreeN1 { get { return this.GetInt32(47); } set { this.Set(47, value); } }
    public int FreeN2 { get { return this.GetInt32(48); } set { this.Set(48, value); } }
    public int FreeN3 { get { return this.GetInt32(49); } set { this.Set(49, value); } }
    public int FreeN4 { get { return this.GetInt32(50); } set { this.Set(50, value); } }
    public int FreeN5 { get { return this.GetInt32(51); } set { this.Set(51, value); } }
    public double FreeDec1 { get { return this.GetDouble(52); } set { this.Set(52, value); } }
    public double FreeDec2 { get { return this.GetDouble(53); } set { this.Set(53, value); } }
    public double FreeDec3 { get { return this.GetDouble(54); } set { this.Set(54, value); } }
    public double FreeDec4 { get { return this.GetDouble(55); } set { this.Set(55, value); } }
    public double FreeDec5 { get { return this.GetDouble(56); } set { this.Set(56, value); } }
    public double FreeDec6 { get { return this.GetDouble(57); } set { this.Set(57, value); } }
    public double FreeDec7 { get { return this.GetDouble(58); } set { this.Set(58, value); } }
    public double FreeDec8 { get { return this.GetDouble(59); } set { this.Set(59, value); } }
    public double FreeDec9 { get { return this.GetDouble(60); } set { this.Set(60, value); } }
    public double FreeDec10 { get { return this.GetDouble(61); } set { this.Set(61, value); } }
    public double FreeDec11 { get { return this.GetDouble(62); } set { this.Set(62, value); } }
    public double FreeDec12 { get { return this.GetDouble(63); } set { this.Set(63, value); } }
    public DateTime FreeD1 { get { return this.GetDate(64); } set { this.Set(64, value); } }
    public DateTime FreeD2 { get { return this.GetDate(65); } set { this.Set(65, value); } }
    public DateTime FreeD3 { get { return this.GetDate(66); } set { this.Set(66, value); } }
    public DateTime FreeD4 { get { return this.GetDate(67); } set { this.Set(67, value); } }
    public DateTime FreeD5 { get { return this.GetDate(68); } set { this.Set(68, value); } }
    public DateTime FreeD6 { get { return this.GetDate(69); } set { this.Set(69, value); } }
    public DateTime FreeD7 { get { return this.GetDate(70); } set { this.Set(70, value); } }
    public DateTime FreeD8 { get { return this.GetDate(71); } set { this.Set(71, value); } }
    public DateTime FreeD9 { get { return this.GetDate(72); } set { this.Set(72, value); } }
    public DateTime FreeD10 { get { return this.GetDate(73); } set { this.Set(73, value); } }
    public double FreeP1 { get { return this.GetPercent(74); } set { this.Set(74, value); } }
    public double FreeP2 { get { return this.GetPercent(75); } set { this.Set(75, value); } }
    public double FreeP3 { get { return this.GetPercent(76); } set { this.Set(76, value); } }
    public bool FreeL1 { get { return this.GetBoolean(77); } set { this.Set(77, value); } }
    public bool FreeL2 { get { return this.GetBoolean(78); } set { this.Set(78, value); } }
    public bool FreeL3 { get { return this.GetBoolean(79); } set { this.Set(79, value); } }
    public bool FreeL4 { get { return this.GetBoolean(80); } set { this.Set(80, value); } }
    public bool FreeL5 { get { return this.GetBoolean(81); } set { this.Set(81, value); } }
    public bool FreeL6 { get { return this.GetBoolean(82); } set { this.Set(82, value); } }
    public bool FreeL7 { get { return this.GetBoolean(83); } set { this.Set(83, value); } }
    public bool FreeL8 { get { return this.GetBoolean(84); } set { this.Set(84, value); } }
    public bool FreeL9 { get { return this.GetBoolean(85); } set { this.Set(85, value); } }
    public bool FreeL10 { get { return this.GetBoolean(86); } set { this.Set(86, value); } }
    public bool FreeL11 { get { return this.GetBoolean(87); } set { this.Set(87, value); } }
    public bool FreeL12 { get { return this.GetBoolean(88); } set { this.Set(88, value); } }
    public string Currency { get { return this.Get(4005); } set { this.Set(4005, value); } }
    public int TenantNo { get { return this.GetInt32(4003); } set { this.Set(4003, value); } }
    public string Company { get { return this.Get(Info3FieldIds.Company); } set { this.Set(Info3FieldIds.Company, value); } }
    public string Person { get { return this.Get(Info3FieldIds.Person); } set { this.Set(Info3FieldIds.Person, value); } }
    public string Rep { get { return this.Get(Info3FieldIds.Rep); } set { this.Set(Info3FieldIds.Rep, value); } }
    public string Rep2 { get { return this.Get(Info3FieldIds.Rep2); } set { this.Set(Info3FieldIds.Rep2, value); } }
    public string Rep3 { get { return this.Get(Info3FieldIds.Rep3); } set { this.Set(Info3FieldIds.Rep3, value); } }
    public string Rep4 { get { return this.Get(Info3FieldIds.Rep4); } set { this.Set(Info3FieldIds.Rep4, value); } }
    public string Rep5 { get { return this.Get(Info3FieldIds.Rep5); } set { this.Set(Info3FieldIds.Rep5, value); } }
    public string RepGrp { get { return this.Get(Info3FieldIds.RepGrp); } set { this.Set(Info3FieldIds.RepGrp, value); } }
    public string Rep2Grp { get { return this.Get(Info3FieldIds.Rep2Grp); } set { this.Set(Info3FieldIds.Rep2Grp, value); } }
    public string Rep3Grp { get { return this.Get(Info3FieldIds.Rep3Grp); } set { this.Set(Info3FieldIds.Rep3Grp, value); } }
    public string Rep4Grp { get { return this.Get(Info3FieldIds.Rep4Grp); } set { this.Set(Info3FieldIds.Rep4Grp, value); } }
    public string Rep5Grp { get { return this.Get(Info3FieldIds.Rep5Grp); } set { this.Set(Info3FieldIds.Rep5Grp, value); } }
    public string X32VFreeB1 { get { return this.Get(Info3FieldIds.X32VFreeB1); } set { this.Set(Info3FieldIds.X32VFreeB1, value); } }
    public string X32VFreeB2 { get { return this.Get(Info3FieldIds.X32VFreeB2); } set { this.Set(Info3FieldIds.X32VFreeB2, value); } }
    public string X32VFreeB3 { get { return this.Get(Info3FieldIds.X32VFreeB3); } set { this.Set(Info3FieldIds.X32VFreeB3, value); } }
    public string X32VFreeB4 { get { return this.Get(Info3FieldIds.X32VFreeB4); } set { this.Set(Info3FieldIds.X32VFreeB4, value); } }
    public string X32VFreeB5 { get { return this.Get(Info3FieldIds.X32VFreeB5); } set { this.Set(Info3FieldIds.X32VFreeB5, value); } }
    public DateTime New { get { return this.GetDate(4010); } set { this.Set(4010, value); } }
    public DateTime Upd { get { return this.GetDate(4011); } set { this.Set(4011, value); } }
    public bool DelCd { get { return this.GetBoolean(4013); } set { this.Set(4013, value); } }
    public short Astnr { get { return this.GetInt16(4012); } set { this.Set(4012, value); } }
    public bool CmCd { get { return this.GetBoolean(4014); } set { this.Set(4014, value); } }
    public TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }
    public TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
  }
}
