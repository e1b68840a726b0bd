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
    [BusinessObject("00")]
    public partial class LanguageTable : BusinessObjectBase
    {
        public LanguageTable()
            : base(BusinessObjectTools.GetInfoAreaService("00"))
        {
        }

        public LanguageTable(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "00"))
        {
        }

        public LanguageTable(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "00"), recordId)
        {
        }

        public LanguageTable(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public LanguageTable(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public LanguageTable(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new LanguageTable(InfoArea);
        }
    }

    public partial class LanguageTable
    {
        public short LanguageNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        public string LangText
        {
            get { return this.Get(1); }
            set { this.Set(1, value); }
        }

        public string LangCat
        {
            get { return this.Get(2); }
            set { this.Set(2, value); }
        }

        public string Langmm
        {
            get { return this.Get(3); }
            set { this.Set(3, value); }
        }

        public bool CatalogueLang
        {
            get { return this.GetBoolean(4); }
            set { this.Set(4, value); }
        }

        public bool CatalogueBaseLang
        {
            get { return this.GetBoolean(5); }
            set { this.Set(5, value); }
        }

        public string Codepage
        {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }

        public string Font
        {
            get { return this.Get(7); }
            set { this.Set(7, value); }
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

        public short ParentLanguageNo
        {
            get { return this.GetInt16(13); }
            set { this.Set(13, value); }
        }

        public string ParentLanguageText
        {
            get { return this.Get(14); }
            set { this.Set(14, value); }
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
