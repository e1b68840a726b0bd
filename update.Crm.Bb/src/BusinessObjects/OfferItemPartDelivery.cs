namespace update.Crm.Bb.BusinessObjects
{
  using System;
  using System.CodeDom.Compiler;
  using System.Diagnostics.CodeAnalysis;
  using update.Crm.Extensions;

  /// <summary>
  /// Class that implement OfferItemPartDelivery business object.
  /// </summary>
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  [ExcludeFromCodeCoverage]
  [global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("AL", Vertical = global::update.Lib.Contracts.VerticalType.Bb)]
  public class OfferItemPartDelivery : global::update.Crm.BusinessObjects.BusinessObjectBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="OfferItemPartDelivery" /> class.
    /// </summary>
    public OfferItemPartDelivery()
      : base(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("AL"))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OfferItemPartDelivery" /> class.
    /// </summary>
    /// <param name="services">The service locator.</param>
    public OfferItemPartDelivery(global::update.Lib.Contracts.Services.IServiceLocator services)
      : this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "AL"), (string)null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OfferItemPartDelivery" /> class.
    /// </summary>
    /// <param name="services">The service locator.</param>
    /// <param name="recordId">The OfferItemPartDelivery business object id.</param>
    public OfferItemPartDelivery(global::update.Lib.Contracts.Services.IServiceLocator services, global::update.Crm.Contracts.RecordId recordId)
      : this(global::update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "AL"), recordId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OfferItemPartDelivery" /> class.
    /// </summary>
    /// <param name="infoArea">The info area service.</param>
    /// <param name="defaultsName">Name of the defaults.</param>
    public OfferItemPartDelivery(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null)
      : base(infoArea, defaultsName)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OfferItemPartDelivery" /> class.
    /// </summary>
    /// <param name="infoArea">The info area service.</param>
    /// <param name="recordId">The OfferItemPartDelivery business object id.</param>
    public OfferItemPartDelivery(global::update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, global::update.Crm.Contracts.RecordId recordId)
      : base(infoArea, recordId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OfferItemPartDelivery" /> class.
    /// </summary>
    /// <param name="bo">The OfferItemPartDelivery business object.</param>
    public OfferItemPartDelivery(global::update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
      : base(bo)
    {
    }

    /// <summary>
    /// Creates a new instance of the business object.
    /// </summary>
    /// <returns>Instance of the business Object.</returns>
    public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
    {
        return new OfferItemPartDelivery(this.InfoArea, (string)null);
    }

    /// <summary>
    /// Gets or sets the value of field CoGrp.
    /// </summary>
    /// <value>Value of field CoGrp.</value>
    public short CoGrp
    {
      get { return this.GetInt16(0); }
      set { this.Set(0, value); }
    }

    /// <summary>
    /// Gets or sets the value of field CoNo.
    /// </summary>
    /// <value>Value of field CoNo.</value>
    public int CoNo
    {
      get { return this.GetInt32(1); }
      set { this.Set(1, value); }
    }

    /// <summary>
    /// Gets or sets the value of field PeGrp.
    /// </summary>
    /// <value>Value of field PeGrp.</value>
    public short PeGrp
    {
      get { return this.GetInt16(2); }
      set { this.Set(2, value); }
    }

    /// <summary>
    /// Gets or sets the value of field PeNo.
    /// </summary>
    /// <value>Value of field PeNo.</value>
    public int PeNo
    {
      get { return this.GetInt32(3); }
      set { this.Set(3, value); }
    }

    /// <summary>
    /// Gets or sets the value of field OfferStatNo.
    /// </summary>
    /// <value>Value of field OfferStatNo.</value>
    public short OfferStatNo
    {
      get { return this.GetInt16(4); }
      set { this.Set(4, value); }
    }

    /// <summary>
    /// Gets or sets the value of field OfferSeqNo.
    /// </summary>
    /// <value>Value of field OfferSeqNo.</value>
    public int OfferSeqNo
    {
      get { return this.GetInt32(5); }
      set { this.Set(5, value); }
    }

    /// <summary>
    /// Gets or sets the value of field OfferItemSeqNo.
    /// </summary>
    /// <value>Value of field OfferItemSeqNo.</value>
    public int OfferItemSeqNo
    {
      get { return this.GetInt32(6); }
      set { this.Set(6, value); }
    }

    /// <summary>
    /// Gets or sets the value of field PosNo.
    /// </summary>
    /// <value>Value of field PosNo.</value>
    public int PosNo
    {
      get { return this.GetInt32(7); }
      set { this.Set(7, value); }
    }

    /// <summary>
    /// Gets or sets the value of field DeliveryDatePlanned.
    /// </summary>
    /// <value>Value of field DeliveryDatePlanned.</value>
    public DateTime DeliveryDatePlanned
    {
      get { return this.GetDate(8); }
      set { this.Set(8, value); }
    }

    /// <summary>
    /// Gets or sets the value of field Quantity.
    /// </summary>
    /// <value>Value of field Quantity.</value>
    public double Quantity
    {
      get { return this.GetDouble(9); }
      set { this.Set(9, value); }
    }

    /// <summary>
    /// Gets or sets the value of field QtyUnit.
    /// </summary>
    /// <value>Value of field QtyUnit.</value>
    public string QtyUnit
    {
      get { return this.Get(10); }
      set { this.Set(10, value); }
    }

    /// <summary>
    /// Gets or sets the value of field DeliveryDateCurrent.
    /// </summary>
    /// <value>Value of field DeliveryDateCurrent.</value>
    public DateTime DeliveryDateCurrent
    {
      get { return this.GetDate(11); }
      set { this.Set(11, value); }
    }

    /// <summary>
    /// Gets or sets the value of field DeliveryTime.
    /// </summary>
    /// <value>Value of field DeliveryTime.</value>
    public TimeSpan DeliveryTime
    {
      get { return this.GetTime(12); }
      set { this.Set(12, value); }
    }

    /// <summary>
    /// Gets or sets the value of field DeliveryQuantity.
    /// </summary>
    /// <value>Value of field DeliveryQuantity.</value>
    public double DeliveryQuantity
    {
      get { return this.GetDouble(13); }
      set { this.Set(13, value); }
    }

    /// <summary>
    /// Gets or sets the value of field MatchupStatus.
    /// </summary>
    /// <value>Value of field MatchupStatus.</value>
    public string MatchupStatus
    {
      get { return this.Get(14); }
      set { this.Set(14, value); }
    }

    /// <summary>
    /// Gets or sets the value of field MatchupDate.
    /// </summary>
    /// <value>Value of field MatchupDate.</value>
    public DateTime MatchupDate
    {
      get { return this.GetDate(15); }
      set { this.Set(15, value); }
    }

    /// <summary>
    /// Gets or sets the value of field MatchupTime.
    /// </summary>
    /// <value>Value of field MatchupTime.</value>
    public TimeSpan MatchupTime
    {
      get { return this.GetTime(16); }
      set { this.Set(16, value); }
    }

    /// <summary>
    /// Gets or sets the value of field MatchupMode.
    /// </summary>
    /// <value>Value of field MatchupMode.</value>
    public string MatchupMode
    {
      get { return this.Get(17); }
      set { this.Set(17, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeK1.
    /// </summary>
    /// <value>Value of field FreeK1.</value>
    public string FreeK1
    {
      get { return this.Get(18); }
      set { this.Set(18, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeK2.
    /// </summary>
    /// <value>Value of field FreeK2.</value>
    public string FreeK2
    {
      get { return this.Get(19); }
      set { this.Set(19, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeK3.
    /// </summary>
    /// <value>Value of field FreeK3.</value>
    public string FreeK3
    {
      get { return this.Get(20); }
      set { this.Set(20, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeK4.
    /// </summary>
    /// <value>Value of field FreeK4.</value>
    public string FreeK4
    {
      get { return this.Get(21); }
      set { this.Set(21, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeK5.
    /// </summary>
    /// <value>Value of field FreeK5.</value>
    public string FreeK5
    {
      get { return this.Get(22); }
      set { this.Set(22, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeC1.
    /// </summary>
    /// <value>Value of field FreeC1.</value>
    public string FreeC1
    {
      get { return this.Get(23); }
      set { this.Set(23, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeC2.
    /// </summary>
    /// <value>Value of field FreeC2.</value>
    public string FreeC2
    {
      get { return this.Get(24); }
      set { this.Set(24, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeC3.
    /// </summary>
    /// <value>Value of field FreeC3.</value>
    public string FreeC3
    {
      get { return this.Get(25); }
      set { this.Set(25, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeC4.
    /// </summary>
    /// <value>Value of field FreeC4.</value>
    public string FreeC4
    {
      get { return this.Get(26); }
      set { this.Set(26, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeC5.
    /// </summary>
    /// <value>Value of field FreeC5.</value>
    public string FreeC5
    {
      get { return this.Get(27); }
      set { this.Set(27, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeN1.
    /// </summary>
    /// <value>Value of field FreeN1.</value>
    public int FreeN1
    {
      get { return this.GetInt32(28); }
      set { this.Set(28, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeN2.
    /// </summary>
    /// <value>Value of field FreeN2.</value>
    public int FreeN2
    {
      get { return this.GetInt32(29); }
      set { this.Set(29, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeN3.
    /// </summary>
    /// <value>Value of field FreeN3.</value>
    public int FreeN3
    {
      get { return this.GetInt32(30); }
      set { this.Set(30, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeN4.
    /// </summary>
    /// <value>Value of field FreeN4.</value>
    public int FreeN4
    {
      get { return this.GetInt32(31); }
      set { this.Set(31, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeN5.
    /// </summary>
    /// <value>Value of field FreeN5.</value>
    public int FreeN5
    {
      get { return this.GetInt32(32); }
      set { this.Set(32, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeD1.
    /// </summary>
    /// <value>Value of field FreeD1.</value>
    public DateTime FreeD1
    {
      get { return this.GetDate(33); }
      set { this.Set(33, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeD2.
    /// </summary>
    /// <value>Value of field FreeD2.</value>
    public DateTime FreeD2
    {
      get { return this.GetDate(34); }
      set { this.Set(34, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeD3.
    /// </summary>
    /// <value>Value of field FreeD3.</value>
    public DateTime FreeD3
    {
      get { return this.GetDate(35); }
      set { this.Set(35, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeD4.
    /// </summary>
    /// <value>Value of field FreeD4.</value>
    public DateTime FreeD4
    {
      get { return this.GetDate(36); }
      set { this.Set(36, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeD5.
    /// </summary>
    /// <value>Value of field FreeD5.</value>
    public DateTime FreeD5
    {
      get { return this.GetDate(37); }
      set { this.Set(37, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeL1.
    /// </summary>
    /// <value>Value of field FreeL1.</value>
    public bool FreeL1
    {
      get { return this.GetBoolean(38); }
      set { this.Set(38, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeL2.
    /// </summary>
    /// <value>Value of field FreeL2.</value>
    public bool FreeL2
    {
      get { return this.GetBoolean(39); }
      set { this.Set(39, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeL3.
    /// </summary>
    /// <value>Value of field FreeL3.</value>
    public bool FreeL3
    {
      get { return this.GetBoolean(40); }
      set { this.Set(40, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeL4.
    /// </summary>
    /// <value>Value of field FreeL4.</value>
    public bool FreeL4
    {
      get { return this.GetBoolean(41); }
      set { this.Set(41, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeL5.
    /// </summary>
    /// <value>Value of field FreeL5.</value>
    public bool FreeL5
    {
      get { return this.GetBoolean(42); }
      set { this.Set(42, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeDec1.
    /// </summary>
    /// <value>Value of field FreeDec1.</value>
    public double FreeDec1
    {
      get { return this.GetDouble(43); }
      set { this.Set(43, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeDec2.
    /// </summary>
    /// <value>Value of field FreeDec2.</value>
    public double FreeDec2
    {
      get { return this.GetDouble(44); }
      set { this.Set(44, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeDec3.
    /// </summary>
    /// <value>Value of field FreeDec3.</value>
    public double FreeDec3
    {
      get { return this.GetDouble(45); }
      set { this.Set(45, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeDec4.
    /// </summary>
    /// <value>Value of field FreeDec4.</value>
    public double FreeDec4
    {
      get { return this.GetDouble(46); }
      set { this.Set(46, value); }
    }

    /// <summary>
    /// Gets or sets the value of field FreeDec5.
    /// </summary>
    /// <value>Value of field FreeDec5.</value>
    public double FreeDec5
    {
      get { return this.GetDouble(47); }
      set { this.Set(47, value); }
    }

    /// <summary>
    /// Gets or sets the value of field New.
    /// </summary>
    /// <value>Value of field New.</value>
    public DateTime New
    {
      get { return this.GetDate(4010); }
      set { this.Set(4010, value); }
    }

    /// <summary>
    /// Gets or sets the value of field Upd.
    /// </summary>
    /// <value>Value of field Upd.</value>
    public DateTime Upd
    {
      get { return this.GetDate(4011); }
      set { this.Set(4011, value); }
    }

    /// <summary>
    /// Gets or sets the value of field DelCd.
    /// </summary>
    /// <value>Value of field DelCd.</value>
    public bool DelCd
    {
      get { return this.GetBoolean(4013); }
      set { this.Set(4013, value); }
    }

    /// <summary>
    /// Gets or sets the value of field Astnr.
    /// </summary>
    /// <value>Value of field Astnr.</value>
    public short Astnr
    {
      get { return this.GetInt16(4012); }
      set { this.Set(4012, value); }
    }

    /// <summary>
    /// Gets or sets the value of field CmCd.
    /// </summary>
    /// <value>Value of field CmCd.</value>
    public bool CmCd
    {
      get { return this.GetBoolean(4014); }
      set { this.Set(4014, value); }
    }

    /// <summary>
    /// Gets or sets the value of field OfferItemStatNo.
    /// </summary>
    /// <value>Value of field OfferItemStatNo.</value>
    public short OfferItemStatNo
    {
      get { return this.GetInt16(53); }
      set { this.Set(53, value); }
    }

    /// <summary>
    /// Gets or sets the value of field StatNo.
    /// </summary>
    /// <value>Value of field StatNo.</value>
    public short StatNo
    {
      get { return this.GetInt16(54); }
      set { this.Set(54, value); }
    }

    /// <summary>
    /// Gets or sets the value of field SeqNo.
    /// </summary>
    /// <value>Value of field SeqNo.</value>
    public int SeqNo
    {
      get { return this.GetInt32(55); }
      set { this.Set(55, value); }
    }

    /// <summary>
    /// Gets or sets the value of field NewTime.
    /// </summary>
    /// <value>Value of field NewTime.</value>
    public TimeSpan NewTime
    {
      get { return this.GetTime(4015); }
      set { this.Set(4015, value); }
    }

    /// <summary>
    /// Gets or sets the value of field UpdTime.
    /// </summary>
    /// <value>Value of field UpdTime.</value>
    public TimeSpan UpdTime
    {
      get { return this.GetTime(4016); }
      set { this.Set(4016, value); }
    }
  }
}
