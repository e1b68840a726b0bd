using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
  #region Qualitätssicherung
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  #endregion
  [update.Crm.Contracts.BusinessObjects.BusinessObject("V4")]
  public class AgendaItem : update.Crm.BusinessObjects.BusinessObjectBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItem"/> class.
    /// </summary>
    public AgendaItem() : base(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("V4")) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItem"/> class.
    /// </summary>
    /// <param name="services">An update.Lib.Contracts.Services.IServiceLocator object.</param>
    public AgendaItem(update.Lib.Contracts.Services.IServiceLocator services) : this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "V4"), (string)null) { }
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItem"/> class.
    /// </summary>
    /// <param name="services">An update.Lib.Contracts.Services.IServiceLocator object.</param>
    /// <param name="recordId">Id der zu ladenden <see cref= "BusinessObjects.AgendaItem" />.</param>
    public AgendaItem(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "V4"), recordId) { }
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItem"/> class.
    /// </summary>
    /// <param name="infoArea">An <see cref="update.Crm.Contracts.InfoAreaServices.IInfoAreaService"/> object</param>
    /// <param name="defaultsName">Name der Default-Werte für neue Objekte (z.B. NEW=HEUTE)</param>
    public AgendaItem(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItem"/> class.
    /// </summary>
    /// <param name="infoArea">An <see cref="update.Crm.Contracts.InfoAreaServices.IInfoAreaService"/> object</param>
    /// <param name="recordId">Id der zu ladenden <see cref= "BusinessObjects.AgendaItem" />.</param>
    public AgendaItem(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : base(infoArea, recordId) { } 
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItem"/> class.
    /// </summary>
    /// <param name="bo">An exisiting <see cref= "BusinessObjects.AgendaItem" /> object</param>
    public AgendaItem(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo) {} 

    /// <summary>
    /// Erstellt eine neue, leere Instanz dieses Businessobjects.
    /// </summary>
    /// <returns>Returns a new Information area specific object instance.</returns>
    public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance() 
    { 
      return new AgendaItem(this.InfoArea); 
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.CompanyStatNo field.
    /// </summary>
    public short CompanyStatNo
    { 
      get { return this.GetInt16(0); }
      set { this.Set(0, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.CompanySeqNo field.
    /// </summary>
    public int CompanySeqNo
    { 
      get { return this.GetInt32(1, 0); }
      set { this.Set(1, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.PersonStatNo field.
    /// </summary>
    public short PersonStatNo
    { 
      get { return this.GetInt16(2); }
      set { this.Set(2, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.PersonSeqNo field.
    /// </summary>
    public int PersonSeqNo
    { 
      get { return this.GetInt32(3, 0); }
      set { this.Set(3, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.StatNo field.
    /// </summary>
    public short StatNo
    { 
      get { return this.GetInt16(4); }
      set { this.Set(4, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.SeqNo field.
    /// </summary>
    public int SeqNo
    { 
      get { return this.GetInt32(5, 0); }
      set { this.Set(5, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.CampaignStatNo field.
    /// </summary>
    public short CampaignStatNo
    { 
      get { return this.GetInt16(6); }
      set { this.Set(6, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.CampaignSeqNo field.
    /// </summary>
    public int CampaignSeqNo
    { 
      get { return this.GetInt32(7, 0); }
      set { this.Set(7, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.ActivityStatNo field.
    /// </summary>
    public short ActivityStatNo
    { 
      get { return this.GetInt16(8); }
      set { this.Set(8, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.ActivitySeqNo field.
    /// </summary>
    public int ActivitySeqNo
    { 
      get { return this.GetInt32(9, 0); }
      set { this.Set(9, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.TopicStatNo field.
    /// </summary>
    public short TopicStatNo
    { 
      get { return this.GetInt16(10); }
      set { this.Set(10, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.TopicSeqNo field.
    /// </summary>
    public int TopicSeqNo
    { 
      get { return this.GetInt32(11, 0); }
      set { this.Set(11, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Title field.
    /// </summary>
    public string Title
    { 
      get { return this.Get(12); }
      set { this.Set(12, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.AccomodationCompanyStatNo field.
    /// </summary>
    public short AccomodationCompanyStatNo
    { 
      get { return this.GetInt16(13); }
      set { this.Set(13, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.AccomodationCompanySeqNo field.
    /// </summary>
    public int AccomodationCompanySeqNo
    { 
      get { return this.GetInt32(14, 0); }
      set { this.Set(14, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Room field.
    /// </summary>
    public string Room
    { 
      get { return this.Get(15); }
      set { this.Set(15, value); }
    }


    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Currency field.
    /// </summary>
    public string Currency
    { 
      get { return this.Get(4005); }
      set { this.Set(4005, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Costs field.
    /// </summary>
    public double Costs
    { 
      get { return this.GetDouble(17); }
      set { this.Set(17, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.InvitationDate field.
    /// </summary>
    public System.DateTime InvitationDate
    { 
      get { return this.GetDate(18); }
      set { this.Set(18, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.ConfirmationDate field.
    /// </summary>
    public System.DateTime ConfirmationDate
    { 
      get { return this.GetDate(19); }
      set { this.Set(19, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Text field.
    /// </summary>
    public string Text
    { 
      get { return this.Get(20); }
      set { this.Set(20, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.StartDate field.
    /// </summary>
    public System.DateTime StartDate
    { 
      get { return this.GetDate(21); }
      set { this.Set(21, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.StartTime field.
    /// </summary>
    public System.TimeSpan StartTime
    { 
      get { return this.GetTime(22); }
      set { this.Set(22, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.EndDate field.
    /// </summary>
    public System.DateTime EndDate
    { 
      get { return this.GetDate(23); }
      set { this.Set(23, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.EndTime field.
    /// </summary>
    public System.TimeSpan EndTime
    { 
      get { return this.GetTime(24); }
      set { this.Set(24, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.TopicRating field.
    /// </summary>
    public double TopicRating
    { 
      get { return this.GetDouble(25); }
      set { this.Set(25, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.SpeechRating field.
    /// </summary>
    public double SpeechRating
    { 
      get { return this.GetDouble(26); }
      set { this.Set(26, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Fees field.
    /// </summary>
    public double Fees
    { 
      get { return this.GetDouble(27); }
      set { this.Set(27, value); }
    }


    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.TenantNo field.
    /// </summary>
    public int TenantNo
    { 
      get { return this.GetInt32(4003, 0); }
      set { this.Set(4003, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.TopicTitle field.
    /// </summary>
    public string TopicTitle
    { 
      get { return this.Get(29); }
      set { this.Set(29, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.TopicDescription field.
    /// </summary>
    public string TopicDescription
    { 
      get { return this.Get(30); }
      set { this.Set(30, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Company field.
    /// </summary>
    public string Company
    { 
      get { return this.Get(31); }
      set { this.Set(31, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Person field.
    /// </summary>
    public string Person
    { 
      get { return this.Get(32); }
      set { this.Set(32, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Campaign field.
    /// </summary>
    public string Campaign
    { 
      get { return this.Get(33); }
      set { this.Set(33, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Activity field.
    /// </summary>
    public string Activity
    { 
      get { return this.Get(34); }
      set { this.Set(34, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Topic field.
    /// </summary>
    public string Topic
    { 
      get { return this.Get(35); }
      set { this.Set(35, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.AccomodationCompany field.
    /// </summary>
    public string AccomodationCompany
    { 
      get { return this.Get(36); }
      set { this.Set(36, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Costs2C field.
    /// </summary>
    public string Costs2C
    { 
      get { return this.Get(37); }
      set { this.Set(37, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Fees2C field.
    /// </summary>
    public string Fees2C
    { 
      get { return this.Get(38); }
      set { this.Set(38, value); }
    }


    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.New field.
    /// </summary>
    public System.DateTime New
    { 
      get { return this.GetDate(4010); }
      set { this.Set(4010, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Upd field.
    /// </summary>
    public System.DateTime Upd
    { 
      get { return this.GetDate(4011); }
      set { this.Set(4011, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.DelCd field.
    /// </summary>
    public bool DelCd
    { 
      get { return this.GetBoolean(4013); }
      set { this.Set(4013, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Astnr field.
    /// </summary>
    public short Astnr
    { 
      get { return this.GetInt16(4012); }
      set { this.Set(4012, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.CmCd field.
    /// </summary>
    public bool CmCd
    { 
      get { return this.GetBoolean(4014); }
      set { this.Set(4014, value); }
    }


    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.TopicRatingAnonSum field.
    /// </summary>
    public double TopicRatingAnonSum
    { 
      get { return this.GetDouble(44); }
      set { this.Set(44, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.TopicRatingAnonCount field.
    /// </summary>
    public int TopicRatingAnonCount
    { 
      get { return this.GetInt32(45, 0); }
      set { this.Set(45, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.SpeechRatingAnonSum field.
    /// </summary>
    public double SpeechRatingAnonSum
    { 
      get { return this.GetDouble(46); }
      set { this.Set(46, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.SpeechRatingAnonCount field.
    /// </summary>
    public int SpeechRatingAnonCount
    { 
      get { return this.GetInt32(47, 0); }
      set { this.Set(47, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.CostsFees field.
    /// </summary>
    public double CostsFees
    { 
      get { return this.GetDouble(48); }
      set { this.Set(48, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.CostsForHospitality field.
    /// </summary>
    public double CostsForHospitality
    { 
      get { return this.GetDouble(49); }
      set { this.Set(49, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.CostsFees2C field.
    /// </summary>
    public string CostsFees2C
    { 
      get { return this.Get(50); }
      set { this.Set(50, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.CostsForHospitality2C field.
    /// </summary>
    public string CostsForHospitality2C
    { 
      get { return this.Get(51); }
      set { this.Set(51, value); }
    }


    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.EquipmentStatNo field.
    /// </summary>
    public short EquipmentStatNo
    { 
      get { return this.GetInt16(52); }
      set { this.Set(52, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.EquipmentSeqNo field.
    /// </summary>
    public int EquipmentSeqNo
    { 
      get { return this.GetInt32(53, 0); }
      set { this.Set(53, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.Equipment field.
    /// </summary>
    public string Equipment
    { 
      get { return this.Get(54); }
      set { this.Set(54, value); }
    }


    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.NewTime field.
    /// </summary>
    public System.TimeSpan NewTime
    { 
      get { return this.GetTime(4015); }
      set { this.Set(4015, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItem.UpdTime field.
    /// </summary>
    public System.TimeSpan UpdTime
    { 
      get { return this.GetTime(4016); }
      set { this.Set(4016, value); }
    }


  }
}
