#pragma warning disable 1591

namespace update.Crm.Bb.BusinessObjects {

	using System;
	using global::System.Collections.Generic;
	using update.Lib.Contracts.Services;
	using update.Lib.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.BusinessObjects;
	using update.Crm.Contracts;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator","8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("PE",Vertical=VerticalType.FragoWeb)]
	public class Human : update.Crm.BusinessObjects.Human {
		public Human():base(BusinessObjectTools.GetInfoAreaService("PE")) { }
		public Human(IServiceLocator services):this(BusinessObjectTools.GetInfoAreaService(services,"PE"),defaultsName:null) { }
		public Human(IServiceLocator services, RecordId recordId):this(BusinessObjectTools.GetInfoAreaService(services,"PE"),recordId) { }
		public Human(IInfoAreaService infoArea, string defaultsName = default(string)):base(infoArea,defaultsName:defaultsName){ }
		public Human(IInfoAreaService infoArea, RecordId recordId):base(infoArea,recordId){ }
		public Human(IBusinessObject bo) : base(bo) { }
		public override IBusinessObject CreateInstance() { return new Human(infoArea: this.InfoArea,defaultsName:null);}
		public String Salutation { 
			get { return base.Get(57); }
			set { base.Set(57,value); }
		}
		public String State { 
			get { return base.Get(58); }
			set { base.Set(58,value); }
		}
		public String HomeZip { 
			get { return base.Get(59); }
			set { base.Set(59,value); }
		}
		public String HomeCity { 
			get { return base.Get(60); }
			set { base.Set(60,value); }
		}
		public String HomeStreet { 
			get { return base.Get(61); }
			set { base.Set(61,value); }
		}
		public String HomeState { 
			get { return base.Get(62); }
			set { base.Set(62,value); }
		}
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("HomeE-mail")]
		public String HomeEmail { 
			get { return base.Get(63); }
			set { base.Set(63,value); }
		}
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator","8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("BT",Vertical=VerticalType.FragoWeb)]
	public class IndustryTable : update.Crm.BusinessObjects.BusinessObjectBase {
		public IndustryTable():base(BusinessObjectTools.GetInfoAreaService("BT")) { }
		public IndustryTable(IServiceLocator services):this(BusinessObjectTools.GetInfoAreaService(services,"BT"),defaultsName:null) { }
		public IndustryTable(IServiceLocator services, RecordId recordId):this(BusinessObjectTools.GetInfoAreaService(services,"BT"),recordId) { }
		public IndustryTable(IInfoAreaService infoArea, string defaultsName = default(string)):base(infoArea,defaultsName){ }
		public IndustryTable(IInfoAreaService infoArea, RecordId recordId):base(infoArea,recordId){ }
		public IndustryTable(IBusinessObject bo) : base(bo) { }
		public override IBusinessObject CreateInstance() { return new IndustryTable(infoArea: this.InfoArea,defaultsName:null);}
		public String Group { 
			get { return base.Get(0); }
			set { base.Set(0,value); }
		}
		public int No { 
			get { return this.GetInt32(1); }
			set { this.Set(1,value); }
		}
		public String Sector { 
			get { return base.Get(2); }
			set { base.Set(2,value); }
		}
		public String SelectField { 
			get { return base.Get(3); }
			set { base.Set(3,value); }
		}
		public DateTime New { 
			get { return this.GetDate(4010); }
			set { this.Set(4010,value); }
		}
		public DateTime Upd { 
			get { return this.GetDate(4011); }
			set { this.Set(4011,value); }
		}
		public bool DelCd { 
			get { return this.GetBoolean(4013); }
			set { this.Set(4013,value); }
		}
		public Int16 Astnr { 
			get { return this.GetInt16(4012); }
			set { this.Set(4012,value); }
		}
		public bool CmCd { 
			get { return this.GetBoolean(4014); }
			set { this.Set(4014,value); }
		}
		public TimeSpan NewTime { 
			get { return this.GetTime(4015); }
			set { this.Set(4015,value); }
		}
		public TimeSpan UpdTime { 
			get { return this.GetTime(4016); }
			set { this.Set(4016,value); }
		}
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator","8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("X1",Vertical=VerticalType.FragoWeb)]
	public class Info1 : update.Crm.BusinessObjects.Info1 {
		public Info1():base(BusinessObjectTools.GetInfoAreaService("X1")) { }
		public Info1(IServiceLocator services):this(BusinessObjectTools.GetInfoAreaService(services,"X1"),defaultsName:null) { }
		public Info1(IServiceLocator services, RecordId recordId):this(BusinessObjectTools.GetInfoAreaService(services,"X1"),recordId) { }
		public Info1(IInfoAreaService infoArea, string defaultsName = default(string)):base(infoArea,defaultsName:defaultsName){ }
		public Info1(IInfoAreaService infoArea, RecordId recordId):base(infoArea,recordId){ }
		public Info1(IBusinessObject bo) : base(bo) { }
		public override IBusinessObject CreateInstance() { return new Info1(infoArea: this.InfoArea,defaultsName:null);}
		public Int16 ProjectsStatNo { 
			get { return this.GetInt16(61); }
			set { this.Set(61,value); }
		}
		public int ProjectsSeqNo { 
			get { return this.GetInt32(62); }
			set { this.Set(62,value); }
		}
		public String Project { 
			get { return base.Get(63); }
			set { base.Set(63,value); }
		}
	}
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator","8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("X2",Vertical=VerticalType.FragoWeb)]
	public class Info2 : update.Crm.BusinessObjects.Info2 {
		public Info2():base(BusinessObjectTools.GetInfoAreaService("X2")) { }
		public Info2(IServiceLocator services):this(BusinessObjectTools.GetInfoAreaService(services,"X2"),defaultsName:null) { }
		public Info2(IServiceLocator services, RecordId recordId):this(BusinessObjectTools.GetInfoAreaService(services,"X2"),recordId) { }
		public Info2(IInfoAreaService infoArea, string defaultsName = default(string)):base(infoArea,defaultsName:defaultsName){ }
		public Info2(IInfoAreaService infoArea, RecordId recordId):base(infoArea,recordId){ }
		public Info2(IBusinessObject bo) : base(bo) { }
		public override IBusinessObject CreateInstance() { return new Info2(infoArea: this.InfoArea,defaultsName:null);}
		public String Department { 
			get { return base.Get(61); }
			set { base.Set(61,value); }
		}
		public String ProdGrp { 
			get { return base.Get(62); }
			set { base.Set(62,value); }
		}
		public Int16 ProjectsStatNo { 
			get { return this.GetInt16(63); }
			set { this.Set(63,value); }
		}
		public int ProjectsSeqNo { 
			get { return this.GetInt32(64); }
			set { this.Set(64,value); }
		}
		public String Project { 
			get { return base.Get(65); }
			set { base.Set(65,value); }
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator","8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("X3",Vertical=VerticalType.FragoWeb)]
	public class Info3 : update.Crm.BusinessObjects.Info3 {
		public Info3():base(BusinessObjectTools.GetInfoAreaService("X3")) { }
		public Info3(IServiceLocator services):this(BusinessObjectTools.GetInfoAreaService(services,"X3"),defaultsName:null) { }
		public Info3(IServiceLocator services, RecordId recordId):this(BusinessObjectTools.GetInfoAreaService(services,"X3"),recordId) { }
		public Info3(IInfoAreaService infoArea, string defaultsName = default(string)):base(infoArea,defaultsName:defaultsName){ }
		public Info3(IInfoAreaService infoArea, RecordId recordId):base(infoArea,recordId){ }
		public Info3(IBusinessObject bo) : base(bo) { }
		public override IBusinessObject CreateInstance() { return new Info3(infoArea: this.InfoArea,defaultsName:null);}

		public Int16 ProjectsStatNo { 
			get { return this.GetInt16(96); }
			set { this.Set(96,value); }
		}
		public int ProjectsSeqNo { 
			get { return this.GetInt32(97); }
			set { this.Set(97,value); }
		}
		public String Project { 
			get { return base.Get(98); }
			set { base.Set(98,value); }
		}
	}
}
