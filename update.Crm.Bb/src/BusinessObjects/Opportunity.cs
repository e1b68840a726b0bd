namespace update.Crm.Bb.BusinessObjects
{
  using System;
  using System.CodeDom.Compiler;
  using System.Diagnostics.CodeAnalysis;
  using update.Crm.Extensions;

  /// <summary>
  /// Class that implement Opportunity business object.
  /// </summary>
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  [ExcludeFromCodeCoverage]
  [global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("Y1", Vertical = global::update.Lib.Contracts.VerticalType.Bb)]
  public class Opportunity : global::update.Crm.BusinessObjects.Opportunity
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Opportunity" /> class.
    /// </summary>
    public Opportunity()
      : base(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("Y1"), (string)null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Opportunity" /> class.
    /// </summary>
    /// <param name="services">The service locator.</param>
    public Opportunity(global::update.Lib.Contracts.Services.IServiceLocator services)
      : this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "Y1"), (string)null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Opportunity" /> class.
    /// </summary>
    /// <param name="services">The service locator.</param>
    /// <param name="recordId">The Opportunity business object id.</param>
    public Opportunity(global::update.Lib.Contracts.Services.IServiceLocator services, global::update.Crm.Contracts.RecordId recordId)
      : this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "Y1"), recordId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Opportunity" /> class.
    /// </summary>
    /// <param name="infoArea">The info area service.</param>
    /// <param name="defaultsName">Name of the defaults.</param>
    public Opportunity(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null)
      : base(infoArea, defaultsName)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Opportunity" /> class.
    /// </summary>
    /// <param name="infoArea">The info area service.</param>
    /// <param name="recordId">The Opportunity business object id.</param>
    public Opportunity(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, global::update.Crm.Contracts.RecordId recordId)
      : base(infoArea, recordId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Opportunity" /> class.
    /// </summary>
    /// <param name="bo">The Opportunity business object.</param>
    public Opportunity(global::update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
      : base(bo)
    {
    }

    /// <summary>
    /// Creates a new instance of the business object.
    /// </summary>
    /// <returns>Instance of the business Object.</returns>
    public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
    {
        return new Opportunity(this.InfoArea, (string)null);
    }

    /// <summary>
    /// Gets or sets the value of field OfferStatNo.
    /// </summary>
    /// <value>Value of field OfferStatNo.</value>
    public short OfferStatNo
    {
      get { return this.GetInt16(52); }
      set { this.Set(52, value); }
    }

    /// <summary>
    /// Gets or sets the value of field OfferSeqNo.
    /// </summary>
    /// <value>Value of field OfferSeqNo.</value>
    public int OfferSeqNo
    {
      get { return this.GetInt32(53); }
      set { this.Set(53, value); }
    }
  }
}
