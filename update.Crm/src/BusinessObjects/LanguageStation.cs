namespace update.Crm.BusinessObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using Contracts;
    using Contracts.BusinessObjects;
    using Contracts.InfoAreaServices;
    using Extensions;
    using update.Lib.Contracts.Services;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("01")]
    public partial class LanguageStation : BusinessObjectBase
    {
        public LanguageStation()
            : base(BusinessObjectTools.GetInfoAreaService("01"))
        {
        }

        public LanguageStation(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "01"))
        {
        }

        public LanguageStation(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "01"), recordId)
        {
        }

        public LanguageStation(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public LanguageStation(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public LanguageStation(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new LanguageStation(InfoArea);
        }
    }

    public partial class LanguageStation
    {
        public short StatNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        public short SeqNo
        {
            get { return this.GetInt16(1); }
            set { this.Set(1, value); }
        }

        public string LangText
        {
            get { return this.Get(2); }
            set { this.Set(2, value); }
        }

        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    }
}
