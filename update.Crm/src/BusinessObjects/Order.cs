namespace update.Crm.BusinessObjects
{
	using System;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;
	using update.Crm.Schema;
	using update.Lib.Contracts.Services;
	
	/// <summary>
	/// Represents the &lt;see cref=&quot;InfoArea&quot;/&gt; information area.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	[global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("AU")]
	public class Order : BusinessObjectBase
	{
		/// <summary>
		/// Initializes a new instance of the &lt;see cref="Order"/&gt; class.
		/// </summary>
		public Order()
			: base(BusinessObjectTools.GetInfoAreaService("AU"))
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the &lt;see cref="Order"/&gt; class for the specified service locator.
		/// </summary>
		/// <param name="services">The service locator that provides access to the CRM services.</param>
		public Order(IServiceLocator services)
			: this(BusinessObjectTools.GetInfoAreaService(services, "AU"), default(string))
		{
		}

		/// <summary>
		/// Initializes a new instance of the &lt;see cref="Order"/&gt; class for the specified service locator and record identifier.
		/// </summary>
		/// <param name="services">The service locator that provides access to the CRM services.</param>
		/// <param name="recordId">The record identifier for the <see cref="Order"/>.</param>
		public Order(IServiceLocator services, RecordId recordId)
			: this(BusinessObjectTools.GetInfoAreaService(services, "AU"), recordId)
		{
		}

		/// <summary>
		/// Initializes a new instance of the &lt;see cref="Order"/&gt; class for the specified information area service and defaults.
		/// </summary>
		/// <param name="infoArea">The information area service for this <see cref="Order"/>.</param>
		/// <param name="defaultsName">The name of the defaults that should be applied or null.</param>
		public Order(IInfoAreaService infoArea, string defaultsName = default(string))
			: base(infoArea, defaultsName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the &lt;see cref="Order"/&gt; class for the specified information area service and record identifier.
		/// </summary>
		/// <param name="infoArea">The information area service for this <see cref="Order"/>.</param>
		/// <param name="recordId">The record identifier for the <see cref="Order"/>.</param>
		public Order(IInfoAreaService infoArea, RecordId recordId)
			: base(infoArea, recordId)
		{
		}

		/// <summary>
		/// Initializes a new instance of the &lt;see cref="Order"/&gt; class for the specified business object.
		/// </summary>
		/// <param name="bo">The business object to create the <see cref="Order"/> from.</param>
		public Order(IBusinessObject bo)
			: base(bo)
		{
		}

		/// <summary>
		/// Creates a new instance of the &lt;see cref="Order"/&gt; class.
		/// </summary>
		/// <returns></returns>
		public override IBusinessObject CreateInstance()
		{
			// The new instance shares this object's information area but gets no record identifier
			// and no defaults name, so it starts as an empty record of the same kind. It copies no
			// field values from this object.
			return new Order(this.InfoArea, default(string));
		}

		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;StatNo&quot;&gt;StatNo&lt;/see&gt;.
		/// </summary>
		public short StatNo
		{
			// Each getter uses the typed read that matches the property type, here Int16. Changing
			// the property type without changing the read call would no longer compile or would
			// convert the stored value.
			get { return this.GetInt16(OrderFieldIds.StatNo); }
			// Set resolves to the overload for the value's static type, so the stored type follows
			// the property type.
			set { this.Set(OrderFieldIds.StatNo, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;SeqNo&quot;&gt;SeqNo&lt;/see&gt;.
		/// </summary>
		public int SeqNo
		{
			// A 32-bit read. SeqNo and StatNo are separate fields with different widths: int here,
			// short above.
			get { return this.GetInt32(OrderFieldIds.SeqNo); }
			set { this.Set(OrderFieldIds.SeqNo, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;CustOrderNo&quot;&gt;CustOrderNo&lt;/see&gt;.
		/// </summary>
		public string CustOrderNo
		{
			get { return this.Get(OrderFieldIds.CustOrderNo); }
			set { this.Set(OrderFieldIds.CustOrderNo, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;RepID&quot;&gt;RepID&lt;/see&gt;.
		/// </summary>
		public int RepID
		{
			// RepID is numeric, while Rep holds a string value for the same record. Setting one
			// does not change the other here.
			get { return this.GetInt32(OrderFieldIds.RepID); }
			set { this.Set(OrderFieldIds.RepID, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;Currency&quot;&gt;Currency&lt;/see&gt;.
		/// </summary>
		public string Currency
		{
			// Currency reads field 4005 through a literal id rather than an OrderFieldIds member.
			// Changing OrderFieldIds will not move this property, so the getter and setter must be
			// kept on the same number by hand.
			get { return this.Get(4005); }
			// This must use the same id as the getter, or a written value would not be read back.
			set { this.Set(4005, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeK1&quot;&gt;FreeK1&lt;/see&gt;.
		/// </summary>
		public string FreeK1
		{
			get { return this.Get(OrderFieldIds.FreeK1); }
			set { this.Set(OrderFieldIds.FreeK1, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeK2&quot;&gt;FreeK2&lt;/see&gt;.
		/// </summary>
		public string FreeK2
		{
			get { return this.Get(OrderFieldIds.FreeK2); }
			set { this.Set(OrderFieldIds.FreeK2, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeK3&quot;&gt;FreeK3&lt;/see&gt;.
		/// </summary>
		public string FreeK3
		{
			get { return this.Get(OrderFieldIds.FreeK3); }
			set { this.Set(OrderFieldIds.FreeK3, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeC1&quot;&gt;FreeC1&lt;/see&gt;.
		/// </summary>
		public string FreeC1
		{
			get { return this.Get(OrderFieldIds.FreeC1); }
			set { this.Set(OrderFieldIds.FreeC1, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeC2&quot;&gt;FreeC2&lt;/see&gt;.
		/// </summary>
		public string FreeC2
		{
			get { return this.Get(OrderFieldIds.FreeC2); }
			set { this.Set(OrderFieldIds.FreeC2, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeC3&quot;&gt;FreeC3&lt;/see&gt;.
		/// </summary>
		public string FreeC3
		{
			get { return this.Get(OrderFieldIds.FreeC3); }
			set { this.Set(OrderFieldIds.FreeC3, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeN1&quot;&gt;FreeN1&lt;/see&gt;.
		/// </summary>
		public int FreeN1
		{
			get { return this.GetInt32(OrderFieldIds.FreeN1); }
			set { this.Set(OrderFieldIds.FreeN1, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeN2&quot;&gt;FreeN2&lt;/see&gt;.
		/// </summary>
		public int FreeN2
		{
			get { return this.GetInt32(OrderFieldIds.FreeN2); }
			set { this.Set(OrderFieldIds.FreeN2, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeN3&quot;&gt;FreeN3&lt;/see&gt;.
		/// </summary>
		public int FreeN3
		{
			get { return this.GetInt32(OrderFieldIds.FreeN3); }
			set { this.Set(OrderFieldIds.FreeN3, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeD1&quot;&gt;FreeD1&lt;/see&gt;.
		/// </summary>
		public System.DateTime FreeD1
		{
			// The free date fields return System.DateTime, a value type, so an empty field cannot
			// surface as null through this property.
			get { return this.GetDate(OrderFieldIds.FreeD1); }
			set { this.Set(OrderFieldIds.FreeD1, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeD2&quot;&gt;FreeD2&lt;/see&gt;.
		/// </summary>
		public System.DateTime FreeD2
		{
			get { return this.GetDate(OrderFieldIds.FreeD2); }
			set { this.Set(OrderFieldIds.FreeD2, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeD3&quot;&gt;FreeD3&lt;/see&gt;.
		/// </summary>
		public System.DateTime FreeD3
		{
			get { return this.GetDate(OrderFieldIds.FreeD3); }
			set { this.Set(OrderFieldIds.FreeD3, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeL1&quot;&gt;FreeL1&lt;/see&gt;.
		/// </summary>
		public bool FreeL1
		{
			// The free logical fields return bool, so an unset field cannot be told apart from
			// false through this property.
			get { return this.GetBoolean(OrderFieldIds.FreeL1); }
			set { this.Set(OrderFieldIds.FreeL1, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeL2&quot;&gt;FreeL2&lt;/see&gt;.
		/// </summary>
		public bool FreeL2
		{
			get { return this.GetBoolean(OrderFieldIds.FreeL2); }
			set { this.Set(OrderFieldIds.FreeL2, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeL3&quot;&gt;FreeL3&lt;/see&gt;.
		/// </summary>
		public bool FreeL3
		{
			get { return this.GetBoolean(OrderFieldIds.FreeL3); }
			set { this.Set(OrderFieldIds.FreeL3, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;New&quot;&gt;New&lt;/see&gt;.
		/// </summary>
		public System.DateTime New
		{
			// New, Upd, Astnr, DelCd, CmCd, NewTime and UpdTime address fields 4010 to 4016 by
			// literal ids. Keep each getter and setter pair on one id, and keep the ids distinct
			// from one another.
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;Upd&quot;&gt;Upd&lt;/see&gt;.
		/// </summary>
		public System.DateTime Upd
		{
			// Upd uses 4011, next to New on 4010. The matching time part is UpdTime on 4016, not
			// an adjacent id.
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;DelCd&quot;&gt;DelCd&lt;/see&gt;.
		/// </summary>
		public bool DelCd
		{
			// DelCd is field 4013, while Astnr takes 4012. The ids do not follow the order of the
			// properties in this file.
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;Astnr&quot;&gt;Astnr&lt;/see&gt;.
		/// </summary>
		public short Astnr
		{
			// The value is read as a 16-bit integer, so the field holds only values from -32768 to
			// 32767.
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;CmCd&quot;&gt;CmCd&lt;/see&gt;.
		/// </summary>
		public bool CmCd
		{
			// CmCd sits on 4014, between DelCd (4013) and NewTime (4015).
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeDec1&quot;&gt;FreeDec1&lt;/see&gt;.
		/// </summary>
		public double FreeDec1
		{
			// The free decimal fields are exposed as double, so values pass through binary
			// floating point and decimal fractions may not be stored exactly.
			get { return this.GetDouble(OrderFieldIds.FreeDec1); }
			set { this.Set(OrderFieldIds.FreeDec1, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeDec2&quot;&gt;FreeDec2&lt;/see&gt;.
		/// </summary>
		public double FreeDec2
		{
			get { return this.GetDouble(OrderFieldIds.FreeDec2); }
			set { this.Set(OrderFieldIds.FreeDec2, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeDec3&quot;&gt;FreeDec3&lt;/see&gt;.
		/// </summary>
		public double FreeDec3
		{
			get { return this.GetDouble(OrderFieldIds.FreeDec3); }
			set { this.Set(OrderFieldIds.FreeDec3, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeK4&quot;&gt;FreeK4&lt;/see&gt;.
		/// </summary>
		public string FreeK4
		{
			get { return this.Get(OrderFieldIds.FreeK4); }
			set { this.Set(OrderFieldIds.FreeK4, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeK5&quot;&gt;FreeK5&lt;/see&gt;.
		/// </summary>
		public string FreeK5
		{
			get { return this.Get(OrderFieldIds.FreeK5); }
			set { this.Set(OrderFieldIds.FreeK5, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeC4&quot;&gt;FreeC4&lt;/see&gt;.
		/// </summary>
		public string FreeC4
		{
			get { return this.Get(OrderFieldIds.FreeC4); }
			set { this.Set(OrderFieldIds.FreeC4, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeC5&quot;&gt;FreeC5&lt;/see&gt;.
		/// </summary>
		public string FreeC5
		{
			get { return this.Get(OrderFieldIds.FreeC5); }
			set { this.Set(OrderFieldIds.FreeC5, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeDec4&quot;&gt;FreeDec4&lt;/see&gt;.
		/// </summary>
		public double FreeDec4
		{
			get { return this.GetDouble(OrderFieldIds.FreeDec4); }
			set { this.Set(OrderFieldIds.FreeDec4, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;FreeDec5&quot;&gt;FreeDec5&lt;/see&gt;.
		/// </summary>
		public double FreeDec5
		{
			get { return this.GetDouble(OrderFieldIds.FreeDec5); }
			set { this.Set(OrderFieldIds.FreeDec5, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;CoGrp&quot;&gt;CoGrp&lt;/see&gt;.
		/// </summary>
		public short CoGrp
		{
			// CoGrp is read as a 16-bit integer and CoNo as a 32-bit integer. Keep these widths
			// when mapping company values.
			get { return this.GetInt16(OrderFieldIds.CoGrp); }
			set { this.Set(OrderFieldIds.CoGrp, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;CoNo&quot;&gt;CoNo&lt;/see&gt;.
		/// </summary>
		public int CoNo
		{
			get { return this.GetInt32(OrderFieldIds.CoNo); }
			set { this.Set(OrderFieldIds.CoNo, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;RepGrpID&quot;&gt;RepGrpID&lt;/see&gt;.
		/// </summary>
		public int RepGrpID
		{
			// RepGrpID is numeric, and RepGrp below holds a string value. These are independent
			// fields, and each setter writes only its own field.
			get { return this.GetInt32(OrderFieldIds.RepGrpID); }
			set { this.Set(OrderFieldIds.RepGrpID, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;Rep&quot;&gt;Rep&lt;/see&gt;.
		/// </summary>
		public string Rep
		{
			get { return this.Get(OrderFieldIds.Rep); }
			set { this.Set(OrderFieldIds.Rep, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;RepGrp&quot;&gt;RepGrp&lt;/see&gt;.
		/// </summary>
		public string RepGrp
		{
			get { return this.Get(OrderFieldIds.RepGrp); }
			set { this.Set(OrderFieldIds.RepGrp, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;NewTime&quot;&gt;NewTime&lt;/see&gt;.
		/// </summary>
		public System.TimeSpan NewTime
		{
			// NewTime keeps only the time of day on its own field, 4015, while the date lives on
			// New (4010). Reading both is needed to get a full timestamp.
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}
		
		/// <summary>
		/// Gets the value for field &lt;see cref=&quot;UpdTime&quot;&gt;UpdTime&lt;/see&gt;.
		/// </summary>
		public System.TimeSpan UpdTime
		{
			// UpdTime on 4016 is the time part that pairs with the Upd date on 4011.
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}
    }
}
