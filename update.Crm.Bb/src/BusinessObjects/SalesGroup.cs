using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.Bb.BusinessObjects
{
	/// <summary>
	/// Sales group
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("SB", Vertical = update.Lib.Contracts.VerticalType.Bb)]
	public class SalesGroup : update.Crm.BusinessObjects.SalesGroup
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SalesGroup() : base(BusinessObjectTools.GetInfoAreaService("SB"))
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="services">Services</param>
		public SalesGroup(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "SB"))
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="services">Services</param>
		/// <param name="recordId">Record identifier</param>
		public SalesGroup(IServiceLocator services, global::update.Crm.Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "SB"), recordId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="infoArea">InfoArea service instance</param>
		/// <param name="defaultsName">Defaults sheet name (optional)</param>
		public SalesGroup(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="infoArea">InfoArea service instance</param>
		/// <param name="recordId">Record identifier</param>
		public SalesGroup(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="bo">Business object instance</param>
		public SalesGroup(IBusinessObject bo) : base(bo)
		{
		}

		/// <summary>
		/// Creates a new instance of the business object
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new SalesGroup(this.InfoArea);
		}

		/// <summary>
		/// Gets or sets the 'Department'-field.
		/// </summary>
        public string Department
        {
		    get { return this.Get(0); }
		    set { this.Set(0, value); }
        }

		/// <summary>
		/// Gets or sets the 'Product group'-field.
		/// </summary>
        public string ProdGrp
        {
		    get { return this.Get(1); }
		    set { this.Set(1, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 1 ID'-field.
		/// </summary>
        public int Rep1ID
        {
		    get { return this.GetInt32(2); }
		    set {  this.Set(2, value); }
        }

		/// <summary>
		/// Gets or sets the 'Order intake person inc.'-field.
		/// </summary>
		[BusinessObjectFieldAttribute("SG-SerNo")]
        public int SGSerNo
        {
		    get { return this.GetInt32(5); }
		    set {  this.Set(5, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sales area'-field.
		/// </summary>
        public string DistrArea
        {
		    get { return this.Get(8); }
		    set { this.Set(8, value); }
        }

		/// <summary>
		/// Gets or sets the '"GA" flag'-field.
		/// </summary>
        public string GenAgreement
        {
		    get { return this.Get(11); }
		    set { this.Set(11, value); }
        }

		/// <summary>
		/// Gets or sets the 'Reason codes'-field.
		/// </summary>
        public string Reason
        {
		    get { return this.Get(12); }
		    set { this.Set(12, value); }
        }

		/// <summary>
		/// Gets or sets the 'Local day from'-field.
		/// </summary>
        public DateTime LvDatefr
        {
		    get { return this.GetDate(24); }
		    set {  this.Set(24, value); }
        }

		/// <summary>
		/// Gets or sets the 'Local day to'-field.
		/// </summary>
        public DateTime LvDateto
        {
		    get { return this.GetDate(25); }
		    set {  this.Set(25, value); }
        }

		/// <summary>
		/// Gets or sets the 'Local time from'-field.
		/// </summary>
        public DateTime LtDatefr
        {
		    get { return this.GetDate(26); }
		    set {  this.Set(26, value); }
        }

		/// <summary>
		/// Gets or sets the 'Local time to'-field.
		/// </summary>
        public DateTime LtDateto
        {
		    get { return this.GetDate(27); }
		    set {  this.Set(27, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 3 ID'-field.
		/// </summary>
        public int Rep3ID
        {
		    get { return this.GetInt32(55); }
		    set {  this.Set(55, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 4 ID'-field.
		/// </summary>
        public int Rep4ID
        {
		    get { return this.GetInt32(56); }
		    set {  this.Set(56, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 5 ID'-field.
		/// </summary>
        public int Rep5ID
        {
		    get { return this.GetInt32(57); }
		    set {  this.Set(57, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 6 ID'-field.
		/// </summary>
        public int Rep6ID
        {
		    get { return this.GetInt32(58); }
		    set {  this.Set(58, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 7 ID'-field.
		/// </summary>
        public int Rep7ID
        {
		    get { return this.GetInt32(59); }
		    set {  this.Set(59, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 8 ID'-field.
		/// </summary>
        public int Rep8ID
        {
		    get { return this.GetInt32(60); }
		    set {  this.Set(60, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 9 ID'-field.
		/// </summary>
        public int Rep9ID
        {
		    get { return this.GetInt32(61); }
		    set {  this.Set(61, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 10 ID'-field.
		/// </summary>
        public int Rep10ID
        {
		    get { return this.GetInt32(62); }
		    set {  this.Set(62, value); }
        }

		/// <summary>
		/// Gets or sets the 'Document name'-field.
		/// </summary>
        public string Document
        {
		    get { return this.Get(63); }
		    set { this.Set(63, value); }
        }

		/// <summary>
		/// Gets or sets the 'Text name'-field.
		/// </summary>
        public string Text
        {
		    get { return this.Get(64); }
		    set { this.Set(64, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sector'-field.
		/// </summary>
        public string Sector
        {
		    get { return this.Get(65); }
		    set { this.Set(65, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sector 2'-field.
		/// </summary>
        public string Sector2
        {
		    get { return this.Get(66); }
		    set { this.Set(66, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sector 3'-field.
		/// </summary>
        public string Sector3
        {
		    get { return this.Get(67); }
		    set { this.Set(67, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sector 4'-field.
		/// </summary>
        public string Sector4
        {
		    get { return this.Get(68); }
		    set { this.Set(68, value); }
        }

		/// <summary>
		/// Gets or sets the 'Group in sector'-field.
		/// </summary>
        public string SecGr1
        {
		    get { return this.Get(69); }
		    set { this.Set(69, value); }
        }

		/// <summary>
		/// Gets or sets the 'Group in sector 2'-field.
		/// </summary>
        public string SecGr2
        {
		    get { return this.Get(70); }
		    set { this.Set(70, value); }
        }

		/// <summary>
		/// Gets or sets the 'Group in sector 3'-field.
		/// </summary>
        public string SecGr3
        {
		    get { return this.Get(71); }
		    set { this.Set(71, value); }
        }

		/// <summary>
		/// Gets or sets the 'Group in sector 4'-field.
		/// </summary>
        public string SecGr4
        {
		    get { return this.Get(72); }
		    set { this.Set(72, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sec.Gr.No.'-field.
		/// </summary>
        public int SecNo1
        {
		    get { return this.GetInt32(73); }
		    set {  this.Set(73, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sec.Gr.No. 2'-field.
		/// </summary>
        public int SecNo2
        {
		    get { return this.GetInt32(74); }
		    set {  this.Set(74, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sec.Gr.No. 3'-field.
		/// </summary>
        public int SecNo3
        {
		    get { return this.GetInt32(75); }
		    set {  this.Set(75, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sec.Gr.No. 4'-field.
		/// </summary>
        public int SecNo4
        {
		    get { return this.GetInt32(76); }
		    set {  this.Set(76, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sel.field 1'-field.
		/// </summary>
        public string SelField1
        {
		    get { return this.Get(77); }
		    set { this.Set(77, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sel.field 2'-field.
		/// </summary>
        public string SelField2
        {
		    get { return this.Get(78); }
		    set { this.Set(78, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sel.field 3'-field.
		/// </summary>
        public string SelField3
        {
		    get { return this.Get(79); }
		    set { this.Set(79, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sel.field 4'-field.
		/// </summary>
        public string SelField4
        {
		    get { return this.Get(80); }
		    set { this.Set(80, value); }
        }

		/// <summary>
		/// Gets or sets the 'TM Rep employee'-field.
		/// </summary>
        public int TMRepID
        {
		    get { return this.GetInt32(81); }
		    set {  this.Set(81, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 1 group'-field.
		/// </summary>
        public int Rep1GrpID
        {
		    get { return this.GetInt32(86); }
		    set {  this.Set(86, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 3 group'-field.
		/// </summary>
        public int Rep3GrpID
        {
		    get { return this.GetInt32(88); }
		    set {  this.Set(88, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 4 group'-field.
		/// </summary>
        public int Rep4GrpID
        {
		    get { return this.GetInt32(89); }
		    set {  this.Set(89, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 5 group'-field.
		/// </summary>
        public int Rep5GrpID
        {
		    get { return this.GetInt32(90); }
		    set {  this.Set(90, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 6 group'-field.
		/// </summary>
        public int Rep6GrpID
        {
		    get { return this.GetInt32(91); }
		    set {  this.Set(91, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 7 group'-field.
		/// </summary>
        public int Rep7GrpID
        {
		    get { return this.GetInt32(92); }
		    set {  this.Set(92, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 8 group'-field.
		/// </summary>
        public int Rep8GrpID
        {
		    get { return this.GetInt32(93); }
		    set {  this.Set(93, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 9 group'-field.
		/// </summary>
        public int Rep9GrpID
        {
		    get { return this.GetInt32(94); }
		    set {  this.Set(94, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 10 group'-field.
		/// </summary>
        public int Rep10GrpID
        {
		    get { return this.GetInt32(95); }
		    set {  this.Set(95, value); }
        }

		/// <summary>
		/// Gets or sets the 'TM Rep group'-field.
		/// </summary>
        public int TMRepGrpID
        {
		    get { return this.GetInt32(96); }
		    set {  this.Set(96, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 1 ID (added by replication)'-field.
		/// </summary>
        public string Rep1
        {
		    get { return this.Get(97); }
		    set { this.Set(97, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 3 ID (added by replication)'-field.
		/// </summary>
        public string Rep3
        {
		    get { return this.Get(99); }
		    set { this.Set(99, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 4 ID (added by replication)'-field.
		/// </summary>
        public string Rep4
        {
		    get { return this.Get(100); }
		    set { this.Set(100, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 5 ID (added by replication)'-field.
		/// </summary>
        public string Rep5
        {
		    get { return this.Get(101); }
		    set { this.Set(101, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 6 ID (added by replication)'-field.
		/// </summary>
        public string Rep6
        {
		    get { return this.Get(102); }
		    set { this.Set(102, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 7 ID (added by replication)'-field.
		/// </summary>
        public string Rep7
        {
		    get { return this.Get(103); }
		    set { this.Set(103, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 8 ID (added by replication)'-field.
		/// </summary>
        public string Rep8
        {
		    get { return this.Get(104); }
		    set { this.Set(104, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 9 ID (added by replication)'-field.
		/// </summary>
        public string Rep9
        {
		    get { return this.Get(105); }
		    set { this.Set(105, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 10 ID (added by replication)'-field.
		/// </summary>
        public string Rep10
        {
		    get { return this.Get(106); }
		    set { this.Set(106, value); }
        }

		/// <summary>
		/// Gets or sets the 'TM Rep (added by replication)'-field.
		/// </summary>
        public string TMRep
        {
		    get { return this.Get(107); }
		    set { this.Set(107, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 1 group (added by replication)'-field.
		/// </summary>
        public string Rep1Grp
        {
		    get { return this.Get(108); }
		    set { this.Set(108, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 3 group (added by replication)'-field.
		/// </summary>
        public string Rep3Grp
        {
		    get { return this.Get(110); }
		    set { this.Set(110, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 4 group (added by replication)'-field.
		/// </summary>
        public string Rep4Grp
        {
		    get { return this.Get(111); }
		    set { this.Set(111, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 5 group (added by replication)'-field.
		/// </summary>
        public string Rep5Grp
        {
		    get { return this.Get(112); }
		    set { this.Set(112, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 6 group (added by replication)'-field.
		/// </summary>
        public string Rep6Grp
        {
		    get { return this.Get(113); }
		    set { this.Set(113, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 7 group (added by replication)'-field.
		/// </summary>
        public string Rep7Grp
        {
		    get { return this.Get(114); }
		    set { this.Set(114, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 8 group (added by replication)'-field.
		/// </summary>
        public string Rep8Grp
        {
		    get { return this.Get(115); }
		    set { this.Set(115, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 9 group (added by replication)'-field.
		/// </summary>
        public string Rep9Grp
        {
		    get { return this.Get(116); }
		    set { this.Set(116, value); }
        }

		/// <summary>
		/// Gets or sets the 'Rep 10 group (added by replication)'-field.
		/// </summary>
        public string Rep10Grp
        {
		    get { return this.Get(117); }
		    set { this.Set(117, value); }
        }

		/// <summary>
		/// Gets or sets the 'TM Rep group (added by replication)'-field.
		/// </summary>
        public string TMRepGrp
        {
		    get { return this.Get(118); }
		    set { this.Set(118, value); }
        }

		/// <summary>
		/// Gets or sets the 'SalesCycleStatus'-field.
		/// </summary>
        public short SD_SalesSectorStatNo
        {
		    get { return this.GetInt16(127); }
		    set {  this.Set(127, value); }
        }

		/// <summary>
		/// Gets or sets the 'SalesCycleSeqNo'-field.
		/// </summary>
        public int SD_SalesSectorSeqNo
        {
		    get { return this.GetInt32(128); }
		    set {  this.Set(128, value); }
        }

		/// <summary>
		/// Gets or sets the 'Sales territory'-field.
		/// </summary>
        public string SD_SalesSector
        {
		    get { return this.Get(136); }
		    set { this.Set(136, value); }
        }

	}
}
