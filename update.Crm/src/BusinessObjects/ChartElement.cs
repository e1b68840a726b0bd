namespace update.Crm.BusinessObjects
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.CodeDom.Compiler;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;
	using update.Crm.Contracts;
	using update.Lib.Contracts.Services;

	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObjectAttribute("D6")]
	public class ChartElement : BusinessObjectBase
	{
		public ChartElement() : base(BusinessObjectTools.GetInfoAreaService("D6")) { }
		public ChartElement(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "D6")) { }
		public ChartElement(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "D6"), recordId) { }
		public ChartElement(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
		public ChartElement(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
		public ChartElement(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo) { }

		public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			return new ChartElement(InfoArea);
		}

		public System.Int32 No
		{
			get
			{
				return GetInt32(0, 0);
			}
			set
			{
				Set(0, value);
			}
		}

		public System.Int32 PredecessorNo
		{
			get
			{
				return GetInt32(1, 0);
			}
			set
			{
				Set(1, value);
			}
		}

		public System.String Title
		{
			get
			{
				return Get(2);
			}
			set
			{
				Set(2, value);
			}
		}

		public System.String Description
		{
			get
			{
				return Get(3);
			}
			set
			{
				Set(3, value);
			}
		}

		public System.Boolean Optional
		{
			get
			{
				return GetBoolean(4);
			}
			set
			{
				Set(4, value);
			}
		}

		public System.Int32 Hierarchy
		{
			get
			{
				return GetInt32(5, 0);
			}
			set
			{
				Set(5, value);
			}
		}

		public System.String TableId
		{
			get
			{
				return Get(6);
			}
			set
			{
				Set(6, value);
			}
		}

		public System.String TableName
		{
			get
			{
				return Get(7);
			}
			set
			{
				Set(7, value);
			}
		}

		public System.Boolean Condition
		{
			get
			{
				return GetBoolean(8);
			}
			set
			{
				Set(8, value);
			}
		}

		public System.Int32 GroupByFieldNo
		{
			get
			{
				return GetInt32(9, 0);
			}
			set
			{
				Set(9, value);
			}
		}

		public System.String GroupByField
		{
			get
			{
				return Get(10);
			}
			set
			{
				Set(10, value);
			}
		}

		public System.Boolean VirtualElement
		{
			get
			{
				return GetBoolean(11);
			}
			set
			{
				Set(11, value);
			}
		}

		public System.String ElementType
		{
			get
			{
				return Get(12);
			}
			set
			{
				Set(12, value);
			}
		}

		public System.Int32 MaxRecords
		{
			get
			{
				return GetInt32(13, 0);
			}
			set
			{
				Set(13, value);
			}
		}

		public System.Int32 MinRecords
		{
			get
			{
				return GetInt32(14, 0);
			}
			set
			{
				Set(14, value);
			}
		}

		public System.Boolean TransparentElement
		{
			get
			{
				return GetBoolean(15);
			}
			set
			{
				Set(15, value);
			}
		}

		public System.String Data
		{
			get
			{
				return Get(16);
			}
			set
			{
				Set(16, value);
			}
		}

		public System.String FormatName
		{
			get
			{
				return Get(17);
			}
			set
			{
				Set(17, value);
			}
		}

		public System.Boolean Recursive
		{
			get
			{
				return GetBoolean(18);
			}
			set
			{
				Set(18, value);
			}
		}

		public System.Int32 MaxDepth
		{
			get
			{
				return GetInt32(19, 0);
			}
			set
			{
				Set(19, value);
			}
		}

		[BusinessObjectField("Clone")]
		public System.Boolean Clone_
		{
			get
			{
				return GetBoolean(20);
			}
			set
			{
				Set(20, value);
			}
		}

		public System.Int32 MaxClones
		{
			get
			{
				return GetInt32(21, 0);
			}
			set
			{
				Set(21, value);
			}
		}

		public System.String ChildData
		{
			get
			{
				return Get(22);
			}
			set
			{
				Set(22, value);
			}
		}

		public System.String ChildFormatName
		{
			get
			{
				return Get(23);
			}
			set
			{
				Set(23, value);
			}
		}

		public System.String NewProcess
		{
			get
			{
				return Get(24);
			}
			set
			{
				Set(24, value);
			}
		}

		public System.String NewProcessName
		{
			get
			{
				return Get(25);
			}
			set
			{
				Set(25, value);
			}
		}

		public System.String UpdProcess
		{
			get
			{
				return Get(26);
			}
			set
			{
				Set(26, value);
			}
		}

		public System.String UpdProcessName
		{
			get
			{
				return Get(27);
			}
			set
			{
				Set(27, value);
			}
		}

		public System.String TextNoData
		{
			get
			{
				return Get(28);
			}
			set
			{
				Set(28, value);
			}
		}

		public System.String TextNew
		{
			get
			{
				return Get(29);
			}
			set
			{
				Set(29, value);
			}
		}

		public System.String TextUpd
		{
			get
			{
				return Get(30);
			}
			set
			{
				Set(30, value);
			}
		}
		
	}
}
