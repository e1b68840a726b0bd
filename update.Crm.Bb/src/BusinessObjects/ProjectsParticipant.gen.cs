using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Linq;
using update.Crm.Contracts;
using update.Crm.Extensions;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.BusinessObjects;
using update.Crm.Services;
using update.Lib.Contracts.Services;
using cInt16 = System.Int16;
using cInt32 = System.Int32;
using cAInt = System.String;
using cAlphaNu = System.String;
using cAlpha = System.String;
using cAX1 = System.String;
using cAX2 = System.String;
using cAX4 = System.String;
using cAX5 = System.String;
using cAX8 = System.String;
using cAX16 = System.String;
using cAX20 = System.String;
using cAX25 = System.String;
using cAX30 = System.String;
using cAX40 = System.String;
using cAX50 = System.String;
using cAX60 = System.String;
using cAX100 = System.String;
using cX1 = System.String;
using cDisp = System.String;
using cDate = System.DateTime;
using cDoub = System.Double;
using cPerc = System.Double;
using cJaNei = System.Boolean;
using cTime = System.TimeSpan;

namespace update.Crm.Bb.BusinessObjects
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("OB", Vertical = VerticalType.Building)]
	public class ProjectsParticipant: BusinessObjectBase
	{	
		#region Constructors
		public ProjectsParticipant() : base(BusinessObjectTools.GetInfoAreaService("OB")) { }	
		public ProjectsParticipant(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "OB")) { }
		public ProjectsParticipant(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "OB"), recordId) { }
		public ProjectsParticipant(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public ProjectsParticipant(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public ProjectsParticipant(IBusinessObject bo) : base(bo) { }
		
		
		public override	IBusinessObject	CreateInstance()
		{
			return	new	ProjectsParticipant(
				this.InfoArea, 
				defaultsName: null
			);
		}
		
		#endregion
		
		#region Properties
		public cInt16 CoGrp { get { return this.GetInt16(0); } set {	this.Set(0, value);	} }
		public cInt32 CoNo { get { return this.GetInt32(1); } set {	this.Set(1, value);	} }
		public cInt16 PeGrp { get { return this.GetInt16(2); } set {	this.Set(2, value);	} }
		public cInt32 PeNo { get { return this.GetInt32(3); } set {	this.Set(3, value);	} }
		public cInt16 StatNo { get { return this.GetInt16(4); } set {	this.Set(4, value);	} }
		public cInt32 SeqNo { get { return this.GetInt32(5); } set {	this.Set(5, value);	} }
		public cAInt Participation { get { return this.Get(6); } set {	Set(6, value);	} }
		public cInt16 ProjectsStatNo { get { return this.GetInt16(7); } set {	this.Set(7, value);	} }
		public cInt32 ProjectsSeqNo { get { return this.GetInt32(8); } set {	this.Set(8, value);	} }
		[BusinessObjectField("P-Country")]
		public cAlphaNu PCountry { get { return this.Get(9); } set {	Set(9, value);	} }
		[BusinessObjectField("P-Zip")]
		public cAX16 PZip { get { return this.Get(10); } set {	Set(10, value);	} }
		[BusinessObjectField("P-Zip4")]
		public cInt16 PZip4 { get { return this.GetInt16(11); } set {	this.Set(11, value);	} }
		[BusinessObjectField("P-City")]
		public cAlpha PCity { get { return this.Get(12); } set {	Set(12, value);	} }
		[BusinessObjectField("P-District")]
		public cAlpha PDistrict { get { return this.Get(13); } set {	Set(13, value);	} }
		[BusinessObjectField("P-Street")]
		public cAX100 PStreet { get { return this.Get(14); } set {	Set(14, value);	} }
		[BusinessObjectField("P-IntC")]
		public cAX5 PIntC { get { return this.Get(15); } set {	Set(15, value);	} }
		[BusinessObjectField("P-AreaC")]
		public cAX20 PAreaC { get { return this.Get(16); } set {	Set(16, value);	} }
		[BusinessObjectField("P-Tel")]
		public cAX30 PTel { get { return this.Get(17); } set {	Set(17, value);	} }
		[BusinessObjectField("P-Fax")]
		public cAX30 PFax { get { return this.Get(18); } set {	Set(18, value);	} }
		[BusinessObjectField("P-E-mail")]
		public cAlpha PEmail { get { return this.Get(19); } set {	Set(19, value);	} }
		public cAlphaNu Partic2 { get { return this.Get(20); } set {	Set(20, value);	} }
		public cAlphaNu Partic3 { get { return this.Get(21); } set {	Set(21, value);	} }
		public cAlphaNu Partic4 { get { return this.Get(22); } set {	Set(22, value);	} }
		public cAlphaNu Partic5 { get { return this.Get(23); } set {	Set(23, value);	} }
		public cAlphaNu Partic6 { get { return this.Get(24); } set {	Set(24, value);	} }
		public cAlphaNu Partic7 { get { return this.Get(25); } set {	Set(25, value);	} }
		public cAlphaNu Partic8 { get { return this.Get(26); } set {	Set(26, value);	} }
		public cAlphaNu Partic9 { get { return this.Get(27); } set {	Set(27, value);	} }
		public cAlphaNu Partic10 { get { return this.Get(28); } set {	Set(28, value);	} }
		public cAX8 FreeK1 { get { return this.Get(29); } set {	Set(29, value);	} }
		public cAX8 FreeK2 { get { return this.Get(30); } set {	Set(30, value);	} }
		public cAX8 FreeK3 { get { return this.Get(31); } set {	Set(31, value);	} }
		public cAlphaNu FreeC1 { get { return this.Get(32); } set {	Set(32, value);	} }
		public cAlphaNu FreeC2 { get { return this.Get(33); } set {	Set(33, value);	} }
		public cAlphaNu FreeC3 { get { return this.Get(34); } set {	Set(34, value);	} }
		public cInt32 FreeN1 { get { return this.GetInt32(35); } set {	this.Set(35, value);	} }
		public cInt32 FreeN2 { get { return this.GetInt32(36); } set {	this.Set(36, value);	} }
		public cInt32 FreeN3 { get { return this.GetInt32(37); } set {	this.Set(37, value);	} }
		public cAX100 Text { get { return this.Get(38); } set {	Set(38, value);	} }
		public cAX100 Company { get { return this.Get(39); } set {	Set(39, value);	} }
		public cAX30 Synonym { get { return this.Get(40); } set {	Set(40, value);	} }
		public cAlphaNu Country { get { return this.Get(41); } set {	Set(41, value);	} }
		public cAlphaNu ZipCode { get { return this.Get(42); } set {	Set(42, value);	} }
		public cInt16 Postcode { get { return this.GetInt16(43); } set {	this.Set(43, value);	} }
		public cAX100 City { get { return this.Get(44); } set {	Set(44, value);	} }
		public cAX100 Street { get { return this.Get(45); } set {	Set(45, value);	} }
		public cAX25 County { get { return this.Get(46); } set {	Set(46, value);	} }
		public cAX5 CountryCode { get { return this.Get(47); } set {	Set(47, value);	} }
		public cAX5 AreaCode { get { return this.Get(48); } set {	Set(48, value);	} }
		public cAX30 TelComp { get { return this.Get(49); } set {	Set(49, value);	} }
		public cAX30 Area { get { return this.Get(50); } set {	Set(50, value);	} }
		public cAX30 Territory { get { return this.Get(51); } set {	Set(51, value);	} }
		public cAX20 District { get { return this.Get(52); } set {	Set(52, value);	} }
		public cInt32 Rep1ID { get { return this.GetInt32(53); } set {	this.Set(53, value);	} }
		public cInt32 Rep2ID { get { return this.GetInt32(54); } set {	this.Set(54, value);	} }
		public cX1 Sex { get { return this.Get(55); } set {	Set(55, value);	} }
		public cAX100 Qualification { get { return this.Get(56); } set {	Set(56, value);	} }
		public cAX30 Title { get { return this.Get(57); } set {	Set(57, value);	} }
		public cAX5 Lang { get { return this.Get(58); } set {	Set(58, value);	} }
		public cAX30 LastName { get { return this.Get(59); } set {	Set(59, value);	} }
		public cAX30 FirstName { get { return this.Get(60); } set {	Set(60, value);	} }
		public cAX30 TelPers { get { return this.Get(61); } set {	Set(61, value);	} }
		public cAX30 TelMobile { get { return this.Get(62); } set {	Set(62, value);	} }
		public cAX25 Fax { get { return this.Get(63); } set {	Set(63, value);	} }
		[BusinessObjectField("E-mail1")]
		public cAX60 Email1 { get { return this.Get(64); } set {	Set(64, value);	} }
		public cAlphaNu ProjType { get { return this.Get(65); } set {	Set(65, value);	} }
		public cAX30 ConstrDivision { get { return this.Get(66); } set {	Set(66, value);	} }
		public cAX50 Project { get { return this.Get(67); } set {	Set(67, value);	} }
		public cAlphaNu ProjCountry { get { return this.Get(68); } set {	Set(68, value);	} }
		public cAlphaNu ProjZip { get { return this.Get(69); } set {	Set(69, value);	} }
		public cInt16 ProjZip4 { get { return this.GetInt16(70); } set {	this.Set(70, value);	} }
		public cAlpha ProjCity { get { return this.Get(71); } set {	Set(71, value);	} }
		public cAlpha ProjStreet { get { return this.Get(72); } set {	Set(72, value);	} }
		public cAlpha ProjState { get { return this.Get(73); } set {	Set(73, value);	} }
		public cAlpha ProjCounty { get { return this.Get(74); } set {	Set(74, value);	} }
		public cAX25 PLegalVenue { get { return this.Get(75); } set {	Set(75, value);	} }
		public cAX25 PPrecinct { get { return this.Get(76); } set {	Set(76, value);	} }
		public cInt32 ProjRepID { get { return this.GetInt32(77); } set {	this.Set(77, value);	} }
		public cInt32 ProjRep2ID { get { return this.GetInt32(78); } set {	this.Set(78, value);	} }
		public cInt32 Rep3ID { get { return this.GetInt32(79); } set {	this.Set(79, value);	} }
		public cAX5 ProjectStatus { get { return this.Get(80); } set {	Set(80, value);	} }
		public cAX1 ABC { get { return this.Get(81); } set {	Set(81, value);	} }
		public cAX100 BuildPhase { get { return this.Get(82); } set {	Set(82, value);	} }
		public cDate BuildStartMMYYYY { get { return this.GetDate(83); } set {	this.Set(83, value);	} }
		public cDate ConstStartfrom { get { return this.GetDate(84); } set {	this.Set(84, value);	} }
		public cDate ConstStartto { get { return this.GetDate(85); } set {	this.Set(85, value);	} }
		public cDoub OrderValue { get { return this.GetDouble(86); } set {	this.Set(86, value);	} }
		public cDoub ConstrCostsfrom { get { return this.GetDouble(87); } set {	this.Set(87, value);	} }
		public cDoub ConstrCoststo { get { return this.GetDouble(88); } set {	this.Set(88, value);	} }
		public cDate CompletDate { get { return this.GetDate(89); } set {	this.Set(89, value);	} }
		public cAX40 Closed { get { return this.Get(90); } set {	Set(90, value);	} }
		public cJaNei Reference { get { return this.GetBoolean(91); } set {	this.Set(91, value);	} }
		public cDate New { get { return this.GetDate(4010); } set {	this.Set(4010, value);	} }
		public cDate Upd { get { return this.GetDate(4011); } set {	this.Set(4011, value);	} }
		public cJaNei DelCd { get { return this.GetBoolean(4013); } set {	this.Set(4013, value);	} }
		public cInt16 Astnr { get { return this.GetInt16(4012); } set {	this.Set(4012, value);	} }
		public cJaNei CmCd { get { return this.GetBoolean(4014); } set {	this.Set(4014, value);	} }
		public cAlpha ConstrProject { get { return this.Get(97); } set {	Set(97, value);	} }
		public cAX2 AddrProvNo { get { return this.Get(98); } set {	Set(98, value);	} }
		[BusinessObjectField("P-State")]
		public cAlpha PState { get { return this.Get(99); } set {	Set(99, value);	} }
		public cAlpha State { get { return this.Get(100); } set {	Set(100, value);	} }
		public cAlpha ProjState2 { get { return this.Get(101); } set {	Set(101, value);	} }
		public cAX4 Currency { get { return this.Get(4005); } set {	Set(4005, value);	} }
		public cDate FreeD1 { get { return this.GetDate(103); } set {	this.Set(103, value);	} }
		public cDate FreeD2 { get { return this.GetDate(104); } set {	this.Set(104, value);	} }
		public cDate FreeD3 { get { return this.GetDate(105); } set {	this.Set(105, value);	} }
		public cJaNei FreeL1 { get { return this.GetBoolean(106); } set {	this.Set(106, value);	} }
		public cJaNei FreeL2 { get { return this.GetBoolean(107); } set {	this.Set(107, value);	} }
		public cJaNei FreeL3 { get { return this.GetBoolean(108); } set {	this.Set(108, value);	} }
		public cDoub FreeDec1 { get { return this.GetDouble(109); } set {	this.Set(109, value);	} }
		public cDoub FreeDec2 { get { return this.GetDouble(110); } set {	this.Set(110, value);	} }
		public cDoub FreeDec3 { get { return this.GetDouble(111); } set {	this.Set(111, value);	} }
		public cPerc FreeP1 { get { return this.GetPercent(112); } set {	this.Set(112, value);	} }
		public cPerc FreeP2 { get { return this.GetPercent(113); } set {	this.Set(113, value);	} }
		public cPerc FreeP3 { get { return this.GetPercent(114); } set {	this.Set(114, value);	} }
		public cInt32 Rep1GrpID { get { return this.GetInt32(115); } set {	this.Set(115, value);	} }
		public cInt32 Rep2GrpID { get { return this.GetInt32(116); } set {	this.Set(116, value);	} }
		public cInt32 ProjRepGrpID { get { return this.GetInt32(117); } set {	this.Set(117, value);	} }
		public cInt32 ProjRep2GrpID { get { return this.GetInt32(118); } set {	this.Set(118, value);	} }
		public cInt32 Rep3GrpID { get { return this.GetInt32(119); } set {	this.Set(119, value);	} }
		public cDisp Rep1 { get { return this.Get(120); } set {	Set(120, value);	} }
		public cDisp Rep2 { get { return this.Get(121); } set {	Set(121, value);	} }
		public cDisp ProjRep { get { return this.Get(122); } set {	Set(122, value);	} }
		public cDisp ProjRep2 { get { return this.Get(123); } set {	Set(123, value);	} }
		public cDisp Rep3 { get { return this.Get(124); } set {	Set(124, value);	} }
		public cDisp Rep1Grp { get { return this.Get(125); } set {	Set(125, value);	} }
		public cDisp Rep2Grp { get { return this.Get(126); } set {	Set(126, value);	} }
		public cDisp ProjRepGrp { get { return this.Get(127); } set {	Set(127, value);	} }
		public cDisp ProjRep2Grp { get { return this.Get(128); } set {	Set(128, value);	} }
		public cDisp Rep3Grp { get { return this.Get(129); } set {	Set(129, value);	} }
		public cDisp Person { get { return this.Get(130); } set {	Set(130, value);	} }
		public cTime NewTime { get { return this.GetTime(4015); } set {	this.Set(4015, value);	} }
		public cTime UpdTime { get { return this.GetTime(4016); } set {	this.Set(4016, value);	} }
		#endregion
		
	}
}
