using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Extensions;

namespace update.Crm.Bb.BusinessObjects
{
	/// <summary>
	/// <para>Leads - lead status</para>
	/// </summary>
	/// <remarks>
	/// <para>Summary description for LeadStatus.</para>
	/// <para>Info area: Leads - Lead status (PI)</para>
	/// </remarks>
	[ExcludeFromCodeCoverage]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[BusinessObject("PI", Vertical = update.Lib.Contracts.VerticalType.Energy)]
	public class LeadStatus : BusinessObjectBase
	{
		/// <summary>
		/// Default constructor. Asks <see cref="BusinessObjectTools.GetInfoAreaService"/> to get an service interface for the info area.
		/// </summary>
		public LeadStatus() : base(BusinessObjectTools.GetInfoAreaService("PI"))
		{}

		/// <summary>
		/// Constructor for a new business object, using the service locator to find the correct service interface depended on logged in user etc.
		/// </summary>
		/// <param name="services">Service locator</param>
		public LeadStatus(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "PI"))
		{}

		/// <summary>
		/// Constructor fetching an existing business object, using the service locator to find the correct service interface depended on logged in user etc.
		/// </summary>
		public LeadStatus(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "PI"), recordId)
		{}

		/// <summary>
		/// Constructor for a new business object
		/// </summary>
		/// <param name="infoArea">Service interface for the info area</param>
		/// <param name="defaultsName">Default name for defaults</param>
		public LeadStatus(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{}

		/// <summary>
		/// Constructor fetching an existing business object.
		/// </summary>
		/// <param name="infoArea">Service interface for the info area</param>
		/// <param name="recordId">Id of object to fetch</param>
		public LeadStatus(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{}

		/// <summary>
		/// Casting constructor
		/// </summary>
		/// <param name="bo">BusinessObject to cast</param>
		public LeadStatus(IBusinessObject bo) : base(bo)
		{}

		/// <inheritdoc/>
		public override IBusinessObject CreateInstance()
		{
			return new LeadStatus(this.InfoArea);
		}

		/// <summary>
		/// <para>Product Group modtaget</para>
		/// <para>Type = ProductGroup, min = 1, max = 4</para>
		/// <para>Relation: Lead =&gt; PI <c>FORCED</c></para>
		/// </summary>
		public string ProdGrp
		{
			get { return Get(0); }
			set { Set(0, value); }
		}

		/// <summary>
		/// <para>Dato</para>
		/// <para>Type = DateTime</para>
		/// <para>Relation: Lead =&gt; PI <c>FORCED</c></para>
		/// </summary>
		public DateTime Date
		{
			get { return this.GetDate(1); }
			set { this.Set(1, value); }
		}

		/// <summary>
		/// <para>Lead Status</para>
		/// <para>Type = LeadStatus, min = 1, max = 20</para>
		/// </summary>
		[BusinessObjectField("LeadStatus")]
		public string LeadStatus_
		{
			get { return Get(2); }
			set { Set(2, value); }
		}

		/// <summary>
		/// <para>Årsag</para>
		/// <para>Type = String, min = 1, max = 80</para>
		/// </summary>
		public string Reason
		{
			get { return Get(3); }
			set { Set(3, value); }
		}

		/// <summary>
		/// <para>Antal dage</para>
		/// <para>Type = Integer, min = 2</para>
		/// </summary>
		public Int16 NoDays
		{
			get { return this.GetInt16(4); }
			set { this.Set(4, value); }
		}

		/// <summary>
		/// <para>Supporter</para>
		/// <para>Type = Supporter, min = 2</para>
		/// </summary>
		public Int32 SupporterID
		{
			get { return this.GetInt32(5); }
			set { this.Set(5, value); }
		}

		/// <summary>
		/// <para>ABC hast. ændret</para>
		/// <para>Type = LeadABC, min = 1, max = 10</para>
		/// </summary>
		public string ABC
		{
			get { return Get(6); }
			set { Set(6, value); }
		}

		/// <summary>
		/// <para>Sælger</para>
		/// <para>Type = Rep, min = 2</para>
		/// </summary>
		public Int32 RepID
		{
			get { return this.GetInt32(7); }
			set { this.Set(7, value); }
		}

		/// <summary>
		/// <para>Date created</para>
		/// <para>Type = DateTime</para>
		/// </summary>
		public DateTime New
		{
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}

		/// <summary>
		/// <para>Date modified</para>
		/// <para>Type = DateTime</para>
		/// </summary>
		public DateTime Upd
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}

		/// <summary>
		/// <para>Deleted</para>
		/// <para>Type = Bool</para>
		/// </summary>
		public Boolean DelCd
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}

		/// <summary>
		/// <para>User which recorded the note</para>
		/// <para>Type = Integer</para>
		/// </summary>
		public Int16 Astnr
		{
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}

		/// <summary>
		/// <para>Completed</para>
		/// <para>Type = Bool</para>
		/// </summary>
		public Boolean CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}

		/// <summary>
		/// <para>Company groupID</para>
		/// <para>Type = Integer</para>
		/// <para>Relation: Organisation =&gt; CO <c>FORCED</c></para>
		/// </summary>
		public Int16 CoGrp
		{
			get { return this.GetInt16(13); }
			set { this.Set(13, value); }
		}

		/// <summary>
		/// <para>Company ID</para>
		/// <para>Type = Integer, min = 6</para>
		/// <para>Relation: Organisation =&gt; CO <c>FORCED</c></para>
		/// </summary>
		public Int32 CoNo
		{
			get { return this.GetInt32(14); }
			set { this.Set(14, value); }
		}

		/// <summary>
		/// <para>Person group ID</para>
		/// <para>Type = Integer</para>
		/// <para>Relation: Person =&gt; PE <c>FORCED</c></para>
		/// </summary>
		public Int16 PeGrp
		{
			get { return this.GetInt16(15); }
			set { this.Set(15, value); }
		}

		/// <summary>
		/// <para>Person ID</para>
		/// <para>Type = Integer, min = 6</para>
		/// <para>Relation: Person =&gt; PE <c>FORCED</c></para>
		/// </summary>
		public Int32 PeNo
		{
			get { return this.GetInt32(16); }
			set { this.Set(16, value); }
		}

		/// <summary>
		/// <para>Supporter group ID</para>
		/// <para>Type = Integer</para>
		/// <para>Relation: Supporter group =&gt; SY <c>FORCED</c></para>
		/// </summary>
		public Int32 SupporterGrpID
		{
			get { return this.GetInt32(17, 0); }
			set { this.Set(17, value); }
		}

		/// <summary>
		/// <para>Rep. group ID</para>
		/// <para>Type = Integer, min = 3</para>
		/// <para>Relation: Rep. group =&gt; SY <c>FORCED</c></para>
		/// </summary>
		public Int32 RepGrpID
		{
			get { return this.GetInt32(18, 0); }
			set { this.Set(18, value); }
		}

		/// <summary>
		/// <para>Supporter</para>
		/// <para>Type = String, min = 1, max = 16</para>
		/// <para>Relation: Lead = PI / Supporter = SY, SupporterID =&gt; SY / SY_ID, SupporterGrpID =&gt; SY / Grp_ID <c>GUESSED (PI)</c></para>
		/// </summary>
		public string Supporter
		{
			get { return Get(19); }
			set { Set(19, value); }
		}

		/// <summary>
		/// <para>Rep.</para>
		/// <para>Type = String, min = 1, max = 16</para>
		/// <para>Relation: Lead = PI / Rep = SY, RepID =&gt; SY / SY_ID, RepGrpID =&gt; SY / Grp_ID <c>GUESSED (PI)</c></para>
		/// </summary>
		public string Rep
		{
			get { return Get(20); }
			set { Set(20, value); }
		}

		/// <summary>
		/// <para>Supporter group</para>
		/// <para>Type = String, min = 1, max = 16</para>
		/// <para>Relation: Lead = PI / SupporterGroup = SY, SupporterGrpID =&gt; SY / Grp_ID <c>GUESSED (PI)</c></para>
		/// </summary>
		public string SupporterGrp
		{
			get { return Get(21); }
			set { Set(21, value); }
		}

		/// <summary>
		/// <para>Rep. group</para>
		/// <para>Type = String, min = 1, max = 16</para>
		/// <para>Relation: Lead = PI / RepGroup = SY, RepGrpID =&gt; SY / Grp_ID <c>GUESSED (PI)</c></para>
		/// </summary>
		public string RepGrp
		{
			get { return Get(22); }
			set { Set(22, value); }
		}

		/// <summary>
		/// <para>Time created</para>
		/// <para>Type = Time</para>
		/// </summary>
		public TimeSpan NewTime
		{
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}

		/// <summary>
		/// <para>Time modified</para>
		/// <para>Type = Time</para>
		/// </summary>
		public TimeSpan UpdTime
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}
	}
}
