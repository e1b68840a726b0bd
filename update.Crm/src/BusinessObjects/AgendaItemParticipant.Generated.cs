using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
  #region Qualitätssicherung
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  #endregion
  [update.Crm.Contracts.BusinessObjects.BusinessObject("V5")]
  public class AgendaItemParticipant : update.Crm.BusinessObjects.BusinessObjectBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItemParticipant"/> class.
    /// </summary>
    public AgendaItemParticipant() : base(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("V5")) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItemParticipant"/> class.
    /// </summary>
    /// <param name="services">An update.Lib.Contracts.Services.IServiceLocator object.</param>
    public AgendaItemParticipant(update.Lib.Contracts.Services.IServiceLocator services) : this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "V5"), (string)null) { }
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItemParticipant"/> class.
    /// </summary>
    /// <param name="services">An update.Lib.Contracts.Services.IServiceLocator object.</param>
    /// <param name="recordId">Id der zu ladenden <see cref= "BusinessObjects.AgendaItemParticipant" />.</param>
    public AgendaItemParticipant(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "V5"), recordId) { }
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItemParticipant"/> class.
    /// </summary>
    /// <param name="infoArea">An <see cref="update.Crm.Contracts.InfoAreaServices.IInfoAreaService"/> object</param>
    /// <param name="defaultsName">Name der Default-Werte für neue Objekte (z.B. NEW=HEUTE)</param>
    public AgendaItemParticipant(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItemParticipant"/> class.
    /// </summary>
    /// <param name="infoArea">An <see cref="update.Crm.Contracts.InfoAreaServices.IInfoAreaService"/> object</param>
    /// <param name="recordId">Id der zu ladenden <see cref= "BusinessObjects.AgendaItemParticipant" />.</param>
    public AgendaItemParticipant(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : base(infoArea, recordId) { } 
    /// <summary>
    /// Initializes a new instance of the <see cref="BusinessObjects.AgendaItemParticipant"/> class.
    /// </summary>
    /// <param name="bo">An exisiting <see cref= "BusinessObjects.AgendaItemParticipant" /> object</param>
    public AgendaItemParticipant(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo) {} 

    /// <summary>
    /// Erstellt eine neue, leere Instanz dieses Businessobjects.
    /// </summary>
    /// <returns>Returns a new Information area specific object instance.</returns>
    public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance() 
    { 
      return new AgendaItemParticipant(this.InfoArea); 
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.EventParticipantStatNo field.
    /// </summary>
    public short EventParticipantStatNo
    { 
      get { return this.GetInt16(0); }
      set { this.Set(0, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.EventParticipantSeqNo field.
    /// </summary>
    public int EventParticipantSeqNo
    { 
      get { return this.GetInt32(1, 0); }
      set { this.Set(1, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.StatNo field.
    /// </summary>
    public short StatNo
    { 
      get { return this.GetInt16(2); }
      set { this.Set(2, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.SeqNo field.
    /// </summary>
    public int SeqNo
    { 
      get { return this.GetInt32(3, 0); }
      set { this.Set(3, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.AgendaItemStatNo field.
    /// </summary>
    public short AgendaItemStatNo
    { 
      get { return this.GetInt16(4); }
      set { this.Set(4, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.AgendaItemSeqNo field.
    /// </summary>
    public int AgendaItemSeqNo
    { 
      get { return this.GetInt32(5, 0); }
      set { this.Set(5, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.CampaignStatNo field.
    /// </summary>
    public short CampaignStatNo
    { 
      get { return this.GetInt16(6); }
      set { this.Set(6, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.CampaignSeqNo field.
    /// </summary>
    public int CampaignSeqNo
    { 
      get { return this.GetInt32(7, 0); }
      set { this.Set(7, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.ActivityStatNo field.
    /// </summary>
    public short ActivityStatNo
    { 
      get { return this.GetInt16(8); }
      set { this.Set(8, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.ActivitySeqNo field.
    /// </summary>
    public int ActivitySeqNo
    { 
      get { return this.GetInt32(9, 0); }
      set { this.Set(9, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.TopicRating field.
    /// </summary>
    public double TopicRating
    { 
      get { return this.GetDouble(10); }
      set { this.Set(10, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.SpeechRating field.
    /// </summary>
    public double SpeechRating
    { 
      get { return this.GetDouble(11); }
      set { this.Set(11, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.TenantNo field.
    /// </summary>
    public int TenantNo
    { 
      get { return this.GetInt32(4003, 0); }
      set { this.Set(4003, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.EventParticipant field.
    /// </summary>
    public string EventParticipant
    { 
      get { return this.Get(13); }
      set { this.Set(13, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.AgendaItem field.
    /// </summary>
    public string AgendaItem
    { 
      get { return this.Get(14); }
      set { this.Set(14, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.Campaign field.
    /// </summary>
    public string Campaign
    { 
      get { return this.Get(15); }
      set { this.Set(15, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.Activity field.
    /// </summary>
    public string Activity
    { 
      get { return this.Get(16); }
      set { this.Set(16, value); }
    }


    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.New field.
    /// </summary>
    public System.DateTime New
    { 
      get { return this.GetDate(4010); }
      set { this.Set(4010, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.Upd field.
    /// </summary>
    public System.DateTime Upd
    { 
      get { return this.GetDate(4011); }
      set { this.Set(4011, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.DelCd field.
    /// </summary>
    public bool DelCd
    { 
      get { return this.GetBoolean(4013); }
      set { this.Set(4013, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.Astnr field.
    /// </summary>
    public short Astnr
    { 
      get { return this.GetInt16(4012); }
      set { this.Set(4012, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.CmCd field.
    /// </summary>
    public bool CmCd
    { 
      get { return this.GetBoolean(4014); }
      set { this.Set(4014, value); }
    }


    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.NewTime field.
    /// </summary>
    public System.TimeSpan NewTime
    { 
      get { return this.GetTime(4015); }
      set { this.Set(4015, value); }
    }

    /// <summary>
    /// Gets or sets the value of the BusinessObjects.AgendaItemParticipant.UpdTime field.
    /// </summary>
    public System.TimeSpan UpdTime
    { 
      get { return this.GetTime(4016); }
      set { this.Set(4016, value); }
    }


  }
}
