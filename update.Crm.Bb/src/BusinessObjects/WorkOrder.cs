using System.ComponentModel;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.BusinessObjects;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
namespace update.Crm.Bb.BusinessObjects
{
	/// <summary>
	/// WorkOrder
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObject("AF", Vertical = VerticalType.Bb)]
	public class WorkOrder : global::update.Crm.BusinessObjects.WorkOrder
	{
		/// <CodeAnalysis Message="This type implements several constructors because this is the behavior required by the appFramwork (i.e. the proper .ctor gets used in Visual Studio designers or the DataProvider module" Rule="ReviewUnusedParameters" Category="Microsoft.Design">
		public WorkOrder() : base(BusinessObjectTools.GetInfoAreaService("AF"))
		{
		}

		/// <summary>
		/// Looks up "AF" through the given locator, so the object uses that locator's services
		/// instead of the default ones.
		/// </summary>
		public WorkOrder(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "AF"))
		{
		}


		public WorkOrder(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "AF"), recordId)
		{
		}

		/// <CodeAnalysis Message="This type implements the (infoArea, defaultsName) .ctor because this is the one required by the appFramwork where the defaultsName will be passed as well" Rule="ReviewUnusedParameters" Category="Microsoft.Design">
		public WorkOrder(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}

		public WorkOrder(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}

		public WorkOrder(IBusinessObject bo) : base(bo)
		{
		}

		/// <summary>
		/// Creates an empty copy.</summary>
		/// <returns>A new empty instance of this type with the same InfoArea.</returns>
		public override IBusinessObject CreateInstance()
		{
			// Returns this subclass, not the base WorkOrder, so copies keep the ActivType
			// override.
			return new WorkOrder(InfoArea);
		}


		// Fields 


		public new string ActivType
		{
			// Hides the base ActivType with field 22 of "AF"; code holding a base WorkOrder
			// reference still reaches the base property, not this one.
			get { return Get(22); }
			set { Set(22, value); }
		}
	}
}
