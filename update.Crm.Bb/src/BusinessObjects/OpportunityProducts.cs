namespace update.Crm.Bb.BusinessObjects
{
  using System;
  using System.CodeDom.Compiler;
  using System.Diagnostics.CodeAnalysis;
  using update.Crm.Extensions;

  /// <summary>
  /// Class that implement OpportunityProducts business object.
  /// </summary>
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  [ExcludeFromCodeCoverage]
  [global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("Y5", Vertical = global::update.Lib.Contracts.VerticalType.Bb)]
  public class OpportunityProducts : global::update.Crm.BusinessObjects.OpportunityProducts
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="OpportunityProducts" /> class.
    /// </summary>
    public OpportunityProducts()
      : base(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("Y5"), (string)null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpportunityProducts" /> class.
    /// </summary>
    /// <param name="services">The service locator.</param>
    public OpportunityProducts(global::update.Lib.Contracts.Services.IServiceLocator services)
      : this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "Y5"), (string)null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpportunityProducts" /> class.
    /// </summary>
    /// <param name="services">The service locator.</param>
    /// <param name="recordId">The OpportunityProducts business object id.</param>
    public OpportunityProducts(global::update.Lib.Contracts.Services.IServiceLocator services, global::update.Crm.Contracts.RecordId recordId)
      : this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "Y5"), recordId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpportunityProducts" /> class.
    /// </summary>
    /// <param name="infoArea">The info area service.</param>
    /// <param name="defaultsName">Name of the defaults.</param>
    public OpportunityProducts(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null)
      : base(infoArea, defaultsName)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpportunityProducts" /> class.
    /// </summary>
    /// <param name="infoArea">The info area service.</param>
    /// <param name="recordId">The OpportunityProducts business object id.</param>
    public OpportunityProducts(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, global::update.Crm.Contracts.RecordId recordId)
      : base(infoArea, recordId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpportunityProducts" /> class.
    /// </summary>
    /// <param name="bo">The OpportunityProducts business object.</param>
    public OpportunityProducts(global::update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
      : base(bo)
    {
    }

    /// <summary>
    /// Creates a new instance of the business object.
    /// </summary>
    /// <returns>Instance of the business Object.</returns>
    public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
    {
        return new OpportunityProducts(this.InfoArea, (string)null);
    }

    /// <summary>
    /// Gets or sets the value of field ProdGrp.
    /// </summary>
    /// <value>Value of field ProdGrp.</value>
    public string ProdGrp
    {
      get { return this.Get(4); }
      set { this.Set(4, value); }
    }

    /// <summary>
    /// Gets or sets the value of field OfferProdValue.
    /// </summary>
    /// <value>Value of field OfferProdValue.</value>
    public double OfferProdValue
    {
      get { return this.GetDouble(12); }
      set { this.Set(12, value); }
    }

    /// <summary>
    /// Gets or sets the value of field OfferWtdProdValue.
    /// </summary>
    /// <value>Value of field OfferWtdProdValue.</value>
    public double OfferWtdProdValue
    {
      get { return this.GetDouble(13); }
      set { this.Set(13, value); }
    }
  }
}
