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
	/// <para>Activities - Mailings</para>
	/// </summary>
	/// <remarks>
	/// <para>Summary description for Mailing.</para>
	/// <para>Info area: Activities - Mailings (BR)</para>
	/// </remarks>
	[ExcludeFromCodeCoverage]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[BusinessObject("BR", Vertical = update.Lib.Contracts.VerticalType.Energy)]
	public class Mailing : update.Crm.BusinessObjects.Mailing
	{
		/// <summary>
		/// Default constructor. Asks <see cref="BusinessObjectTools.GetInfoAreaService"/> to get an service interface for the info area.
		/// </summary>
		public Mailing() : base(BusinessObjectTools.GetInfoAreaService("BR"))
		{}

		/// <summary>
		/// Constructor for a new business object, using the service locator to find the correct service interface depended on logged in user etc.
		/// </summary>
		/// <param name="services">Service locator</param>
		public Mailing(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "BR"))
		{}

		/// <summary>
		/// Constructor fetching an existing business object, using the service locator to find the correct service interface depended on logged in user etc.
		/// </summary>
		public Mailing(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "BR"), recordId)
		{}

		/// <summary>
		/// Constructor for a new business object
		/// </summary>
		/// <param name="infoArea">Service interface for the info area</param>
		/// <param name="defaultsName">Default name for defaults</param>
		public Mailing(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{}

		/// <summary>
		/// Constructor fetching an existing business object.
		/// </summary>
		/// <param name="infoArea">Service interface for the info area</param>
		/// <param name="recordId">Id of object to fetch</param>
		public Mailing(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{}

		/// <summary>
		/// Casting constructor
		/// </summary>
		/// <param name="bo">BusinessObject to cast</param>
		public Mailing(IBusinessObject bo) : base(bo)
		{}

		/// <inheritdoc/>
		public override IBusinessObject CreateInstance()
		{
			return new Mailing(this.InfoArea);
		}

		/// <summary>
		/// <para>Activity Type</para>
		/// <para>Type = Status, min = 1, max = 30</para>
		/// </summary>
		public string ActivType
		{
			get { return Get(3); }
			set { Set(3, value); }
		}

		/// <summary>
		/// <para>Unit cost</para>
		/// <para>Type = Price, min = 18,7</para>
		/// </summary>
		public Double UnitCost
		{
			get { return this.GetDouble(10); }
			set { this.Set(10, value); }
		}
	}
}
