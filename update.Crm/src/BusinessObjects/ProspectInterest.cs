using System;
using System.CodeDom.Compiler;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;

namespace update.Crm.BusinessObjects {
	/// <summary>
	/// provides access to the BO of the InfoArea 'ProspectInterest'
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("I5")]
	public class ProspectInterest : BusinessObjectBase {
		public ProspectInterest() : base(BusinessObjectTools.GetInfoAreaService("I5")) { }
		public ProspectInterest(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "I5")) { }
		public ProspectInterest(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "I5"), recordId) { }
		
		/// <summary>
		/// A special constructor. Here you can provide your own <see cref="IInfoAreaService"/>.<p />
		/// Info areas can be related for creation purpose. When creating an information within InfoArea A
		/// you can indicate that A requires another info area B which is used to enter some data before A's fields
		/// are set or to create B after A has already been saved to the database. Doing so, you can create
		/// additional validation or insert B's Uk as a field within a new BusinessObject of A. 
		/// </summary>
		/// <param name="infoArea">the info area service</param>
		/// <param name="defaultsName">optional name of the defaults descriptions</param>
		public ProspectInterest(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public ProspectInterest(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public ProspectInterest(IBusinessObject bo) : base(bo) { }
		/// <inherited/>
		public override IBusinessObject CreateInstance() {
			return new ProspectInterest(InfoArea);
		}
		/// <summary>
		/// Corporate Group No.
		/// </summary>
		public short CoGrp { get { return this.GetInt16(0); } set { this.Set(0, value); } }
		/// <summary>
		/// Corporate Person No.
		/// <viewInfo caption="Corporate Number" format="2008001">This field contains a number that is unique within the corporate group across all of the corporate entities. (Example: '2008001')</viewInfo>
		/// <ViewMetaInfo InfoField="CoNo" DataField="InfoTool.personRoot.PersonNoCorps.CoNo" DefaultCaption="Corporate Number" SQLDataType="Int" InfoType="Key"/>
		/// <Constraints MinValue="1" />
		/// </summary>
		public int CoNo { get { return this.GetInt32(1); } set { this.Set(1, value); } }
		/// <summary>
		/// Person Group No.
		/// </summary>
		public short PeGrp { get { return this.GetInt16(2); } set { this.Set(2, value); } }
		/// <summary>
		/// Person Number
		/// <viewInfo caption="Corporate Number" format="4000100003">This field contains a number that is unique within the corporate group across all of the corporate entities. (Example: '2008001')</viewInfo>
		/// <ViewMetaInfo InfoField="PeNo" DataField="AddressData.person.PersonNo" DefaultCaption="Corporate Number" SQLDataType="Int" InfoType="Key"/>
		/// <Constraints MinValue="1" />
		/// </summary>
		public int PeNo { get { return this.GetInt32(3); } set { this.Set(3, value); } }
		/// <summary>
		/// Contact Status No.
		/// </summary>
		public short ProspectStatNo { get { return this.GetInt16(4); } set { this.Set(4, value); } }
		/// <summary>
		/// Contact Sequence No.
		/// </summary>
		public int ProspectSeqNo { get { return this.GetInt32(5); } set { this.Set(5, value); } }
		/// <summary>
		/// Event Status No.
		/// </summary>
		public short StatNo { get { return this.GetInt16(6); } set { this.Set(6, value); } }
		/// <summary>
		/// Event Sequence No.
		/// </summary>
		public int SeqNo { get { return this.GetInt32(7); } set { this.Set(7, value); } }
		/// <summary>
		/// Interest Group for Interest #1<p/>
		/// (reference key from table 1138)
		/// <viewInfo caption="Interest Grp" format="1138001">Interest Group for Interest #1</viewInfo>
		/// <ViewMetaInfo InfoField="InterestGrp1" DataField="InterestGrp1" DefaultCaption="Interest Grp" SQLDataType="Int" InfoType="Captured" KeyRel="R1138" />
		/// <Constraints />
		/// </summary>
		public string InterestGrp1 { get { return this.Get(8); } set { this.Set(8, value); } }
		/// <summary>
		/// Interest #1<p/>
		/// (reference key from table 1137)
		/// <viewInfo caption="Interest #001" format="1137001">Interest #1</viewInfo>
		/// <ViewMetaInfo InfoField="Interest1" DataField="Interest1" DefaultCaption="Interest #001" SQLDataType="SmallInt" InfoType="Captured" KeyRel="R1137" />
		/// <Constraints />
		/// </summary>
		public string Interest1 { get { return this.Get(9); } set { this.Set(9, value); } }
		/// <summary>
		/// Interest Group for Interest #2<p/>
		/// (reference key from table 1138)
		/// <viewInfo caption="Interest Grp" format="1138001">Interest Group for Interest #2</viewInfo>
		/// <ViewMetaInfo InfoField="InterestGrp2" DataField="InterestGrp2" DefaultCaption="Interest Grp" SQLDataType="Int" InfoType="Captured" KeyRel="R1138" />
		/// <Constraints />
		/// </summary>
		public string InterestGrp2 { get { return this.Get(10); } set { this.Set(10, value); } }
		/// <summary>
		/// Interest #2<p/>
		/// (reference key from table 1137)
		/// <viewInfo caption="Interest #002" format="1137001">Interest #2</viewInfo>
		/// <ViewMetaInfo InfoField="Interest2" DataField="Interest2" DefaultCaption="Interest #002" SQLDataType="SmallInt" InfoType="Captured" KeyRel="R1137" />
		/// <Constraints />
		/// </summary>
		public string Interest2 { get { return this.Get(11); } set { this.Set(11, value); } }
		/// <summary>
		/// Interest Group for Interest #3<p/>
		/// (reference key from table 1138)
		/// <viewInfo caption="Interest Grp" format="1138001">Interest Group for Interest #3</viewInfo>
		/// <ViewMetaInfo InfoField="InterestGrp3" DataField="InterestGrp3" DefaultCaption="Interest Grp" SQLDataType="Int" InfoType="Captured" KeyRel="R1138" />
		/// <Constraints />
		/// </summary>
		public string InterestGrp3 { get { return this.Get(12); } set { this.Set(12, value); } }
		/// <summary>
		/// Interest #3<p/>
		/// (reference key from table 1137)
		/// <viewInfo caption="Interest #003" format="1137001">Interest #3</viewInfo>
		/// <ViewMetaInfo InfoField="Interest3" DataField="Interest3" DefaultCaption="Interest #003" SQLDataType="SmallInt" InfoType="Captured" KeyRel="R1137" />
		/// <Constraints />
		/// </summary>
		public string Interest3 { get { return this.Get(13); } set { this.Set(13, value); } }
		/// <summary>
		/// Interest Group for Interest #4<p/>
		/// (reference key from table 1138)
		/// <viewInfo caption="Interest Grp" format="1138001">Interest Group for Interest #4</viewInfo>
		/// <ViewMetaInfo InfoField="InterestGrp4" DataField="InterestGrp4" DefaultCaption="Interest Grp" SQLDataType="Int" InfoType="Captured" KeyRel="R1138" />
		/// <Constraints />
		/// </summary>
		public string InterestGrp4 { get { return this.Get(14); } set { this.Set(14, value); } }
		/// <summary>
		/// Interest #4<p/>
		/// (reference key from table 1137)
		/// <viewInfo caption="Interest #004" format="1137001">Interest #4</viewInfo>
		/// <ViewMetaInfo InfoField="Interest4" DataField="Interest4" DefaultCaption="Interest #004" SQLDataType="SmallInt" InfoType="Captured" KeyRel="R1137" />
		/// <Constraints />
		/// </summary>
		public string Interest4 { get { return this.Get(15); } set { this.Set(15, value); } }
		/// <summary>
		/// Interest Group for Interest #5<p/>
		/// (reference key from table 1138)
		/// <viewInfo caption="Interest Grp" format="1138001">Interest Group for Interest #5</viewInfo>
		/// <ViewMetaInfo InfoField="InterestGrp5" DataField="InterestGrp5" DefaultCaption="Interest Grp" SQLDataType="Int" InfoType="Captured" KeyRel="R1138" />
		/// <Constraints />
		/// </summary>
		public string InterestGrp5 { get { return this.Get(16); } set { this.Set(16, value); } }
		/// <summary>
		/// Interest #5<p/>
		/// (reference key from table 1137)
		/// <viewInfo caption="Interest #005" format="1137001">Interest #5</viewInfo>
		/// <ViewMetaInfo InfoField="Interest5" DataField="Interest5" DefaultCaption="Interest #005" SQLDataType="SmallInt" InfoType="Captured" KeyRel="R1137" />
		/// <Constraints />
		/// </summary>
		public string Interest5 { get { return this.Get(17); } set { this.Set(17, value); } }
		/// <summary>
		/// Interest Group for Interest #6<p/>
		/// (reference key from table 1138)
		/// <viewInfo caption="Interest Grp" format="1138001">Interest Group for Interest #6</viewInfo>
		/// <ViewMetaInfo InfoField="InterestGrp6" DataField="InterestGrp6" DefaultCaption="Interest Grp" SQLDataType="Int" InfoType="Captured" KeyRel="R1138" />
		/// <Constraints />
		/// </summary>
		public string InterestGrp6 { get { return this.Get(18); } set { this.Set(18, value); } }
		/// <summary>
		/// Interest #6<p/>
		/// (reference key from table 1137)
		/// <viewInfo caption="Interest #006" format="1137001">Interest #6</viewInfo>
		/// <ViewMetaInfo InfoField="Interest6" DataField="Interest6" DefaultCaption="Interest #006" SQLDataType="SmallInt" InfoType="Captured" KeyRel="R1137" />
		/// <Constraints />
		/// </summary>
		public string Interest6 { get { return this.Get(19); } set { this.Set(19, value); } }
		/// <summary>
		/// Interest Group for Interest #7<p/>
		/// (reference key from table 1138)
		/// <viewInfo caption="Interest Grp" format="1138001">Interest Group for Interest #7</viewInfo>
		/// <ViewMetaInfo InfoField="InterestGrp7" DataField="InterestGrp7" DefaultCaption="Interest Grp" SQLDataType="Int" InfoType="Captured" KeyRel="R1138" />
		/// <Constraints />
		/// </summary>
		public string InterestGrp7 { get { return this.Get(20); } set { this.Set(20, value); } }
		/// <summary>
		/// Interest #7<p/>
		/// (reference key from table 1137)
		/// <viewInfo caption="Interest #007" format="1137001">Interest #7</viewInfo>
		/// <ViewMetaInfo InfoField="Interest7" DataField="Interest7" DefaultCaption="Interest #007" SQLDataType="SmallInt" InfoType="Captured" KeyRel="R1137" />
		/// <Constraints />
		/// </summary>
		public string Interest7 { get { return this.Get(21); } set { this.Set(21, value); } }
		/// <summary>
		/// Interest Group for Interest #8<p/>
		/// (reference key from table 1138)
		/// <viewInfo caption="Interest Grp" format="1138001">Interest Group for Interest #8</viewInfo>
		/// <ViewMetaInfo InfoField="InterestGrp8" DataField="InterestGrp8" DefaultCaption="Interest Grp" SQLDataType="Int" InfoType="Captured" KeyRel="R1138" />
		/// <Constraints />
		/// </summary>
		public string InterestGrp8 { get { return this.Get(22); } set { this.Set(22, value); } }
		/// <summary>
		/// Interest #8<p/>
		/// (reference key from table 1137)
		/// <viewInfo caption="Interest #008" format="1137001">Interest #8</viewInfo>
		/// <ViewMetaInfo InfoField="Interest8" DataField="Interest8" DefaultCaption="Interest #008" SQLDataType="SmallInt" InfoType="Captured" KeyRel="R1137" />
		/// <Constraints />
		/// </summary>
		public string Interest8 { get { return this.Get(23); } set { this.Set(23, value); } }
		/// <summary>
		/// Interest Group for Interest #9<p/>
		/// (reference key from table 1138)
		/// <viewInfo caption="Interest Grp" format="1138001">Interest Group for Interest #9</viewInfo>
		/// <ViewMetaInfo InfoField="InterestGrp9" DataField="InterestGrp9" DefaultCaption="Interest Grp" SQLDataType="Int" InfoType="Captured" KeyRel="R1138" />
		/// <Constraints />
		/// </summary>
		public string InterestGrp9 { get { return this.Get(24); } set { this.Set(24, value); } }
		/// <summary>
		/// Interest #9<p/>
		/// (reference key from table 1137)
		/// <viewInfo caption="Interest #009" format="1137001">Interest #9</viewInfo>
		/// <ViewMetaInfo InfoField="Interest9" DataField="Interest9" DefaultCaption="Interest #009" SQLDataType="SmallInt" InfoType="Captured" KeyRel="R1137" />
		/// <Constraints />
		/// </summary>
		public string Interest9 { get { return this.Get(25); } set { this.Set(25, value); } }
		/// <summary>
		/// Interest Group for Interest #10<p/>
		/// (reference key from table 1138)
		/// <viewInfo caption="Interest Grp" format="1138001">Interest Group for Interest #10</viewInfo>
		/// <ViewMetaInfo InfoField="InterestGrp10" DataField="InterestGrp10" DefaultCaption="Interest Grp" SQLDataType="Int" InfoType="Captured" KeyRel="R1138" />
		/// <Constraints />
		/// </summary>
		public string InterestGrp10 { get { return this.Get(26); } set { this.Set(26, value); } }
		/// <summary>
		/// Interest #10<p/>
		/// (reference key from table 1137)
		/// <viewInfo caption="Interest #001" format="1137001">Interest #10</viewInfo>
		/// <ViewMetaInfo InfoField="Interest10" DataField="Interest10" DefaultCaption="Interest #001" SQLDataType="SmallInt" InfoType="Captured" KeyRel="R1137" />
		/// <Constraints />
		/// </summary>
		public string Interest10 { get { return this.Get(27); } set { this.Set(27, value); } }
		/// <summary>
		/// Key 1 (50 characters)
		/// </summary>
		public string FreeK1 { get { return this.Get(28); } set { this.Set(28, value); } }
		/// <summary>
		/// Key 2 (50 characters)
		/// </summary>
		public string FreeK2 { get { return this.Get(29); } set { this.Set(29, value); } }
		/// <summary>
		/// Key 3 (50 characters)
		/// </summary>
		public string FreeK3 { get { return this.Get(30); } set { this.Set(30, value); } }
		/// <summary>
		/// Key 4 (50 characters)
		/// </summary>
		public string FreeK4 { get { return this.Get(31); } set { this.Set(31, value); } }
		/// <summary>
		/// Key 5 (50 characters)
		/// </summary>
		public string FreeK5 { get { return this.Get(32); } set { this.Set(32, value); } }
		/// <summary>
		/// Key 6 (50 characters)
		/// </summary>
		public string FreeK6 { get { return this.Get(33); } set { this.Set(33, value); } }
		/// <summary>
		/// Key 7 (50 characters)
		/// </summary>
		public string FreeK7 { get { return this.Get(34); } set { this.Set(34, value); } }
		/// <summary>
		/// Key 8 (50 characters)
		/// </summary>
		public string FreeK8 { get { return this.Get(35); } set { this.Set(35, value); } }
		/// <summary>
		/// Key 9 (50 characters)
		/// </summary>
		public string FreeK9 { get { return this.Get(36); } set { this.Set(36, value); } }
		/// <summary>
		/// Key 10 (50 characters)
		/// </summary>
		public string FreeK10 { get { return this.Get(37); } set { this.Set(37, value); } }
		/// <summary>
		/// Text 1 (50 characters)
		/// </summary>
		public string FreeC1 { get { return this.Get(38); } set { this.Set(38, value); } }
		/// <summary>
		/// Text 2 (50 characters)
		/// </summary>
		public string FreeC2 { get { return this.Get(39); } set { this.Set(39, value); } }
		/// <summary>
		/// Text 3 (50 characters)
		/// </summary>
		public string FreeC3 { get { return this.Get(40); } set { this.Set(40, value); } }
		/// <summary>
		/// Text 4 (50 characters)
		/// </summary>
		public string FreeC4 { get { return this.Get(41); } set { this.Set(41, value); } }
		/// <summary>
		/// Text 5 (50 characters)
		/// </summary>
		public string FreeC5 { get { return this.Get(42); } set { this.Set(42, value); } }
		/// <summary>
		/// Text 6 (50 characters)
		/// </summary>
		public string FreeC6 { get { return this.Get(43); } set { this.Set(43, value); } }
		/// <summary>
		/// Text 7 (50 characters)
		/// </summary>
		public string FreeC7 { get { return this.Get(44); } set { this.Set(44, value); } }
		/// <summary>
		/// Text 8 (50 characters)
		/// </summary>
		public string FreeC8 { get { return this.Get(45); } set { this.Set(45, value); } }
		/// <summary>
		/// Text 9 (50 characters)
		/// </summary>
		public string FreeC9 { get { return this.Get(46); } set { this.Set(46, value); } }
		/// <summary>
		/// Text 10 (50 characters)
		/// </summary>
		public string FreeC10 { get { return this.Get(47); } set { this.Set(47, value); } }
		/// <summary>
		/// Number 1 (11 digits)
		/// </summary>
		public int FreeN1 { get { return this.GetInt32(48); } set { this.Set(48, value); } }
		/// <summary>
		/// Number 2 (11 digits)
		/// </summary>
		public int FreeN2 { get { return this.GetInt32(49); } set { this.Set(49, value); } }
		/// <summary>
		/// Number 3 (11 digits)
		/// </summary>
		public int FreeN3 { get { return this.GetInt32(50); } set { this.Set(50, value); } }
		/// <summary>
		/// Number 4 (11 digits)
		/// </summary>
		public int FreeN4 { get { return this.GetInt32(51); } set { this.Set(51, value); } }
		/// <summary>
		/// Number 5 (11 digits)
		/// </summary>
		public int FreeN5 { get { return this.GetInt32(52); } set { this.Set(52, value); } }
		/// <summary>
		/// Number 6 (11 digits)
		/// </summary>
		public int FreeN6 { get { return this.GetInt32(53); } set { this.Set(53, value); } }
		/// <summary>
		/// Number 7 (11 digits)
		/// </summary>
		public int FreeN7 { get { return this.GetInt32(54); } set { this.Set(54, value); } }
		/// <summary>
		/// Number 8 (11 digits)
		/// </summary>
		public int FreeN8 { get { return this.GetInt32(55); } set { this.Set(55, value); } }
		/// <summary>
		/// Number 9 (11 digits)
		/// </summary>
		public int FreeN9 { get { return this.GetInt32(56); } set { this.Set(56, value); } }
		/// <summary>
		/// Number 10 (11 digits)
		/// </summary>
		public int FreeN10 { get { return this.GetInt32(57); } set { this.Set(57, value); } }
		/// <summary>
		/// Date 1 (TT.MM.YYYY)
		/// </summary>
		public DateTime FreeD1 { get { return this.GetDate(58); } set { this.Set(58, value); } }
		/// <summary>
		/// Date 2 (TT.MM.YYYY)
		/// </summary>
		public DateTime FreeD2 { get { return this.GetDate(59); } set { this.Set(59, value); } }
		/// <summary>
		/// Date 3 (TT.MM.YYYY)
		/// </summary>
		public DateTime FreeD3 { get { return this.GetDate(60); } set { this.Set(60, value); } }
		/// <summary>
		/// Date 4 (TT.MM.YYYY)
		/// </summary>
		public DateTime FreeD4 { get { return this.GetDate(61); } set { this.Set(61, value); } }
		/// <summary>
		/// Date 5 (TT.MM.YYYY)
		/// </summary>
		public DateTime FreeD5 { get { return this.GetDate(62); } set { this.Set(62, value); } }
		/// <summary>
		/// Date 6 (TT.MM.YYYY)
		/// </summary>
		public DateTime FreeD6 { get { return this.GetDate(63); } set { this.Set(63, value); } }
		/// <summary>
		/// Date 7 (TT.MM.YYYY)
		/// </summary>
		public DateTime FreeD7 { get { return this.GetDate(64); } set { this.Set(64, value); } }
		/// <summary>
		/// Date 8 (TT.MM.YYYY)
		/// </summary>
		public DateTime FreeD8 { get { return this.GetDate(65); } set { this.Set(65, value); } }
		/// <summary>
		/// Date 9 (TT.MM.YYYY)
		/// </summary>
		public DateTime FreeD9 { get { return this.GetDate(66); } set { this.Set(66, value); } }
		/// <summary>
		/// Date 10 (TT.MM.YYYY)
		/// </summary>
		public DateTime FreeD10 { get { return this.GetDate(67); } set { this.Set(67, value); } }
		/// <summary>
		/// Flag 1<p/>
		/// (1 for yes, 0 for no)
		/// </summary>
		public bool FreeL1 { get { return this.GetBoolean(68); } set { this.Set(68, value); } }
		/// <summary>
		/// Flag 2<p/>
		/// (1 for yes, 0 for no)
		/// </summary>
		public bool FreeL2 { get { return this.GetBoolean(69); } set { this.Set(69, value); } }
		/// <summary>
		/// Flag 3<p/>
		/// (1 for yes, 0 for no)
		/// </summary>
		public bool FreeL3 { get { return this.GetBoolean(70); } set { this.Set(70, value); } }
		/// <summary>
		/// Flag 4<p/>
		/// (1 for yes, 0 for no)
		/// </summary>
		public bool FreeL4 { get { return this.GetBoolean(71); } set { this.Set(71, value); } }
		/// <summary>
		/// Flag 5<p/>
		/// (1 for yes, 0 for no)
		/// </summary>
		public bool FreeL5 { get { return this.GetBoolean(72); } set { this.Set(72, value); } }
		/// <summary>
		/// Flag 6<p/>
		/// (1 for yes, 0 for no)
		/// </summary>
		public bool FreeL6 { get { return this.GetBoolean(73); } set { this.Set(73, value); } }
		/// <summary>
		/// Flag 7<p/>
		/// (1 for yes, 0 for no)
		/// </summary>
		public bool FreeL7 { get { return this.GetBoolean(74); } set { this.Set(74, value); } }
		/// <summary>
		/// Flag 8<p/>
		/// (1 for yes, 0 for no)
		/// </summary>
		public bool FreeL8 { get { return this.GetBoolean(75); } set { this.Set(75, value); } }
		/// <summary>
		/// Flag 9<p/>
		/// (1 for yes, 0 for no)
		/// </summary>
		public bool FreeL9 { get { return this.GetBoolean(76); } set { this.Set(76, value); } }
		/// <summary>
		/// Flag 10<p/>
		/// (1 for yes, 0 for no)
		/// </summary>
		public bool FreeL10 { get { return this.GetBoolean(77); } set { this.Set(77, value); } }
		/// <summary>
		/// Convertion 1 (confidential)
		/// </summary>
		public double FreeDec1 { get { return this.GetDouble(78); } set { this.Set(78, value); } }
		/// <summary>
		/// Convertion 2 (confidential)
		/// </summary>
		public double FreeDec2 { get { return this.GetDouble(79); } set { this.Set(79, value); } }
		/// <summary>
		/// Convertion 3 (confidential)
		/// </summary>
		public double FreeDec3 { get { return this.GetDouble(80); } set { this.Set(80, value); } }
		/// <summary>
		/// Convertion 4 (confidential)
		/// </summary>
		public double FreeDec4 { get { return this.GetDouble(81); } set { this.Set(81, value); } }
		/// <summary>
		/// Convertion 5 (confidential)
		/// </summary>
		public double FreeDec5 { get { return this.GetDouble(82); } set { this.Set(82, value); } }
		/// <summary>
		/// Convertion 6 (confidential)
		/// </summary>
		public double FreeDec6 { get { return this.GetDouble(83); } set { this.Set(83, value); } }
		/// <summary>
		/// Convertion 7 (confidential)
		/// </summary>
		public double FreeDec7 { get { return this.GetDouble(84); } set { this.Set(84, value); } }
		/// <summary>
		/// Convertion 8 (confidential)
		/// </summary>
		public double FreeDec8 { get { return this.GetDouble(85); } set { this.Set(85, value); } }
		/// <summary>
		/// Convertion 9 (confidential)
		/// </summary>
		public double FreeDec9 { get { return this.GetDouble(86); } set { this.Set(86, value); } }
		/// <summary>
		/// Convertion 10 (confidential)
		/// </summary>
		public double FreeDec10 { get { return this.GetDouble(87); } set { this.Set(87, value); } }
		/// <summary>
		/// Day (TT.MM.YYYY)
		/// </summary>
		public DateTime New { get { return this.GetDate(4010); } set { this.Set(4010, value); } }
		/// <summary>
		/// Day (TT.MM.YYYY)
		/// </summary>
		public DateTime Upd { get { return this.GetDate(4011); } set { this.Set(4011, value); } }
		public bool DelCd { get { return this.GetBoolean(4013); } set { this.Set(4013, value); } }
		/// <summary>
		/// Employee number
		/// </summary>
		public short Astnr { get { return this.GetInt16(4012); } set { this.Set(4012, value); } }
		public bool CmCd { get { return this.GetBoolean(4014); } set { this.Set(4014, value); } }
		/// <summary>
		/// Timestamp
		/// </summary>
		public TimeSpan NewTime { get { return this.GetTime(4015); } set { this.Set(4015, value); } }
		/// <summary>
		/// Timestamp
		/// </summary>
		public TimeSpan UpdTime { get { return this.GetTime(4016); } set { this.Set(4016, value); } }
	}
}
