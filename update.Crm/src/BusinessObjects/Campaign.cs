#pragma warning disable 1591
namespace update.Crm.BusinessObjects
{
  using System;
  using update.Crm.Contracts;
  using update.Crm.Extensions;
  using update.Crm.Contracts.BusinessObjects;
  using update.Crm.Contracts.Catalogs;
  using update.Crm.Contracts.InfoAreaServices;
  using update.Lib.Contracts.Services;
  using System.Diagnostics.CodeAnalysis;

#pragma warning restore 1591
#pragma warning disable SA1649
  [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
  [ExcludeFromCodeCoverage]

  [BusinessObject("CM")]
#pragma warning restore SA1649
  public class Campaign : BusinessObjectBase
  {
    #region Campaign

#pragma warning restore 1591
#pragma warning disable SA1649
    #region Constructors

    #region Without Params
    /// <summary>
    /// Initializes a new instance of the <see cref="Campaign"/> class.
    /// </summary>
    public Campaign()
      : base(BusinessObjectTools.GetInfoAreaService("CM"))
    {
    }
    #endregion

    #region Service Locator
    /// <summary>
    /// Initializes a new instance of the <see cref="Campaign"/> class.
    /// </summary>
    /// <param name="services">The services.</param>
    public Campaign(IServiceLocator services)
      : this(BusinessObjectTools.GetInfoAreaService(services, "CM"))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Campaign"/> class.
    /// </summary>
    /// <param name="services">The services.</param>
    /// <param name="recordId">The record id.</param>
    public Campaign(IServiceLocator services, RecordId recordId)
      : this(BusinessObjectTools.GetInfoAreaService(services, "CM"), recordId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Campaign"/> class.
    /// </summary>
    /// <param name="infoArea">The infoArea service.</param>
    ///	<param name="defaultsName">Specific defaults name</param>
    public Campaign(IInfoAreaService infoArea, string defaultsName = null)
      : base(infoArea, defaultsName)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Campaign"/> class.
    /// </summary>
    /// <param name="infoArea">The infoArea service.</param>
    /// <param name="recordId">The record id.</param>
    public Campaign(IInfoAreaService infoArea, RecordId recordId)
      : base(infoArea, recordId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the Business Object based on an IBO object.
    /// If the object is of the wrong type the business object will not work as expected.
    /// </summary>
    /// <param name="bo">IBO object to copy</param>
    public Campaign(IBusinessObject bo)
      : base(bo)
    {
    }
    #endregion

    #endregion

    #region Cloneable
    /// <summary>
    /// Create new instance of the current IBusinessObject object. Be aware that only a new
    /// object is created but it is not initialized: f.e. Create() is not executed!!!
    /// </summary>
    /// <returns>New instance of the current IBusinessObject object.</returns>
    public override IBusinessObject CreateInstance()
    {
      return new Campaign(this.InfoArea);
    }
    #endregion
#pragma warning restore SA1649
    #region Eigenschaften

    #region Campaign Properties

    #region StatNo
    /// <summary>
    /// Status_Nummer <br/>
    /// Stat_Nr <br/>
    /// Status_Number
    /// </summary>
    public short StatNo
    {
      get
      {
        return this.GetInt16(0);
      }

      set
      {
        this.Set(0, value);
      }
    }
    #endregion //StatNo

    #region SeqNo
    /// <summary>
    /// Sequenznummer <br/>
    /// Sequenz_Nr <br/>
    /// Sequence_Number
    /// </summary>
    public int SeqNo
    {
      get
      {
        return this.GetInt32(1, 0);
      }

      set
      {
        this.Set(1, value);
      }
    }
    #endregion //SeqNo

    #region CampType
    /// <summary>
    /// Aktionstyp <br/>
    /// Akt_Typ <br/>
    /// Campaign_Type
    /// </summary>
    public string CampType
    {
      get
      {
        return this.Get(2);
      }

      set
      {
        this.Set(2, value);
      }
    }
    #endregion //CampType

    #region CampName
    /// <summary>
    /// Aktionsname <br/>
    /// Akt_Bez_Aktion <br/>
    /// Campaign_Name
    /// </summary>
    public string CampName
    {
      get
      {
        return this.Get(3);
      }

      set
      {
        this.Set(3, value);
      }
    }
    #endregion //CampName

    #region RepID
    /// <summary>
    /// Betreuer <br/>
    /// Betreuer_AdrNr <br/>
    /// Supervisor_ID
    /// </summary>
    public int RepID
    {
      get
      {
        return this.GetInt32(4, 0);
      }

      set
      {
        this.Set(4, value);
      }
    }
    #endregion //RepID

    #region CampStart
    /// <summary>
    /// Aktionsstart <br/>
    /// Akt_Start <br/>
    /// Campaign_Start
    /// </summary>
    public DateTime CampStart
    {
      get
      {
        return this.GetDate(5);
      }

      set
      {
        this.Set(5, value);
      }
    }
    #endregion //CampStart

    #region CampEnd
    /// <summary>
    /// Aktionsende <br/>
    /// Akt_Ende <br/>
    /// Campaign_End
    /// </summary>
    public DateTime CampEnd
    {
      get
      {
        return this.GetDate(6);
      }

      set
      {
        this.Set(6, value);
      }
    }
    #endregion //CampEnd

    #region TargetGrpSizeAct
    /// <summary>
    /// Gesamtgr_Ist <br/>
    /// Gesamtgroesse_Ist <br/>
    /// Target_group_size_Actual
    /// </summary>
    public int TargetGrpSizeAct
    {
      get
      {
        return this.GetInt32(7, 0);
      }

      set
      {
        this.Set(7, value);
      }
    }
    #endregion //TargetGrpSizeAct

    #region TargetGrpSizeTarg
    /// <summary>
    /// Gesamtgr_Soll <br/>
    /// Gesamtgroesse_Soll <br/>
    /// Target_group_size_Target
    /// </summary>
    public int TargetGrpSizeTarg
    {
      get
      {
        return this.GetInt32(8, 0);
      }

      set
      {
        this.Set(8, value);
      }
    }
    #endregion //TargetGrpSizeTarg

    #region CampStatus
    /// <summary>
    /// Aktionsstatus <br/>
    /// Akt_Status <br/>
    /// Campaign_State
    /// </summary>
    public string CampStatus
    {
      get
      {
        return this.Get(9);
      }

      set
      {
        this.Set(9, value);
      }
    }
    #endregion //CampStatus

    #region CostProdAct
    /// <summary>
    /// Kosten_Produktion_Ist <br/>
    /// K_Prod_Ist <br/>
    /// Costs_Production_Actual
    /// </summary>
    public double CostProdAct
    {
      get
      {
        return this.GetDouble(10);
      }

      set
      {
        this.Set(10, value);
      }
    }
    #endregion //CostProdAct

    #region CostProdTarg
    /// <summary>
    /// Kosten_Produktion_Soll <br/>
    /// K_Prod_Soll <br/>
    /// Costs_Production_Target
    /// </summary>
    public double CostProdTarg
    {
      get
      {
        return this.GetDouble(11);
      }

      set
      {
        this.Set(11, value);
      }
    }
    #endregion //CostProdTarg

    #region CostAddrAct
    /// <summary>
    /// Kosten_Adressierung_Ist <br/>
    /// K_Adressierung_Ist <br/>
    /// Costs_Addressing_Actual
    /// </summary>
    public double CostAddrAct
    {
      get
      {
        return this.GetDouble(12);
      }

      set
      {
        this.Set(12, value);
      }
    }
    #endregion //CostAddrAct

    #region CostAddrTarg
    /// <summary>
    /// Kosten_Adressierung_Soll <br/>
    /// K_Adressierung_Soll <br/>
    /// Costs_Addressing_Target
    /// </summary>
    public double CostAddrTarg
    {
      get
      {
        return this.GetDouble(13);
      }

      set
      {
        this.Set(13, value);
      }
    }
    #endregion //CostAddrTarg

    #region CostPostageAct
    /// <summary>
    /// Kosten_Porto_Ist <br/>
    /// K_Porto_Ist <br/>
    /// Costs_Postage_Actual
    /// </summary>
    public double CostPostageAct
    {
      get
      {
        return this.GetDouble(14);
      }

      set
      {
        this.Set(14, value);
      }
    }
    #endregion //CostPostageAct

    #region CostPostageTarg
    /// <summary>
    /// Kosten_Porto_Soll <br/>
    /// K_Porto_Soll <br/>
    /// Costs_Postage_Target
    /// </summary>
    public double CostPostageTarg
    {
      get
      {
        return this.GetDouble(15);
      }

      set
      {
        this.Set(15, value);
      }
    }
    #endregion //CostPostageTarg

    #region Currency
    public string Currency
    {
      get
      {
        return this.Get(4005);
      }

      set
      {
        this.Set(4005, value);
      }
    }
    #endregion //Currency

    #region TotalAct
    /// <summary>
    /// Gesamt_Ist <br/>
    /// Gesamt_Ist <br/>
    /// Total_Actual
    /// </summary>
    public int TotalAct
    {
      get
      {
        return this.GetInt32(17, 0);
      }

      set
      {
        this.Set(17, value);
      }
    }
    #endregion //TotalAct

    #region PlannedAct
    /// <summary>
    /// Disponiert_Ist <br/>
    /// Disponiert_Ist <br/>
    /// Planned_Actual
    /// </summary>
    public int PlannedAct
    {
      get
      {
        return this.GetInt32(18, 0);
      }

      set
      {
        this.Set(18, value);
      }
    }
    #endregion //PlannedAct

    #region DoneAct
    /// <summary>
    /// Durchgefuehrt_Ist <br/>
    /// Durchgefuehrt_Ist <br/>
    /// Done_Actual
    /// </summary>
    public int DoneAct
    {
      get
      {
        return this.GetInt32(19, 0);
      }

      set
      {
        this.Set(19, value);
      }
    }
    #endregion //DoneAct

    #region MissedAct
    /// <summary>
    /// Nicht_Ausgef_Ist <br/>
    /// Nicht_Erreicht_Ist <br/>
    /// Missed_Actual
    /// </summary>
    public int MissedAct
    {
      get
      {
        return this.GetInt32(20, 0);
      }

      set
      {
        this.Set(20, value);
      }
    }
    #endregion //MissedAct

    #region NoresultAct
    /// <summary>
    /// Noch_Ausgef_Ist <br/>
    /// Noch_Ausgef_Ist <br/>
    /// Noresult_Actual
    /// </summary>
    public int NoresultAct
    {
      get
      {
        return this.GetInt32(21, 0);
      }

      set
      {
        this.Set(21, value);
      }
    }
    #endregion //NoresultAct

    #region SuccessfulAct
    /// <summary>
    /// Erfolgreich_Ist <br/>
    /// Erfolgreich_Ist <br/>
    /// Successful_Actual
    /// </summary>
    public int SuccessfulAct
    {
      get
      {
        return this.GetInt32(22, 0);
      }

      set
      {
        this.Set(22, value);
      }
    }
    #endregion //SuccessfulAct

    #region AppointmentAct
    /// <summary>
    /// Wieder_Kontakt_Ist <br/>
    /// Wieder_Kontakt_Ist <br/>
    /// Re-contact_Actual
    /// </summary>
    public int AppointmentAct
    {
      get
      {
        return this.GetInt32(23, 0);
      }

      set
      {
        this.Set(23, value);
      }
    }
    #endregion //AppointmentAct

    #region NotreachedAct
    /// <summary>
    /// Nicht_Erreicht_Act <br/>
    /// Nicht_Erreicht_Ist <br/>
    /// Not_reached_Actual
    /// </summary>
    public int NotreachedAct
    {
      get
      {
        return this.GetInt32(24, 0);
      }

      set
      {
        this.Set(24, value);
      }
    }
    #endregion //NotreachedAct

    #region LeaveAloneAct
    /// <summary>
    /// DNC_Ist <br/>
    /// Bitte_DNC_Ist <br/>
    /// Please_DNC_Actual
    /// </summary>
    public int LeaveAloneAct
    {
      get
      {
        return this.GetInt32(25, 0);
      }

      set
      {
        this.Set(25, value);
      }
    }
    #endregion //LeaveAloneAct

    #region TotalTarg
    /// <summary>
    /// Gesamt_Soll <br/>
    /// Gesamt_Soll <br/>
    /// Total_Target
    /// </summary>
    public int TotalTarg
    {
      get
      {
        return this.GetInt32(26, 0);
      }

      set
      {
        this.Set(26, value);
      }
    }
    #endregion //TotalTarg

    #region PlannedTarg
    /// <summary>
    /// Disponiert_Soll <br/>
    /// Disponiert_Soll <br/>
    /// Planned_Target
    /// </summary>
    public int PlannedTarg
    {
      get
      {
        return this.GetInt32(27, 0);
      }

      set
      {
        this.Set(27, value);
      }
    }
    #endregion //PlannedTarg

    #region DoneTarg
    /// <summary>
    /// Durchgefuehrt_Soll <br/>
    /// Durchgefuehrt_Soll <br/>
    /// Done_Target
    /// </summary>
    public int DoneTarg
    {
      get
      {
        return this.GetInt32(28, 0);
      }

      set
      {
        this.Set(28, value);
      }
    }
    #endregion //DoneTarg

    #region MissedTarg
    /// <summary>
    /// Nicht_Erreicht_Soll <br/>
    /// Nicht_Erreicht_Soll <br/>
    /// Missed_Target
    /// </summary>
    public int MissedTarg
    {
      get
      {
        return this.GetInt32(29, 0);
      }

      set
      {
        this.Set(29, value);
      }
    }
    #endregion //MissedTarg

    #region NoresultTarg
    /// <summary>
    /// Noch_Ausgef_Soll <br/>
    /// Noch_Ausgef_Soll <br/>
    /// Noresult_Target
    /// </summary>
    public int NoresultTarg
    {
      get
      {
        return this.GetInt32(30, 0);
      }

      set
      {
        this.Set(30, value);
      }
    }
    #endregion //NoresultTarg

    #region SuccessfulTarg
    /// <summary>
    /// Erfolgreich_Soll <br/>
    /// Erfolgreich_Soll <br/>
    /// Successful_Target
    /// </summary>
    public int SuccessfulTarg
    {
      get
      {
        return this.GetInt32(31, 0);
      }

      set
      {
        this.Set(31, value);
      }
    }
    #endregion //SuccessfulTarg

    #region AppointmentTarg
    /// <summary>
    /// Wieder_Kontakt_Soll <br/>
    /// Wieder_Kontakt_Soll <br/>
    /// Re-contact_Target
    /// </summary>
    public int AppointmentTarg
    {
      get
      {
        return this.GetInt32(32, 0);
      }

      set
      {
        this.Set(32, value);
      }
    }
    #endregion //AppointmentTarg

    #region NotreachedTarg
    /// <summary>
    /// Nicht_Erreicht_Soll <br/>
    /// Nicht_Erreicht_Soll <br/>
    /// Not_reached_Target
    /// </summary>
    public int NotreachedTarg
    {
      get
      {
        return this.GetInt32(33, 0);
      }

      set
      {
        this.Set(33, value);
      }
    }
    #endregion //NotreachedTarg

    #region LeaveAloneTarg
    /// <summary>
    /// DNC_Soll <br/>
    /// Bitte_DNC_Soll <br/>
    /// Please_DNC_Target
    /// </summary>
    public int LeaveAloneTarg
    {
      get
      {
        return this.GetInt32(34, 0);
      }

      set
      {
        this.Set(34, value);
      }
    }
    #endregion //LeaveAloneTarg

    #region TotalMailAct
    /// <summary>
    /// Post_Gesamt_IST <br/>
    /// Post_Gesamt_IST <br/>
    /// Mail_Total_Actual
    /// </summary>
    public int TotalMailAct
    {
      get
      {
        return this.GetInt32(35, 0);
      }

      set
      {
        this.Set(35, value);
      }
    }
    #endregion //TotalMailAct

    #region MailEmptyAct
    /// <summary>
    /// Post_Ruecklauf_Ist <br/>
    /// Post_Ruecklauf_Ist <br/>
    /// Mail_Empty_Actual
    /// </summary>
    public int MailEmptyAct
    {
      get
      {
        return this.GetInt32(36, 0);
      }

      set
      {
        this.Set(36, value);
      }
    }
    #endregion //MailEmptyAct

    #region MailSuccAct
    /// <summary>
    /// Post_Erfolgreich_Ist <br/>
    /// Post_Erfolgreich_Ist <br/>
    /// Mail_Successful_Actual
    /// </summary>
    public int MailSuccAct
    {
      get
      {
        return this.GetInt32(37, 0);
      }

      set
      {
        this.Set(37, value);
      }
    }
    #endregion //MailSuccAct

    #region MailApptAct
    /// <summary>
    /// Post_Wieder_Ktakt_Ist <br/>
    /// Post_Wieder_Ktakt_Ist <br/>
    /// Mail_Re-contact_Actual
    /// </summary>
    public int MailApptAct
    {
      get
      {
        return this.GetInt32(38, 0);
      }

      set
      {
        this.Set(38, value);
      }
    }
    #endregion //MailApptAct

    #region MailNotReachedAct
    /// <summary>
    /// Post_Nicht_Erreicht_Ist <br/>
    /// Post_Nicht_Erreicht_Ist <br/>
    /// Mail_Not_reached_Actual
    /// </summary>
    public int MailNotReachedAct
    {
      get
      {
        return this.GetInt32(39, 0);
      }

      set
      {
        this.Set(39, value);
      }
    }
    #endregion //MailNotReachedAct

    #region MailLeaveAloneAct
    /// <summary>
    /// Post_Bitte_DNC_Ist <br/>
    /// Post_Bitte_DNC_Ist <br/>
    /// Mail_Please_DNC_Actual
    /// </summary>
    public int MailLeaveAloneAct
    {
      get
      {
        return this.GetInt32(40, 0);
      }

      set
      {
        this.Set(40, value);
      }
    }
    #endregion //MailLeaveAloneAct

    #region TotalMailTarg
    /// <summary>
    /// Post_Gesamt_Soll <br/>
    /// Post_Gesamt_Soll <br/>
    /// Mail_Total_Target
    /// </summary>
    public int TotalMailTarg
    {
      get
      {
        return this.GetInt32(41, 0);
      }

      set
      {
        this.Set(41, value);
      }
    }
    #endregion //TotalMailTarg

    #region MailEmptyTarg
    /// <summary>
    /// Post_Ruecklauf_Soll <br/>
    /// Post_Ruecklauf_Soll <br/>
    /// Mail_Empty_Target
    /// </summary>
    public int MailEmptyTarg
    {
      get
      {
        return this.GetInt32(42, 0);
      }

      set
      {
        this.Set(42, value);
      }
    }
    #endregion //MailEmptyTarg

    #region MailSuccTarg
    /// <summary>
    /// Post_Erfolgreich_Soll <br/>
    /// Post_Erfolgreich_Soll <br/>
    /// Mail_Successful_Target
    /// </summary>
    public int MailSuccTarg
    {
      get
      {
        return this.GetInt32(43, 0);
      }

      set
      {
        this.Set(43, value);
      }
    }
    #endregion //MailSuccTarg

    #region MailApptTarg
    /// <summary>
    /// Post_Wieder_Ktakt_Soll <br/>
    /// Post_Wieder_Ktakt_Soll <br/>
    /// Mail_Re-contact_Target
    /// </summary>
    public int MailApptTarg
    {
      get
      {
        return this.GetInt32(44, 0);
      }

      set
      {
        this.Set(44, value);
      }
    }
    #endregion //MailApptTarg

    #region MailNotReachedTarg
    /// <summary>
    /// Post_Nicht_Erreicht_Soll <br/>
    /// Post_Nicht_Erreicht_Soll <br/>
    /// Mail_Not_Reached_Target
    /// </summary>
    public int MailNotReachedTarg
    {
      get
      {
        return this.GetInt32(45, 0);
      }

      set
      {
        this.Set(45, value);
      }
    }
    #endregion //MailNotReachedTarg

    #region MailLeaveAloneTarg
    /// <summary>
    /// Post_Bitte_DNC_Soll <br/>
    /// Post_Bitte_DNC_Soll <br/>
    /// Mail_DNC_Target
    /// </summary>
    public int MailLeaveAloneTarg
    {
      get
      {
        return this.GetInt32(46, 0);
      }

      set
      {
        this.Set(46, value);
      }
    }
    #endregion //MailLeaveAloneTarg

    #region FreeK1
    /// <summary>
    /// Freifeld_K1 <br/>
    /// Freifeld_K1 <br/>
    /// Free_K1
    /// </summary>
    public string FreeK1
    {
      get
      {
        return this.Get(47);
      }

      set
      {
        this.Set(47, value);
      }
    }
    #endregion //FreeK1

    #region FreeK2
    /// <summary>
    /// Freifeld_K2 <br/>
    /// Freifeld_K2 <br/>
    /// Free_K2
    /// </summary>
    public string FreeK2
    {
      get
      {
        return this.Get(48);
      }

      set
      {
        this.Set(48, value);
      }
    }
    #endregion //FreeK2

    #region FreeK3
    /// <summary>
    /// Freifeld_K3 <br/>
    /// Freifeld_K3 <br/>
    /// Free_K3
    /// </summary>
    public string FreeK3
    {
      get
      {
        return this.Get(49);
      }

      set
      {
        this.Set(49, value);
      }
    }
    #endregion //FreeK3

    #region FreeK4
    /// <summary>
    /// Freifeld_K4 <br/>
    /// Freifeld_K4 <br/>
    /// Free_K4
    /// </summary>
    public string FreeK4
    {
      get
      {
        return this.Get(50);
      }

      set
      {
        this.Set(50, value);
      }
    }
    #endregion //FreeK4

    #region FreeK5
    /// <summary>
    /// Freifeld_K5 <br/>
    /// Freifeld_K5 <br/>
    /// Free_K5
    /// </summary>
    public string FreeK5
    {
      get
      {
        return this.Get(51);
      }

      set
      {
        this.Set(51, value);
      }
    }
    #endregion //FreeK5

    #region FreeC1
    /// <summary>
    /// Freifeld_C1 <br/>
    /// Freifeld_C1 <br/>
    /// Free_C1
    /// </summary>
    public string FreeC1
    {
      get
      {
        return this.Get(52);
      }

      set
      {
        this.Set(52, value);
      }
    }
    #endregion //FreeC1

    #region FreeC2
    /// <summary>
    /// Freifeld_C2 <br/>
    /// Freifeld_C2 <br/>
    /// Free_C2
    /// </summary>
    public string FreeC2
    {
      get
      {
        return this.Get(53);
      }

      set
      {
        this.Set(53, value);
      }
    }
    #endregion //FreeC2

    #region FreeC3
    /// <summary>
    /// Freifeld_C3 <br/>
    /// Freifeld_C3 <br/>
    /// Free_C3
    /// </summary>
    public string FreeC3
    {
      get
      {
        return this.Get(54);
      }

      set
      {
        this.Set(54, value);
      }
    }
    #endregion //FreeC3

    #region FreeC4
    /// <summary>
    /// Freifeld_C4 <br/>
    /// Freifeld_C4 <br/>
    /// Free_C4
    /// </summary>
    public string FreeC4
    {
      get
      {
        return this.Get(55);
      }

      set
      {
        this.Set(55, value);
      }
    }
    #endregion //FreeC4

    #region FreeC5
    /// <summary>
    /// Freifeld_C5 <br/>
    /// Freifeld_C5 <br/>
    /// Free_C5
    /// </summary>
    public string FreeC5
    {
      get
      {
        return this.Get(56);
      }

      set
      {
        this.Set(56, value);
      }
    }
    #endregion //FreeC5

    #region FreeN1
    /// <summary>
    /// Freifeld_N1 <br/>
    /// Freifeld_N1 <br/>
    /// Free_N1
    /// </summary>
    public int FreeN1
    {
      get
      {
        return this.GetInt32(57, 0);
      }

      set
      {
        this.Set(57, value);
      }
    }
    #endregion //FreeN1

    #region FreeN2
    /// <summary>
    /// Freifeld_N2 <br/>
    /// Freifeld_N2 <br/>
    /// Free_N2
    /// </summary>
    public int FreeN2
    {
      get
      {
        return this.GetInt32(58, 0);
      }

      set
      {
        this.Set(58, value);
      }
    }
    #endregion //FreeN2

    #region FreeN3
    /// <summary>
    /// Freifeld_N3 <br/>
    /// Freifeld_N3 <br/>
    /// Free_N3
    /// </summary>
    public int FreeN3
    {
      get
      {
        return this.GetInt32(59, 0);
      }

      set
      {
        this.Set(59, value);
      }
    }
    #endregion //FreeN3

    #region FreeN4
    /// <summary>
    /// Freifeld_N4 <br/>
    /// Freifeld_N4 <br/>
    /// Free_N4
    /// </summary>
    public int FreeN4
    {
      get
      {
        return this.GetInt32(60, 0);
      }

      set
      {
        this.Set(60, value);
      }
    }
    #endregion //FreeN4

    #region FreeN5
    /// <summary>
    /// Freifeld_N5 <br/>
    /// Freifeld_N5 <br/>
    /// Free_N5
    /// </summary>
    public int FreeN5
    {
      get
      {
        return this.GetInt32(61, 0);
      }

      set
      {
        this.Set(61, value);
      }
    }
    #endregion //FreeN5

    #region FreeD1
    /// <summary>
    /// Freifeld_D1 <br/>
    /// Freifeld_D1 <br/>
    /// Free_D1
    /// </summary>
    public DateTime FreeD1
    {
      get
      {
        return this.GetDate(62);
      }

      set
      {
        this.Set(62, value);
      }
    }
    #endregion //FreeD1

    #region FreeD2
    /// <summary>
    /// Freifeld_D2 <br/>
    /// Freifeld_D2 <br/>
    /// Free_D2
    /// </summary>
    public DateTime FreeD2
    {
      get
      {
        return this.GetDate(63);
      }

      set
      {
        this.Set(63, value);
      }
    }
    #endregion //FreeD2

    #region FreeD3
    /// <summary>
    /// Freifeld_D3 <br/>
    /// Freifeld_D3 <br/>
    /// Free_D3
    /// </summary>
    public DateTime FreeD3
    {
      get
      {
        return this.GetDate(64);
      }

      set
      {
        this.Set(64, value);
      }
    }
    #endregion //FreeD3

    #region FreeD4
    /// <summary>
    /// Freifeld_D4 <br/>
    /// Freifeld_D4 <br/>
    /// Free_D4
    /// </summary>
    public DateTime FreeD4
    {
      get
      {
        return this.GetDate(65);
      }

      set
      {
        this.Set(65, value);
      }
    }
    #endregion //FreeD4

    #region FreeD5
    /// <summary>
    /// Freifeld_D5 <br/>
    /// Freifeld_D5 <br/>
    /// Free_D5
    /// </summary>
    public DateTime FreeD5
    {
      get
      {
        return this.GetDate(66);
      }

      set
      {
        this.Set(66, value);
      }
    }
    #endregion //FreeD5

    #region FreeL1
    /// <summary>
    /// Freifeld_L1 <br/>
    /// Freifeld_L1 <br/>
    /// Free_L1
    /// </summary>
    public bool FreeL1
    {
      get
      {
        return this.GetBoolean(67);
      }

      set
      {
        this.Set(67, value);
      }
    }
    #endregion //FreeL1

    #region FreeL2
    /// <summary>
    /// Freifeld_L2 <br/>
    /// Freifeld_L2 <br/>
    /// Free_L2
    /// </summary>
    public bool FreeL2
    {
      get
      {
        return this.GetBoolean(68);
      }

      set
      {
        this.Set(68, value);
      }
    }
    #endregion //FreeL2

    #region FreeL3
    /// <summary>
    /// Freifeld_L3 <br/>
    /// Freifeld_L3 <br/>
    /// Free_L3
    /// </summary>
    public bool FreeL3
    {
      get
      {
        return this.GetBoolean(69);
      }

      set
      {
        this.Set(69, value);
      }
    }
    #endregion //FreeL3

    #region FreeL4
    /// <summary>
    /// Freifeld_L4 <br/>
    /// Freifeld_L4 <br/>
    /// Free_L4
    /// </summary>
    public bool FreeL4
    {
      get
      {
        return this.GetBoolean(70);
      }

      set
      {
        this.Set(70, value);
      }
    }
    #endregion //FreeL4

    #region FreeL5
    /// <summary>
    /// Freifeld_L5 <br/>
    /// Freifeld_L5 <br/>
    /// Free_L5
    /// </summary>
    public bool FreeL5
    {
      get
      {
        return this.GetBoolean(71);
      }

      set
      {
        this.Set(71, value);
      }
    }
    #endregion //FreeL5

    #region FreeDec1
    /// <summary>
    /// Freifeld_Dec1 <br/>
    /// Freifeld_Dec1 <br/>
    /// Free_Dec1
    /// </summary>
    public double FreeDec1
    {
      get
      {
        return this.GetDouble(72);
      }

      set
      {
        this.Set(72, value);
      }
    }
    #endregion //FreeDec1

    #region FreeDec2
    /// <summary>
    /// Freifeld_Dec2 <br/>
    /// Freifeld_Dec2 <br/>
    /// Free_Dec2
    /// </summary>
    public double FreeDec2
    {
      get
      {
        return this.GetDouble(73);
      }

      set
      {
        this.Set(73, value);
      }
    }
    #endregion //FreeDec2

    #region FreeDec3
    /// <summary>
    /// Freifeld_Dec3 <br/>
    /// Freifeld_Dec3 <br/>
    /// Free_Dec3
    /// </summary>
    public double FreeDec3
    {
      get
      {
        return this.GetDouble(74);
      }

      set
      {
        this.Set(74, value);
      }
    }
    #endregion //FreeDec3

    #region FreeDec4
    /// <summary>
    /// Freifeld_Dec4 <br/>
    /// Freifeld_Dec4 <br/>
    /// Free_Dec4
    /// </summary>
    public double FreeDec4
    {
      get
      {
        return this.GetDouble(75);
      }

      set
      {
        this.Set(75, value);
      }
    }
    #endregion //FreeDec4

    #region FreeDec5
    /// <summary>
    /// Freifeld_Dec5 <br/>
    /// Freifeld_Dec5 <br/>
    /// Free_Dec5
    /// </summary>
    public double FreeDec5
    {
      get
      {
        return this.GetDouble(76);
      }

      set
      {
        this.Set(76, value);
      }
    }
    #endregion //FreeDec5

    #region FreeP1
    /// <summary>
    /// Freifeld_P1 <br/>
    /// Freifeld_P1 <br/>
    /// Free_P1
    /// </summary>
    public double FreeP1
    {
      get
      {
        return this.GetPercent(77, 0);
      }

      set
      {
        this.Set(77, value);
      }
    }
    #endregion //FreeP1

    #region FreeP2
    /// <summary>
    /// Freifeld_P2 <br/>
    /// Freifeld_P2 <br/>
    /// Free_P2
    /// </summary>
    public double FreeP2
    {
      get
      {
        return this.GetPercent(78, 0);
      }

      set
      {
        this.Set(78, value);
      }
    }
    #endregion //FreeP2

    #region FreeP3
    /// <summary>
    /// Freifeld_P3 <br/>
    /// Freifeld_P3 <br/>
    /// Free_P3
    /// </summary>
    public double FreeP3
    {
      get
      {
        return this.GetPercent(79, 0);
      }

      set
      {
        this.Set(79, value);
      }
    }
    #endregion //FreeP3

    #region FreeP4
    /// <summary>
    /// Freifeld_P4 <br/>
    /// Freifeld_P4 <br/>
    /// Free_P4
    /// </summary>
    public double FreeP4
    {
      get
      {
        return this.GetPercent(80, 0);
      }

      set
      {
        this.Set(80, value);
      }
    }
    #endregion //FreeP4

    #region FreeP5
    /// <summary>
    /// Freifeld_P5 <br/>
    /// Freifeld_P5 <br/>
    /// Free_P5
    /// </summary>
    public double FreeP5
    {
      get
      {
        return this.GetPercent(81, 0);
      }

      set
      {
        this.Set(81, value);
      }
    }
    #endregion //FreeP5

    #region New
    public DateTime New
    {
      get
      {
        return this.GetDate(4010);
      }

      set
      {
        this.Set(4010, value);
      }
    }
    #endregion //New

    #region Upd
    public DateTime Upd
    {
      get
      {
        return this.GetDate(4011);
      }

      set
      {
        this.Set(4011, value);
      }
    }
    #endregion //Upd

    #region DelCd
    public bool DelCd
    {
      get
      {
        return this.GetBoolean(4013);
      }

      set
      {
        this.Set(4013, value);
      }
    }
    #endregion //DelCd

    #region Astnr
    public short Astnr
    {
      get
      {
        return this.GetInt16(4012);
      }

      set
      {
        this.Set(4012, value);
      }
    }
    #endregion //Astnr

    #region CmCd
    public bool CmCd
    {
      get
      {
        return this.GetBoolean(4014);
      }

      set
      {
        this.Set(4014, value);
      }
    }
    #endregion //CmCd

    #region CM2VFreeB1
    public string CM2VFreeB1
    {
      get
      {
        return this.Get(92);
      }

      set
      {
        this.Set(92, value);
      }
    }
    #endregion //CM2VFreeB1

    #region CM2VFreeB2
    public string CM2VFreeB2
    {
      get
      {
        return this.Get(93);
      }

      set
      {
        this.Set(93, value);
      }
    }
    #endregion //CM2VFreeB2

    #region CM2VFreeB3
    /// <summary>
    /// CM2v Freifeld_B3 <br/>
    /// CM2v Freifeld_B3 <br/>
    /// CM2v Free_B3
    /// </summary>
    public string CM2VFreeB3
    {
      get
      {
        return this.Get(94);
      }

      set
      {
        this.Set(94, value);
      }
    }
    #endregion //CM2VFreeB3

    #region CM2VFreeB4
    /// <summary>
    /// Freifeld_B4 <br/>
    /// Freifeld_B4 <br/>
    /// Free_B4
    /// </summary>
    public string CM2VFreeB4
    {
      get
      {
        return this.Get(95);
      }

      set
      {
        this.Set(95, value);
      }
    }
    #endregion //CM2VFreeB4

    #region CM2VFreeB5
    /// <summary>
    /// CM2v Freifeld_B5 <br/>
    /// CM2v Freifeld_B5 <br/>
    /// CM2v Free_B5
    /// </summary>
    public string CM2VFreeB5
    {
      get
      {
        return this.Get(96);
      }

      set
      {
        this.Set(96, value);
      }
    }
    #endregion //CM2VFreeB5

    #region CM2VCostProdAct
    /// <summary>
    /// CM2v Kosten_Produktion_Ist <br/>
    /// CM2v K_Prod_Ist <br/>
    /// CM2v Costs_Production_Actual
    /// </summary>
    public string CM2VCostProdAct
    {
      get
      {
        return this.Get(97);
      }

      set
      {
        this.Set(97, value);
      }
    }
    #endregion //CM2VCostProdAct

    #region CM2VCostProdTarg
    /// <summary>
    /// CM2v Kosten_Produktion_Soll <br/>
    /// CM2v K_Prod_Soll <br/>
    /// CM2v Costs_Production_Target
    /// </summary>
    public string CM2VCostProdTarg
    {
      get
      {
        return this.Get(98);
      }

      set
      {
        this.Set(98, value);
      }
    }
    #endregion //CM2VCostProdTarg

    #region CM2VCostAddrAct
    /// <summary>
    /// CM2v Kosten_Adressierung_Ist <br/>
    /// CM2v K_Adressierung_Ist <br/>
    /// CM2v Costs_Addressing_Actual
    /// </summary>
    public string CM2VCostAddrAct
    {
      get
      {
        return this.Get(99);
      }

      set
      {
        this.Set(99, value);
      }
    }
    #endregion //CM2VCostAddrAct

    #region CM2VCostAddrTarg
    /// <summary>
    /// CM2v Kosten_Adressierung_Soll <br/>
    /// CM2v K_Adressierung_Soll <br/>
    /// CM2v Costs_Addressing_Target
    /// </summary>
    public string CM2VCostAddrTarg
    {
      get
      {
        return this.Get(100);
      }

      set
      {
        this.Set(100, value);
      }
    }
    #endregion //CM2VCostAddrTarg

    #region CM2VCostPostAct
    /// <summary>
    /// CM2v Kosten_Porto_Ist <br/>
    /// CM2v K_Porto_Ist <br/>
    /// CM2v Costs_Postage_Actual
    /// </summary>
    public string CM2VCostPostAct
    {
      get
      {
        return this.Get(101);
      }

      set
      {
        this.Set(101, value);
      }
    }
    #endregion //CM2VCostPostAct

    #region CM2VCostPostTarg
    /// <summary>
    /// CM2v Kosten_Porto_Soll <br/>
    /// CM2v K_Porto_Soll <br/>
    /// CM2v Costs_Postage_Target
    /// </summary>
    public string CM2VCostPostTarg
    {
      get
      {
        return this.Get(102);
      }

      set
      {
        this.Set(102, value);
      }
    }
    #endregion //CM2VCostPostTarg

    #region TenantNo
    public int TenantNo
    {
      get
      {
        return this.GetInt32(4003, 0);
      }

      set
      {
        this.Set(4003, value);
      }
    }
    #endregion //TenantNo

    #region RepGrpID
    /// <summary>
    /// Gruppe <br/>
    /// Gruppe <br/>
    /// Group
    /// </summary>
    public int RepGrpID
    {
      get
      {
        return this.GetInt32(104, 0);
      }

      set
      {
        this.Set(104, value);
      }
    }
    #endregion //RepGrpID

    #region CampKey
    /// <summary>
    /// Schluessel <br/>
    /// Schluessel <br/>
    /// Key
    /// </summary>
    public string CampKey
    {
      get
      {
        return this.Get(105);
      }

      set
      {
        this.Set(105, value);
      }
    }
    #endregion //CampKey

    #region Template
    public bool Template
    {
      get
      {
        return this.GetBoolean(106);
      }

      set
      {
        this.Set(106, value);
      }
    }
    #endregion //Template

    #region TotalPtsAct
    /// <summary>
    /// Gesamt Punkte Ist <br/>
    /// Gesamt Punkte Ist <br/>
    /// Total Points Actual
    /// </summary>
    public int TotalPtsAct
    {
      get
      {
        return this.GetInt32(107, 0);
      }

      set
      {
        this.Set(107, value);
      }
    }
    #endregion //TotalPtsAct

    #region TotalPtsTarg
    /// <summary>
    /// Gesamt Punkte Soll <br/>
    /// Gesamt Punkte Soll <br/>
    /// Total Points Target
    /// </summary>
    public int TotalPtsTarg
    {
      get
      {
        return this.GetInt32(108, 0);
      }

      set
      {
        this.Set(108, value);
      }
    }
    #endregion //TotalPtsTarg

    #region TotalPtsPerc
    /// <summary>
    /// Gesamt Punkte_Proz <br/>
    /// Gesamt Punkte_Proz <br/>
    /// Total Points_Perc
    /// </summary>
    public double TotalPtsPerc
    {
      get
      {
        return this.GetPercent(109, 0);
      }

      set
      {
        this.Set(109, value);
      }
    }
    #endregion //TotalPtsPerc

    #region WtdTotalPtsAct
    /// <summary>
    /// Gew Gesamt_Punkte_Ist <br/>
    /// Gew Gesamt_Punkte_Ist <br/>
    /// Wtd Total_Points_Actual
    /// </summary>
    public double WtdTotalPtsAct
    {
      get
      {
        return this.GetDouble(110);
      }

      set
      {
        this.Set(110, value);
      }
    }
    #endregion //WtdTotalPtsAct

    #region WtdTotalPtsTarg
    /// <summary>
    /// Gew Gesamt_Punkte_Soll <br/>
    /// Gew Gesamt_Punkte_Soll <br/>
    /// Wtd Total_Points_Target
    /// </summary>
    public double WtdTotalPtsTarg
    {
      get
      {
        return this.GetDouble(111);
      }

      set
      {
        this.Set(111, value);
      }
    }
    #endregion //WtdTotalPtsTarg

    #region WtdTotalPtsPerc
    /// <summary>
    /// Gew Gesamt_Punkte_Proz <br/>
    /// Gew Gesamt_Punkte_Proz <br/>
    /// Wtd Total_Points_Perc
    /// </summary>
    public double WtdTotalPtsPerc
    {
      get
      {
        return this.GetPercent(112, 0);
      }

      set
      {
        this.Set(112, value);
      }
    }
    #endregion //WtdTotalPtsPerc

    #region CalculationDate
    /// <summary>
    /// Berechnungsdatum <br/>
    /// Berechnungsdatum <br/>
    /// Calculation date
    /// </summary>
    public DateTime CalculationDate
    {
      get
      {
        return this.GetDate(113);
      }

      set
      {
        this.Set(113, value);
      }
    }
    #endregion //CalculationDate

    #region ArchiveDate
    /// <summary>
    /// Archivierungsdatum <br/>
    /// Archivierungsdatum <br/>
    /// Archive Date
    /// </summary>
    public DateTime ArchiveDate
    {
      get
      {
        return this.GetDate(114);
      }

      set
      {
        this.Set(114, value);
      }
    }
    #endregion //ArchiveDate

    #region Rep
    public string Rep
    {
      get
      {
        return this.Get(115);
      }

      set
      {
        this.Set(115, value);
      }
    }
    #endregion //Rep

    #region RepGrp
    public string RepGrp
    {
      get
      {
        return this.Get(116);
      }

      set
      {
        this.Set(116, value);
      }
    }
    #endregion //RepGrp

    #region WorkOrderOpenAct
    /// <summary>
    /// Arbeitsauftrag_Offen_Ist <br/>
    /// Arbeitsauftrag_Offen_Ist <br/>
    /// Workorder_Open_Actual
    /// </summary>
    public int WorkOrderOpenAct
    {
      get
      {
        return this.GetInt32(117, 0);
      }

      set
      {
        this.Set(117, value);
      }
    }
    #endregion //WorkOrderOpenAct

    #region WorkOrderDoneAct
    /// <summary>
    /// Arbeitsauftrag_Ausgeführt_Ist <br/>
    /// Arbeitsauftrag_Ausgeführt_Ist <br/>
    /// Workorder_Done_Actual
    /// </summary>
    public int WorkOrderDoneAct
    {
      get
      {
        return this.GetInt32(118, 0);
      }

      set
      {
        this.Set(118, value);
      }
    }
    #endregion //WorkOrderDoneAct

    #region WorkOrderOpenTarg
    /// <summary>
    /// Arbeitsauftrag_Offen_Soll <br/>
    /// Arbeitsauftrag_Offen_Soll <br/>
    /// Workorder_Open_Target
    /// </summary>
    public int WorkOrderOpenTarg
    {
      get
      {
        return this.GetInt32(119, 0);
      }

      set
      {
        this.Set(119, value);
      }
    }
    #endregion //WorkOrderOpenTarg

    #region WorkOrderDoneTarg
    /// <summary>
    /// Arbeitsauftrag_Ausgeführt_Soll <br/>
    /// Arbeitsauftrag_Ausgeführt_Soll <br/>
    /// Workorder_Done_Target
    /// </summary>
    public int WorkOrderDoneTarg
    {
      get
      {
        return this.GetInt32(120, 0);
      }

      set
      {
        this.Set(120, value);
      }
    }
    #endregion //WorkOrderDoneTarg

    #region ApprovalRequired
    /// <summary>
    /// Genehmigung erforderlich <br/>
    /// Genehmigung erforderlich <br/>
    /// Approval required
    /// </summary>
    public bool ApprovalRequired
    {
      get
      {
        return this.GetBoolean(121);
      }

      set
      {
        this.Set(121, value);
      }
    }
    #endregion //ApprovalRequired

    #region ApprovedByID
    /// <summary>
    /// Genehmigt von <br/>
    /// Genehmigt von <br/>
    /// Approved by
    /// </summary>
    public int ApprovedByID
    {
      get
      {
        return this.GetInt32(122, 0);
      }

      set
      {
        this.Set(122, value);
      }
    }
    #endregion //ApprovedByID

    #region ApprovedByGrpID
    /// <summary>
    /// genehmigt von Gruppe <br/>
    /// genehmigt von Gruppe <br/>
    /// approved by group
    /// </summary>
    public int ApprovedByGrpID
    {
      get
      {
        return this.GetInt32(123, 0);
      }

      set
      {
        this.Set(123, value);
      }
    }
    #endregion //ApprovedByGrpID

    #region ApprovalDate
    /// <summary>
    /// Freigabedatum <br/>
    /// Freigabedatum <br/>
    /// Approval date
    /// </summary>
    public DateTime ApprovalDate
    {
      get
      {
        return this.GetDate(124);
      }

      set
      {
        this.Set(124, value);
      }
    }
    #endregion //ApprovalDate

    #region VerificationRequired
    /// <summary>
    /// Verifizierung erforderlich <br/>
    /// Verifizierung erforderlich <br/>
    /// Verification required
    /// </summary>
    public bool VerificationRequired
    {
      get
      {
        return this.GetBoolean(125);
      }

      set
      {
        this.Set(125, value);
      }
    }
    #endregion //VerificationRequired

    #region VerifiedByID
    /// <summary>
    /// Verifiziert von <br/>
    /// Verifiziert von <br/>
    /// Verified by
    /// </summary>
    public int VerifiedByID
    {
      get
      {
        return this.GetInt32(126, 0);
      }

      set
      {
        this.Set(126, value);
      }
    }
    #endregion //VerifiedByID

    #region VerifiedByGrpID
    /// <summary>
    /// verifiziert von Gruppe <br/>
    /// verifiziert von Gruppe <br/>
    /// verified by group
    /// </summary>
    public int VerifiedByGrpID
    {
      get
      {
        return this.GetInt32(127, 0);
      }

      set
      {
        this.Set(127, value);
      }
    }
    #endregion //VerifiedByGrpID

    #region VerificationDate
    /// <summary>
    /// Verifizierungsdatum <br/>
    /// Verifizierungsdatum <br/>
    /// Verification date
    /// </summary>
    public DateTime VerificationDate
    {
      get
      {
        return this.GetDate(128);
      }

      set
      {
        this.Set(128, value);
      }
    }
    #endregion //VerificationDate

    #region Language
    /// <summary>
    /// Sprache <br/>
    /// Sprache <br/>
    /// Language
    /// </summary>
    public string Language
    {
      get
      {
        return this.Get(129);
      }

      set
      {
        this.Set(129, value);
      }
    }
    #endregion //Language

    #region CompanyStatNo
    /// <summary>
    /// Unternehmen_Status_Nummer <br/>
    /// Unterneh_Stat_Nr <br/>
    /// Company_Status_Number
    /// </summary>
    public short CompanyStatNo
    {
      get
      {
        return this.GetInt16(130);
      }

      set
      {
        this.Set(130, value);
      }
    }
    #endregion //CompanyStatNo

    #region CompanySeqNo
    /// <summary>
    /// Unternehmen_Sequenz <br/>
    /// Unterneh_Seq_Nr <br/>
    /// Company_Sequence_No
    /// </summary>
    public int CompanySeqNo
    {
      get
      {
        return this.GetInt32(131, 0);
      }

      set
      {
        this.Set(131, value);
      }
    }
    #endregion //CompanySeqNo

    #region CostsForAccomodation
    /// <summary>
    /// Kosten für Unterkunft <br/>
    /// Kosten für Unterkunft <br/>
    /// Costs for accomodation
    /// </summary>
    public double CostsForAccomodation
    {
      get
      {
        return this.GetDouble(132);
      }

      set
      {
        this.Set(132, value);
      }
    }
    #endregion //CostsForAccomodation

    #region CostsForTransportation
    /// <summary>
    /// Kosten für Fahrkarte/-Fahrt <br/>
    /// Kosten für Fahrkarte/-Fahrt <br/>
    /// Kosten for transportation
    /// </summary>
    public double CostsForTransportation
    {
      get
      {
        return this.GetDouble(133);
      }

      set
      {
        this.Set(133, value);
      }
    }
    #endregion //CostsForTransportation

    #region CostsInternal
    /// <summary>
    /// Kosten für internes <br/>
    /// Kosten für internes <br/>
    /// Kosten internal
    /// </summary>
    public double CostsInternal
    {
      get
      {
        return this.GetDouble(134);
      }

      set
      {
        this.Set(134, value);
      }
    }
    #endregion //CostsInternal

    #region CostsForEvent
    /// <summary>
    /// Kosten für Save-The-Date <br/>
    /// Kosten für Save-The-Date <br/>
    /// Costs for event
    /// </summary>
    public double CostsForEvent
    {
      get
      {
        return this.GetDouble(135);
      }

      set
      {
        this.Set(135, value);
      }
    }
    #endregion //CostsForEvent

    #region CalcCost
    /// <summary>
    /// berechnete Kosten <br/>
    /// berechnete Kosten <br/>
    /// calculated cost
    /// </summary>
    public double CalcCost
    {
      get
      {
        return this.GetDouble(136);
      }

      set
      {
        this.Set(136, value);
      }
    }
    #endregion //CalcCost

    #region ApprovedBy
    public string ApprovedBy
    {
      get
      {
        return this.Get(137);
      }

      set
      {
        this.Set(137, value);
      }
    }
    #endregion //ApprovedBy

    #region ApprovedByGrp
    public string ApprovedByGrp
    {
      get
      {
        return this.Get(138);
      }

      set
      {
        this.Set(138, value);
      }
    }
    #endregion //ApprovedByGrp

    #region VerifiedBy
    public string VerifiedBy
    {
      get
      {
        return this.Get(139);
      }

      set
      {
        this.Set(139, value);
      }
    }
    #endregion //VerifiedBy

    #region VerifiedByGrp
    public string VerifiedByGrp
    {
      get
      {
        return this.Get(140);
      }

      set
      {
        this.Set(140, value);
      }
    }
    #endregion //VerifiedByGrp

    #region EventLocation
    /// <summary>
    /// Veranstaltungsort <br/>
    /// Veranstaltungsort <br/>
    /// Event location
    /// </summary>
    public string EventLocation
    {
      get
      {
        return this.Get(141);
      }

      set
      {
        this.Set(141, value);
      }
    }
    #endregion //EventLocation

    #region CostsForAccomodation2C
    public string CostsForAccomodation2C
    {
      get
      {
        return this.Get(142);
      }

      set
      {
        this.Set(142, value);
      }
    }
    #endregion //CostsForAccomodation2C

    #region CostsForTransportation2C
    public string CostsForTransportation2C
    {
      get
      {
        return this.Get(143);
      }

      set
      {
        this.Set(143, value);
      }
    }
    #endregion //CostsForTransportation2C

    #region CostsInternal2C
    public string CostsInternal2C
    {
      get
      {
        return this.Get(144);
      }

      set
      {
        this.Set(144, value);
      }
    }
    #endregion //CostsInternal2C

    #region CostsForEvent2C
    public string CostsForEvent2C
    {
      get
      {
        return this.Get(145);
      }

      set
      {
        this.Set(145, value);
      }
    }
    #endregion //CostsForEvent2C

    #region CalcCost2C
    public string CalcCost2C
    {
      get
      {
        return this.Get(146);
      }

      set
      {
        this.Set(146, value);
      }
    }
    #endregion //CalcCost2C

    #region CostsForAttendance
    public double CostsForAttendance
    {
      get
      {
        return this.GetDouble(147);
      }

      set
      {
        this.Set(147, value);
      }
    }
    #endregion //CostsForAttendance

    #region CostsForHospitality
    public double CostsForHospitality
    {
      get
      {
        return this.GetDouble(148);
      }

      set
      {
        this.Set(148, value);
      }
    }
    #endregion //CostsForHospitality

    #region CostsForHospitality2
    public double CostsForHospitality2
    {
      get
      {
        return this.GetDouble(149);
      }

      set
      {
        this.Set(149, value);
      }
    }
    #endregion //CostsForHospitality2

    #region CostsFees
    public double CostsFees
    {
      get
      {
        return this.GetDouble(150);
      }

      set
      {
        this.Set(150, value);
      }
    }
    #endregion //CostsFees

    #region CostsForSpeaker
    public double CostsForSpeaker
    {
      get
      {
        return this.GetDouble(151);
      }

      set
      {
        this.Set(151, value);
      }
    }
    #endregion //CostsForSpeaker

    #region CostsDonations
    public double CostsDonations
    {
      get
      {
        return this.GetDouble(152);
      }

      set
      {
        this.Set(152, value);
      }
    }
    #endregion //CostsDonations

    #region CostsForRoom
    public double CostsForRoom
    {
      get
      {
        return this.GetDouble(153);
      }

      set
      {
        this.Set(153, value);
      }
    }
    #endregion //CostsForRoom

    #region CostsOther
    /// <summary>
    /// Sonstige Kosten <br/>
    /// Sonstige Kosten <br/>
    /// Costs other
    /// </summary>
    public double CostsOther
    {
      get
      {
        return this.GetDouble(154);
      }

      set
      {
        this.Set(154, value);
      }
    }
    #endregion //CostsOther

    #region Costs1
    /// <summary>
    /// Kosten 1 <br/>
    /// Kosten 1 <br/>
    /// Costs 1
    /// </summary>
    public double Costs1
    {
      get
      {
        return this.GetDouble(155);
      }

      set
      {
        this.Set(155, value);
      }
    }
    #endregion //Costs1

    #region Costs2
    /// <summary>
    /// Kosten 2 <br/>
    /// Kosten 2 <br/>
    /// Costs 2
    /// </summary>
    public double Costs2
    {
      get
      {
        return this.GetDouble(156);
      }

      set
      {
        this.Set(156, value);
      }
    }
    #endregion //Costs2

    #region CostsForAttendance2C
    public string CostsForAttendance2C
    {
      get
      {
        return this.Get(157);
      }

      set
      {
        this.Set(157, value);
      }
    }
    #endregion //CostsForAttendance2C

    #region CostsForHospitality2C
    public string CostsForHospitality2C
    {
      get
      {
        return this.Get(158);
      }

      set
      {
        this.Set(158, value);
      }
    }
    #endregion //CostsForHospitality2C

    #region CostsForHospitality2_2C
    public string CostsForHospitality2_2C
    {
      get
      {
        return this.Get(159);
      }

      set
      {
        this.Set(159, value);
      }
    }
    #endregion //CostsForHospitality2_2C

    #region CostsFees2C
    public string CostsFees2C
    {
      get
      {
        return this.Get(160);
      }

      set
      {
        this.Set(160, value);
      }
    }
    #endregion //CostsFees2C

    #region CostsForSpeaker2C
    public string CostsForSpeaker2C
    {
      get
      {
        return this.Get(161);
      }

      set
      {
        this.Set(161, value);
      }
    }
    #endregion //CostsForSpeaker2C

    #region CostsDonations2C
    public string CostsDonations2C
    {
      get
      {
        return this.Get(162);
      }

      set
      {
        this.Set(162, value);
      }
    }
    #endregion //CostsDonations2C

    #region CostsForRoom2C
    public string CostsForRoom2C
    {
      get
      {
        return this.Get(163);
      }

      set
      {
        this.Set(163, value);
      }
    }
    #endregion //CostsForRoom2C

    #region CostsOther2C
    public string CostsOther2C
    {
      get
      {
        return this.Get(164);
      }

      set
      {
        this.Set(164, value);
      }
    }
    #endregion //CostsOther2C

    #region Costs1_2C
    public string Costs1_2C
    {
      get
      {
        return this.Get(165);
      }

      set
      {
        this.Set(165, value);
      }
    }
    #endregion //Costs1_2C

    #region Costs2_2C
    public string Costs2_2C
    {
      get
      {
        return this.Get(166);
      }

      set
      {
        this.Set(166, value);
      }
    }
    #endregion //Costs2_2C

    #region NewTime
    public TimeSpan NewTime
    {
      get
      {
        return this.GetTime(4015);
      }

      set
      {
        this.Set(4015, value);
      }
    }
    #endregion //NewTime

    #region UpdTime
    public TimeSpan UpdTime
    {
      get
      {
        return this.GetTime(4016);
      }

      set
      {
        this.Set(4016, value);
      }
    }
    #endregion //UpdTime

    #endregion //Campaign Properties

    #region Campaign Catalogs

    /// <summary>
    /// Gets the state of the campaign.
    /// </summary>
    public CampaignState CampaignState
    {
      get
      {
        return (CampaignState)this.GetInt32(9, -1);
      }
    }
    #endregion //Campaign Catalogs

    #region Campaign Former/Calculated

    /// <summary>
    /// Gets the percentage that is now complete of the campaign when it is in state active or ended.
    /// The value is taken from the weighted total points percentage, otherwise from the total points percentage.
    /// </summary>
    public int PercentComplete
    {
      get
      {
        int retVal = 0;
        if ((this.CampaignState == CampaignState.Active || this.CampaignState == CampaignState.Ended) && this.GetInt32(108, 0) > 0)
        {
          double d = this.GetDouble(112);
          if (d > 0)
          {
            retVal = (int)Math.Ceiling(d);
          }
          else
          {
            d = this.GetDouble(109);
            if (d > 0)
            {
              retVal = (int)Math.Ceiling(d);
            }
          }
        }

        return retVal;
      }
    }
    #endregion //PercentComplete

    #endregion //Eigenschaften

    #endregion //Campaign
  }
}
