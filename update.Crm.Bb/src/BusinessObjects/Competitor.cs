namespace update.Crm.Bb.BusinessObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
      using update.Lib.Contracts;
      using update.Lib.Contracts.Services;
      using update.Crm.Contracts;
      using update.Crm.Contracts.BusinessObjects;
      using update.Crm.Contracts.InfoAreaServices;
      using update.Crm.Bb;

    /// <summary>
    /// Competitors
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("Y3", Vertical = VerticalType.CrmSales)]
    public class Competitor : update.Crm.BusinessObjects.Competitor
    {
          public Competitor()
            :base(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("Y3"), (string)null)
          {}
          public Competitor(update.Lib.Contracts.Services.IServiceLocator services)
            :this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "Y3"))
          {}
          public Competitor(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
            :this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "Y3"), recordId)
          {}
          public Competitor(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}
          public Competitor(IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : base(infoArea, recordId) {}

          public Competitor(IBusinessObject bo)
            : base(bo)
          {}

          /// <summary>Creates new instance using injected infoArea.</summary>
          public override IBusinessObject CreateInstance()
          {
               return new Competitor(this.InfoArea, null);
          }

        /// <summary>Product Group</summary>
        public string ProdGrp
        {
            get { return Get(38); }
            set { Set(38, value); }
        }


    }
}
