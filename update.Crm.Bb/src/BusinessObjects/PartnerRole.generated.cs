namespace update.Crm.Bb.BusinessObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.BusinessObjects;
    using update.Crm.Extensions;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;

    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("RO", Vertical = VerticalType.BtoB)]
    public class PartnerRole : update.Crm.BusinessObjects.PartnerRole
    {
        public PartnerRole() : base(BusinessObjectTools.GetInfoAreaService(typeof(PartnerRole))) { }

        public PartnerRole(IServiceLocator services): this(BusinessObjectTools.GetInfoAreaService(services, typeof(PartnerRole))) { }

        public PartnerRole(IServiceLocator services, RecordId recordId): this(BusinessObjectTools.GetInfoAreaService(services, typeof(PartnerRole)), recordId) { }

        public PartnerRole(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

        public PartnerRole(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }

        public PartnerRole(IBusinessObject bo) : base(bo) { }

        public override IBusinessObject CreateInstance() { return new PartnerRole(InfoArea);}

        public string Qualification {
            get {
                return Get(21);
            }
            set {
                Set(21, value);
            }
        }
    }
}
