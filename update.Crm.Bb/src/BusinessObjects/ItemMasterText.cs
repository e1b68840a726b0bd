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
	/// <para>Item master text</para>
	/// </summary>
	/// <remarks>
	/// <para>Summary description for ItemMasterText.</para>
	/// <para>Info area: Item Text (AT)</para>
	/// </remarks>
	[ExcludeFromCodeCoverage]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[BusinessObject("AT", Vertical = update.Lib.Contracts.VerticalType.Energy)]
	public class ItemMasterText : update.Crm.BusinessObjects.ItemMasterText
	{
		/// <summary>
		/// Default constructor. Asks <see cref="BusinessObjectTools.GetInfoAreaService"/> to get an service interface for the info area.
		/// </summary>
		public ItemMasterText() : base(BusinessObjectTools.GetInfoAreaService("AT"))
		{}

		/// <summary>
		/// Constructor for a new business object, using the service locator to find the correct service interface depended on logged in user etc.
		/// </summary>
		/// <param name="services">Service locator</param>
		public ItemMasterText(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "AT"))
		{}

		/// <summary>
		/// Constructor fetching an existing business object, using the service locator to find the correct service interface depended on logged in user etc.
		/// </summary>
		public ItemMasterText(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "AT"), recordId)
		{}

		/// <summary>
		/// Constructor for a new business object
		/// </summary>
		/// <param name="infoArea">Service interface for the info area</param>
		/// <param name="defaultsName">Default name for defaults</param>
		public ItemMasterText(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{}

		/// <summary>
		/// Constructor fetching an existing business object.
		/// </summary>
		/// <param name="infoArea">Service interface for the info area</param>
		/// <param name="recordId">Id of object to fetch</param>
		public ItemMasterText(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{}

		/// <summary>
		/// Casting constructor
		/// </summary>
		/// <param name="bo">BusinessObject to cast</param>
		public ItemMasterText(IBusinessObject bo) : base(bo)
		{}

		/// <inheritdoc/>
		public override IBusinessObject CreateInstance()
		{
			return new ItemMasterText(this.InfoArea);
		}

		/// <summary>
		/// <para>Item no</para>
		/// <para>Type = String, min = 1, max = 20</para>
		/// <para>Relation: ItemMaster =&gt; AR <c>FORCED</c></para>
		/// </summary>
		public string ItemNo
		{
			get { return Get(0); }
			set { Set(0, value); }
		}
	}
}
