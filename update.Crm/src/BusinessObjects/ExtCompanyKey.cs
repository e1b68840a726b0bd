namespace update.Crm.BusinessObjects {
    using System;
    using update;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Lib.Contracts.Services;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts;
    using update.Crm.Extensions;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("XF")]
    public class ExtCompanyKey : BusinessObjectBase {

        public ExtCompanyKey() 
			: base(BusinessObjectTools.GetInfoAreaService("XF")) { }

        public ExtCompanyKey(IServiceLocator services) 
			: this(BusinessObjectTools.GetInfoAreaService(services, "XF")) { }

        public ExtCompanyKey(IServiceLocator services, RecordId recordId) 
			: this(BusinessObjectTools.GetInfoAreaService(services, "XF"), recordId) { }

        public ExtCompanyKey(IInfoAreaService infoArea, string defaultsName=null) 
			: base(infoArea, defaultsName) { }

        public ExtCompanyKey(IInfoAreaService infoArea, RecordId recordId) 
			: base(infoArea, recordId) { }

        public ExtCompanyKey(IBusinessObject bo) : base(bo) { }

        public override IBusinessObject CreateInstance() { return new ExtCompanyKey(InfoArea); }

		public short CoGrp {
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}

		public int CoNo {
			get { return this.GetInt32(1); }
			set { this.Set(1, value); }
		}

		public string ExtSystem {
			get { return this.Get(2); }
			set { this.Set(2, value); }
		}

		public string ExtKey {
			get { return this.Get(3); }
			set { this.Set(3, value); }
		}

		public DateTime New {
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}

		public DateTime Upd {
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}

		public bool DelCd {
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}

		public short Astnr {
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}

		public bool CmCd {
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}

		public TimeSpan NewTime {
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}

		public TimeSpan UpdTime {
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}
    }
}
