namespace update.Crm.BusinessObjects
{
  using System;
  using update.Crm.Schema;
  using update.Crm.Contracts;
  using update.Crm.Contracts.BusinessObjects;
  using update.Crm.Contracts.InfoAreaServices;
  using update.Crm.Extensions;
  using update.Lib;
  using update.Lib.Contracts;
  using update.Lib.Contracts.Services;
  using Schema = update.Crm.Schema;
  [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [BusinessObject("MA")]
  public class Contact : BusinessObjectBase
  {
    public Contact()
      : base(BusinessObjectTools.GetInfoAreaService("MA"))
    { }

    public Contact(update.Lib.Contracts.Services.IServiceLocator services)
      : this(BusinessObjectTools.GetInfoAreaService(services, "MA"), default(string))
    { }

    public Contact(update.Lib.Contracts.Services.IServiceLocator services, RecordId recordId)
      : this(BusinessObjectTools.GetInfoAreaService(services, "MA"), recordId)
    { }

    public Contact(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null)
      : base(infoArea, defaultsName)
    { }

    public Contact(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
      : base(infoArea, recordId)
    { }

    public Contact(update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
      : base(bo)
    { }

    public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
    {
      return new Contact(InfoArea);
    }
    [BusinessObjectField("Contact")]
    public string Contact_
    {
      get { return Get(ContactFieldIds.Contact); }
      set { Set(ContactFieldIds.Contact, value); }
    }

    public string Status
    {
      get { return Get(ContactFieldIds.Status); }
      set { Set(ContactFieldIds.Status, value); }
    }

    public DateTime Date
    {
      get { return GetDate(ContactFieldIds.Date); }
      set { Set(ContactFieldIds.Date, value); }
    }

    public TimeSpan Time
    {
      get { return GetTime(ContactFieldIds.Time); }
      set { Set(ContactFieldIds.Time, value); }
    }

    public short Duration
    {
      get { return GetInt16(ContactFieldIds.Duration); }
      set { Set(ContactFieldIds.Duration, value); }
    }

    public string Unit
    {
      get { return Get(ContactFieldIds.Unit); }
      set { Set(ContactFieldIds.Unit, value); }
    }

    public TimeSpan EndTime
    {
      get { return GetTime(ContactFieldIds.EndTime); }
      set { Set(ContactFieldIds.EndTime, value); }
    }

    public Double Costs
    {
      get { return GetDouble(ContactFieldIds.Costs); }
      set { Set(ContactFieldIds.Costs, value); }
    }

    public Int32 RepID
    {
      get { return GetInt32(ContactFieldIds.RepID, default(Int32)); }
      set { Set(ContactFieldIds.RepID, value); }
    }

    public Int32 RepGrpID
    {
      get { return GetInt32(ContactFieldIds.RepGrpID, default(Int32)); }
      set { Set(ContactFieldIds.RepGrpID, value); }
    }

    public Int32 ContactByID
    {
      get { return GetInt32(ContactFieldIds.ContactByID, default(Int32)); }
      set { Set(ContactFieldIds.ContactByID, value); }
    }

    public Int32 ContactByGrpID
    {
      get { return GetInt32(ContactFieldIds.ContactByGrpID, default(Int32)); }
      set { Set(ContactFieldIds.ContactByGrpID, value); }
    }

    public string ParticipantID
    {
      get { return Get(ContactFieldIds.ParticipantID); }
      set { Set(ContactFieldIds.ParticipantID, value); }
    }

    public string Result
    {
      get { return Get(ContactFieldIds.Result); }
      set { Set(ContactFieldIds.Result, value); }
    }

    public string Activity
    {
      get { return Get(ContactFieldIds.Activity); }
      set { Set(ContactFieldIds.Activity, value); }
    }

    public Int16 Level
    {
      get { return GetInt16(ContactFieldIds.Level); }
      set { Set(ContactFieldIds.Level, value); }
    }

    public string R1
    {
      get { return Get(ContactFieldIds.R1); }
      set { Set(ContactFieldIds.R1, value); }
    }

    public string R2
    {
      get { return Get(ContactFieldIds.R2); }
      set { Set(ContactFieldIds.R2, value); }
    }

    public string R3
    {
      get { return Get(ContactFieldIds.R3); }
      set { Set(ContactFieldIds.R3, value); }
    }

    public string R4
    {
      get { return Get(ContactFieldIds.R4); }
      set { Set(ContactFieldIds.R4, value); }
    }

    public string R5
    {
      get { return Get(ContactFieldIds.R5); }
      set { Set(ContactFieldIds.R5, value); }
    }

    public string Text
    {
      get { return Get(ContactFieldIds.Text); }
      set { Set(ContactFieldIds.Text, value); }
    }

    public string Priority
    {
      get { return Get(ContactFieldIds.Priority); }
      set { Set(ContactFieldIds.Priority, value); }
    }

    public string Document1
    {
      get { return Get(ContactFieldIds.Document1); }
      set { Set(ContactFieldIds.Document1, value); }
    }

    public DateTime FollowUpDate
    {
      get { return GetDate(ContactFieldIds.FollowUpDate); }
      set { Set(ContactFieldIds.FollowUpDate, value); }
    }

    public Int16 OfferStatNo
    {
      get { return GetInt16(ContactFieldIds.OfferStatNo); }
      set { Set(ContactFieldIds.OfferStatNo, value); }
    }

    public Int32 OfferSeqNo
    {
      get { return GetInt32(ContactFieldIds.OfferSeqNo, default(Int32)); }
      set { Set(ContactFieldIds.OfferSeqNo, value); }
    }

    public Int16 OrderStatNo
    {
      get { return GetInt16(ContactFieldIds.OrderStatNo); }
      set { Set(ContactFieldIds.OrderStatNo, value); }
    }

    public Int32 OrderSeqNo
    {
      get { return GetInt32(ContactFieldIds.OrderSeqNo, default(Int32)); }
      set { Set(ContactFieldIds.OrderSeqNo, value); }
    }

    public Boolean Private
    {
      get { return GetBoolean(ContactFieldIds.Private); }
      set { Set(ContactFieldIds.Private, value); }
    }

    public Int16 NoAttempts
    {
      get { return GetInt16(ContactFieldIds.NoAttempts); }
      set { Set(ContactFieldIds.NoAttempts, value); }
    }

    public string Purpose
    {
      get { return Get(ContactFieldIds.Purpose); }
      set { Set(ContactFieldIds.Purpose, value); }
    }

    public string ActR1
    {
      get { return Get(ContactFieldIds.ActR1); }
      set { Set(ContactFieldIds.ActR1, value); }
    }

    public string ActR2
    {
      get { return Get(ContactFieldIds.ActR2); }
      set { Set(ContactFieldIds.ActR2, value); }
    }

    public string ActR3
    {
      get { return Get(ContactFieldIds.ActR3); }
      set { Set(ContactFieldIds.ActR3, value); }
    }

    public string ActR4
    {
      get { return Get(ContactFieldIds.ActR4); }
      set { Set(ContactFieldIds.ActR4, value); }
    }

    public string ActR5
    {
      get { return Get(ContactFieldIds.ActR5); }
      set { Set(ContactFieldIds.ActR5, value); }
    }

    public string SurvQuest
    {
      get { return Get(ContactFieldIds.SurvQuest); }
      set { Set(ContactFieldIds.SurvQuest, value); }
    }

    public DateTime SurvDate
    {
      get { return GetDate(ContactFieldIds.SurvDate); }
      set { Set(ContactFieldIds.SurvDate, value); }
    }

    public string FreeK1
    {
      get { return Get(ContactFieldIds.FreeK1); }
      set { Set(ContactFieldIds.FreeK1, value); }
    }

    public string FreeK2
    {
      get { return Get(ContactFieldIds.FreeK2); }
      set { Set(ContactFieldIds.FreeK2, value); }
    }

    public string FreeK3
    {
      get { return Get(ContactFieldIds.FreeK3); }
      set { Set(ContactFieldIds.FreeK3, value); }
    }

    public string FreeC1
    {
      get { return Get(ContactFieldIds.FreeC1); }
      set { Set(ContactFieldIds.FreeC1, value); }
    }

    public string FreeC2
    {
      get { return Get(ContactFieldIds.FreeC2); }
      set { Set(ContactFieldIds.FreeC2, value); }
    }

    public string FreeC3
    {
      get { return Get(ContactFieldIds.FreeC3); }
      set { Set(ContactFieldIds.FreeC3, value); }
    }

    public Int32 FreeN1
    {
      get { return GetInt32(ContactFieldIds.FreeN1, default(Int32)); }
      set { Set(ContactFieldIds.FreeN1, value); }
    }

    public Int32 FreeN2
    {
      get { return GetInt32(ContactFieldIds.FreeN2, default(Int32)); }
      set { Set(ContactFieldIds.FreeN2, value); }
    }

    public Int32 FreeN3
    {
      get { return GetInt32(ContactFieldIds.FreeN3, default(Int32)); }
      set { Set(ContactFieldIds.FreeN3, value); }
    }

    public DateTime FreeD1
    {
      get { return GetDate(ContactFieldIds.FreeD1); }
      set { Set(ContactFieldIds.FreeD1, value); }
    }

    public DateTime FreeD2
    {
      get { return GetDate(ContactFieldIds.FreeD2); }
      set { Set(ContactFieldIds.FreeD2, value); }
    }

    public DateTime FreeD3
    {
      get { return GetDate(ContactFieldIds.FreeD3); }
      set { Set(ContactFieldIds.FreeD3, value); }
    }

    public Boolean FreeL1
    {
      get { return GetBoolean(ContactFieldIds.FreeL1); }
      set { Set(ContactFieldIds.FreeL1, value); }
    }

    public Boolean FreeL2
    {
      get { return GetBoolean(ContactFieldIds.FreeL2); }
      set { Set(ContactFieldIds.FreeL2, value); }
    }

    public Boolean FreeL3
    {
      get { return GetBoolean(ContactFieldIds.FreeL3); }
      set { Set(ContactFieldIds.FreeL3, value); }
    }

    public DateTime New
    {
      get { return GetDate(4010); }
      set { Set(4010, value); }
    }

    public DateTime Upd
    {
      get { return GetDate(4011); }
      set { Set(4011, value); }
    }

    public Boolean DelCd
    {
      get { return GetBoolean(4013); }
      set { Set(4013, value); }
    }

    public Int16 Astnr
    {
      get { return GetInt16(4012); }
      set { Set(4012, value); }
    }

    public Boolean CmCd
    {
      get { return GetBoolean(4014); }
      set { Set(4014, value); }
    }

    public string Company
    {
      get { return Get(ContactFieldIds.Company); }
      set { Set(ContactFieldIds.Company, value); }
    }

    public string Person
    {
      get { return Get(ContactFieldIds.Person); }
      set { Set(ContactFieldIds.Person, value); }
    }

    public string Generated
    {
      get { return Get(ContactFieldIds.Generated); }
      set { Set(ContactFieldIds.Generated, value); }
    }

    public string Currency
    {
      get { return Get(4005); }
      set { Set(4005, value); }
    }

    public Int16 OpportunityStatNo
    {
      get { return GetInt16(ContactFieldIds.OpportunityStatNo); }
      set { Set(ContactFieldIds.OpportunityStatNo, value); }
    }

    public Int32 OpportunitySeqNo
    {
      get { return GetInt32(ContactFieldIds.OpportunitySeqNo, default(Int32)); }
      set { Set(ContactFieldIds.OpportunitySeqNo, value); }
    }

    public Int16 CoGrp
    {
      get { return GetInt16(ContactFieldIds.CoGrp); }
      set { Set(ContactFieldIds.CoGrp, value); }
    }

    public Int32 CoNo
    {
      get { return GetInt32(ContactFieldIds.CoNo, default(Int32)); }
      set { Set(ContactFieldIds.CoNo, value); }
    }

    public Int16 PeGrp
    {
      get { return GetInt16(ContactFieldIds.PeGrp); }
      set { Set(ContactFieldIds.PeGrp, value); }
    }

    public Int32 PeNo
    {
      get { return GetInt32(ContactFieldIds.PeNo, default(Int32)); }
      set { Set(ContactFieldIds.PeNo, value); }
    }

    public string Subject
    {
      get { return Get(ContactFieldIds.Subject); }
      set { Set(ContactFieldIds.Subject, value); }
    }

    public Int16 StatNo
    {
      get { return GetInt16(ContactFieldIds.StatNo); }
      set { Set(ContactFieldIds.StatNo, value); }
    }

    public Int32 SeqNo
    {
      get { return GetInt32(ContactFieldIds.SeqNo, default(Int32)); }
      set { Set(ContactFieldIds.SeqNo, value); }
    }

    public Boolean ExtCalendar
    {
      get { return GetBoolean(ContactFieldIds.ExtCalendar); }
      set { Set(ContactFieldIds.ExtCalendar, value); }
    }

    public Int16 ActivityStatNo
    {
      get { return GetInt16(ContactFieldIds.ActivityStatNo); }
      set { Set(ContactFieldIds.ActivityStatNo, value); }
    }

    public Int32 ActivitySeqNo
    {
      get { return GetInt32(ContactFieldIds.ActivitySeqNo, default(Int32)); }
      set { Set(ContactFieldIds.ActivitySeqNo, value); }
    }

    public Int16 ContactStatNo
    {
      get { return GetInt16(ContactFieldIds.ContactStatNo); }
      set { Set(ContactFieldIds.ContactStatNo, value); }
    }

    public Int32 ContactSeqNo
    {
      get { return GetInt32(ContactFieldIds.ContactSeqNo, default(Int32)); }
      set { Set(ContactFieldIds.ContactSeqNo, value); }
    }

    public Int16 CampaignStatNo
    {
      get { return GetInt16(ContactFieldIds.CampaignStatNo); }
      set { Set(ContactFieldIds.CampaignStatNo, value); }
    }

    public Int32 CampaignSeqNo
    {
      get { return GetInt32(ContactFieldIds.CampaignSeqNo, default(Int32)); }
      set { Set(ContactFieldIds.CampaignSeqNo, value); }
    }

    public string Rep
    {
      get { return Get(ContactFieldIds.Rep); }
      set { Set(ContactFieldIds.Rep, value); }
    }

    public string ContactBy
    {
      get { return Get(ContactFieldIds.ContactBy); }
      set { Set(ContactFieldIds.ContactBy, value); }
    }

    public string RepGrp
    {
      get { return Get(ContactFieldIds.RepGrp); }
      set { Set(ContactFieldIds.RepGrp, value); }
    }

    public string ContactByGrp
    {
      get { return Get(ContactFieldIds.ContactByGrp); }
      set { Set(ContactFieldIds.ContactByGrp, value); }
    }

    public string Participants
    {
      get { return Get(ContactFieldIds.Participants); }
      set { Set(ContactFieldIds.Participants, value); }
    }

    public DateTime EndDate
    {
      get { return GetDate(ContactFieldIds.EndDate); }
      set { Set(ContactFieldIds.EndDate, value); }
    }

    public Boolean External
    {
      get { return GetBoolean(ContactFieldIds.External); }
      set { Set(ContactFieldIds.External, value); }
    }

    public Int32 ReminderDur
    {
      get { return GetInt32(ContactFieldIds.ReminderDur, default(Int32)); }
      set { Set(ContactFieldIds.ReminderDur, value); }
    }

    public string ReminderUnit
    {
      get { return Get(ContactFieldIds.ReminderUnit); }
      set { Set(ContactFieldIds.ReminderUnit, value); }
    }

    public Int16 RepetitionStatNo
    {
      get { return GetInt16(ContactFieldIds.RepetitionStatNo); }
      set { Set(ContactFieldIds.RepetitionStatNo, value); }
    }

    public Boolean TodoEscal
    {
      get { return GetBoolean(ContactFieldIds.TodoEscal); }
      set { Set(ContactFieldIds.TodoEscal, value); }
    }

    public DateTime TodoUntilDate
    {
      get { return GetDate(ContactFieldIds.TodoUntilDate); }
      set { Set(ContactFieldIds.TodoUntilDate, value); }
    }

    public TimeSpan TodoUntilTime
    {
      get { return GetTime(ContactFieldIds.TodoUntilTime); }
      set { Set(ContactFieldIds.TodoUntilTime, value); }
    }

    public Boolean TodoReply
    {
      get { return GetBoolean(ContactFieldIds.TodoReply); }
      set { Set(ContactFieldIds.TodoReply, value); }
    }

    public Boolean TodoInform
    {
      get { return GetBoolean(ContactFieldIds.TodoInform); }
      set { Set(ContactFieldIds.TodoInform, value); }
    }

    public Int32 TenantNo
    {
      get { return GetInt32(4003, default(Int32)); }
      set { Set(4003, value); }
    }

    public string EventLocation
    {
      get { return Get(ContactFieldIds.EventLocation); }
      set { Set(ContactFieldIds.EventLocation, value); }
    }

    public Boolean Todo
    {
      get { return GetBoolean(ContactFieldIds.Todo); }
      set { Set(ContactFieldIds.Todo, value); }
    }

    public Boolean Fixed
    {
      get { return GetBoolean(ContactFieldIds.Fixed); }
      set { Set(ContactFieldIds.Fixed, value); }
    }

    public string Opportunity
    {
      get { return Get(ContactFieldIds.Opportunity); }
      set { Set(ContactFieldIds.Opportunity, value); }
    }

    [BusinessObjectField("Ref-Activity")]
    public string RefActivity
    {
      get { return Get(ContactFieldIds.RefActivity); }
      set { Set(ContactFieldIds.RefActivity, value); }
    }

    public string Offer
    {
      get { return Get(ContactFieldIds.Offer); }
      set { Set(ContactFieldIds.Offer, value); }
    }

    public string ProblemResolution
    {
      get { return Get(ContactFieldIds.ProblemResolution); }
      set { Set(ContactFieldIds.ProblemResolution, value); }
    }

    public string Campaign
    {
      get { return Get(ContactFieldIds.Campaign); }
      set { Set(ContactFieldIds.Campaign, value); }
    }

    public string PhoneResponse
    {
      get { return Get(ContactFieldIds.PhoneResponse); }
      set { Set(ContactFieldIds.PhoneResponse, value); }
    }

    public Boolean IsMasterContact
    {
      get { return GetBoolean(ContactFieldIds.IsMasterContact); }
      set { Set(ContactFieldIds.IsMasterContact, value); }
    }

    public Boolean IsSerialContact
    {
      get { return GetBoolean(ContactFieldIds.IsSerialContact); }
      set { Set(ContactFieldIds.IsSerialContact, value); }
    }

    public string RefContact
    {
      get { return Get(ContactFieldIds.RefContact); }
      set { Set(ContactFieldIds.RefContact, value); }
    }

    public string SerialModificationFlag
    {
      get { return Get(ContactFieldIds.SerialModificationFlag); }
      set { Set(ContactFieldIds.SerialModificationFlag, value); }
    }

    public Int16 ProblemResolutionStatNo
    {
      get { return GetInt16(ContactFieldIds.ProblemResolutionStatNo); }
      set { Set(ContactFieldIds.ProblemResolutionStatNo, value); }
    }

    public Int32 ProblemResolutionSeqNo
    {
      get { return GetInt32(ContactFieldIds.ProblemResolutionSeqNo, default(Int32)); }
      set { Set(ContactFieldIds.ProblemResolutionSeqNo, value); }
    }

    public Int16 QuestionnaireStatNo
    {
      get { return GetInt16(ContactFieldIds.QuestionnaireStatNo); }
      set { Set(ContactFieldIds.QuestionnaireStatNo, value); }
    }

    public Int32 QuestionnaireSeqNo
    {
      get { return GetInt32(ContactFieldIds.QuestionnaireSeqNo, default(Int32)); }
      set { Set(ContactFieldIds.QuestionnaireSeqNo, value); }
    }

    public string ShowAs
    {
      get { return Get(ContactFieldIds.ShowAs); }
      set { Set(ContactFieldIds.ShowAs, value); }
    }

    public Int16 IdeaStatNo
    {
      get { return GetInt16(ContactFieldIds.IdeaStatNo); }
      set { Set(ContactFieldIds.IdeaStatNo, value); }
    }

    public Int32 IdeaSeqNo
    {
      get { return GetInt32(ContactFieldIds.IdeaSeqNo, default(Int32)); }
      set { Set(ContactFieldIds.IdeaSeqNo, value); }
    }

    public string Idea
    {
      get { return Get(ContactFieldIds.Idea); }
      set { Set(ContactFieldIds.Idea, value); }
    }

    public string SocCommLayer
    {
      get { return Get(ContactFieldIds.SocCommLayer); }
      set { Set(ContactFieldIds.SocCommLayer, value); }
    }

    public string SocType
    {
      get { return Get(ContactFieldIds.SocType); }
      set { Set(ContactFieldIds.SocType, value); }
    }

    public string GuidMsg
    {
      get { return Get(ContactFieldIds.GuidMsg); }
      set { Set(ContactFieldIds.GuidMsg, value); }
    }

    public Int64 PostExtId
    {
      get { return (Int64)GetDouble(ContactFieldIds.PostExtId); }
      set { Set(ContactFieldIds.PostExtId, (Double)value); }
    }

    public string GuidTwist
    {
      get { return Get(ContactFieldIds.GuidTwist); }
      set { Set(ContactFieldIds.GuidTwist, value); }
    }

    public string Url
    {
      get { return Get(ContactFieldIds.Url); }
      set { Set(ContactFieldIds.Url, value); }
    }

    public string SocOutboundKey
    {
      get { return Get(ContactFieldIds.SocOutboundKey); }
      set { Set(ContactFieldIds.SocOutboundKey, value); }
    }

    public Int16 SalesCycleStatNo
    {
      get { return GetInt16(ContactFieldIds.SalesCycleStatNo); }
      set { Set(ContactFieldIds.SalesCycleStatNo, value); }
    }

    public Int32 SalesCycleSeqNo
    {
      get { return GetInt32(ContactFieldIds.SalesCycleSeqNo, default(Int32)); }
      set { Set(ContactFieldIds.SalesCycleSeqNo, value); }
    }

    public string SalesCycle
    {
      get { return Get(ContactFieldIds.SalesCycle); }
      set { Set(ContactFieldIds.SalesCycle, value); }
    }

    public Boolean Suggested
    {
      get { return GetBoolean(ContactFieldIds.Suggested); }
      set { Set(ContactFieldIds.Suggested, value); }
    }

    public TimeSpan NewTime
    {
      get { return GetTime(4015); }
      set { Set(4015, value); }
    }

    public TimeSpan UpdTime
    {
      get { return GetTime(4016); }
      set { Set(4016, value); }
    }

    public update.Crm.Contracts.BusinessObjects.IBusinessObject AddParticipant(update.Crm.Contracts.RecordUid recordUid)
    {
      var activityLink = new ContactParticipant(InfoArea.Services); activityLink.New(this.AsLink(), recordUid.AsLink());
      return activityLink;
    }
  }
}
