using System;
using System.ComponentModel;
using System.Linq;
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
	/// WorkflowDesigner
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObject("Z1", Vertical = VerticalType.Bb)]
	public class WorkflowDesigner : BusinessObjectBase
	{
		/// <CodeAnalysis Message="This type implements several constructors because this is the behavior required by the appFramwork (i.e. the proper .ctor gets used in Visual Studio designers or the DataProvider module" Rule="ReviewUnusedParameters" Category="Microsoft.Design">
		public WorkflowDesigner() : base(BusinessObjectTools.GetInfoAreaService("Z1"))
		{
		}

		/// <summary>
		/// Resolves the "Z1" info area service from the given locator rather than the default one,
		/// then reuses the infoArea constructor.
		/// </summary>
		public WorkflowDesigner(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "Z1"))
		{
		}


		/// <summary>
		/// Binds the new object to an existing record id; the record is identified, not read here.
		/// </summary>
		public WorkflowDesigner(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "Z1"), recordId)
		{
		}

		/// <CodeAnalysis Message="This type implements the (infoArea, defaultsName) .ctor because this is the one required by the appFramwork where the defaultsName will be passed as well" Rule="ReviewUnusedParameters" Category="Microsoft.Design">
		public WorkflowDesigner(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}

		public WorkflowDesigner(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}

		public WorkflowDesigner(IBusinessObject bo) : base(bo)
		{
		}

		/// <summary>
		/// Creates an empty copy.</summary>
		/// <returns>A new empty instance of this type with the same InfoArea.</returns>
		public override IBusinessObject CreateInstance()
		{
			// Only the info area is carried over, so the copy has no record id and no field
			// values.
			return new WorkflowDesigner(InfoArea);
		}


		// Fields 


		/// <summary>
		/// "OP Category".
		/// </summary>
		public short StatNo
		{
			// Field numbers are positions in info area "Z1"; getter and setter must use the same
			// number or reads and writes go to different fields.
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}

		/// <summary>
		/// "OP Category Sequence No.".
		/// </summary>
		public int SeqNo
		{
			get { return this.GetInt32(1); }
			set { this.Set(1, value); }
		}

		/// <summary>
		/// "OP".
		/// </summary>
		public string OPType
		{
			get { return Get(2); }
			set { Set(2, value); }
		}

		/// <summary>
		/// "from".
		/// </summary>
		public DateTime Validfrom
		{
			get { return this.GetDate(3); }
			set { this.Set(3, value); }
		}

		/// <summary>
		/// "lines".
		/// </summary>
		public short Lines
		{
			get { return this.GetInt16(4); }
			set { this.Set(4, value); }
		}

		/// <summary>
		/// "Length".
		/// </summary>
		public int Length
		{
			get { return this.GetInt32(5); }
			set { this.Set(5, value); }
		}

		/// <summary>
		/// "New".
		/// </summary>
		public DateTime New
		{
			// The 4010–4016 numbers are shared system fields that also appear in the field-id
			// tables of other info areas.
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}

		/// <summary>
		/// "Upd".
		/// </summary>
		public DateTime Upd
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}

		/// <summary>
		/// "DelCd".
		/// </summary>
		public bool DelCd
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}

		/// <summary>
		/// "Astnr".
		/// </summary>
		public short Astnr
		{
			// Astnr is 4012 while DelCd is 4013, so the field numbers do not follow the property
			// order.
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}

		/// <summary>
		/// "CmCd".
		/// </summary>
		public bool CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}

		/// <summary>
		/// "New".
		/// </summary>
		public TimeSpan NewTime
		{
			// NewTime and UpdTime keep the time of day separately from the dates held in New and
			// Upd.
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}

		/// <summary>
		/// "Upd".
		/// </summary>
		public TimeSpan UpdTime
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}
	}
}
