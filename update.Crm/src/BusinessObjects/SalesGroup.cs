namespace update.Crm.BusinessObjects
{
    using System.CodeDom.Compiler;

    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Crm.Schema;
    using update.Lib.Contracts.Services;

    /// <summary>
    /// <para>Klasse für das Infobereichsobjekt SalesGroup.</para>
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [BusinessObject("SB", Vertical = update.Lib.Contracts.VerticalType.SuHF)]
    [BusinessObject("SB", Vertical = update.Lib.Contracts.VerticalType.CRM)]
    public class SalesGroup : BusinessObjectBase
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SalesGroup"/>-Klasse.
        /// </summary>
        public SalesGroup() : base(BusinessObjectTools.GetInfoAreaService("SB")) {}

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SalesGroup"/>-Klasse.
        /// </summary>
        /// <param name="services">Servicecontainer</param>
        public SalesGroup (IServiceLocator services) : this (BusinessObjectTools.GetInfoAreaService (services, "SB")) {}

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SalesGroup"/>-Klasse.
        /// </summary>
        /// <param name="services">Servicecontainer</param>
        /// <param name="recordId">Datensatzschlüssel</param>
        public SalesGroup (IServiceLocator services, RecordId recordId) : this (BusinessObjectTools.GetInfoAreaService (services, "SB"), recordId) {}

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SalesGroup"/>-Klasse.
        /// </summary>
        /// <param name="infoArea">Infobereich</param>
        /// <param name="defaultsName">Maskenname Vorbelegung</param>
        public SalesGroup(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SalesGroup"/>-Klasse.
        /// </summary>
        /// <param name="infoArea">Infobereich</param>
        /// <param name="recordId">Datensatzschlüssel</param>
        public SalesGroup(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SalesGroup"/>-Klasse.
        /// </summary>
        /// <param name="bo">IBusinessObject</param>
        public SalesGroup(IBusinessObject bo) : base(bo) {}

        /// <summary>
        /// Erstellt eine neue Instanz der <see cref="SalesGroup"/>-Klasse.
        /// </summary>
        public override IBusinessObject CreateInstance()
        {
            return new SalesGroup(this.InfoArea);
        }

        #region public properties
        /// <summary>
        /// <para>Eigenschaft für Feld Rep2ID.</para>
        /// <para>Entity ID des Mitarbeiters, mit dem die Gruppe in Verbindung steht</para>
        /// </summary>
        public int Rep2ID
        {
            get { return this.GetInt32(SalesGroupFieldIds.Rep2ID); }
            set { this.Set(SalesGroupFieldIds.Rep2ID, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld StatNo.</para>
        /// </summary>
        public short StatNo
        {
            get { return this.GetInt16(SalesGroupFieldIds.StatNo); }
            set { this.Set(SalesGroupFieldIds.StatNo, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld ABC.</para>
        /// <para>Klasse</para>
        /// </summary>
        public string ABC
        {
            get { return this.Get(SalesGroupFieldIds.ABC); }
            set { this.Set(SalesGroupFieldIds.ABC, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld LeadStatus.</para>
        /// <para>Kaltakquise-Status</para>
        /// </summary>
        public string LeadStatus
        {
            get { return this.Get(SalesGroupFieldIds.LeadStatus); }
            set { this.Set(SalesGroupFieldIds.LeadStatus, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld Area.</para>
        /// <para>Gebiet</para>
        /// </summary>
        public string Area
        {
            get { return this.Get(SalesGroupFieldIds.Area); }
            set { this.Set(SalesGroupFieldIds.Area, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld KeyAccount.</para>
        /// </summary>
        public string KeyAccount
        {
            get { return this.Get(SalesGroupFieldIds.KeyAccount); }
            set { this.Set(SalesGroupFieldIds.KeyAccount, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld Ranking.</para>
        /// <para>Entity ID der Bewertung</para>
        /// </summary>
        public int Ranking
        {
            get { return this.GetInt32(SalesGroupFieldIds.Ranking); }
            set { this.Set(SalesGroupFieldIds.Ranking, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld VisitFrq.</para>
        /// <para>Besuchskarenz</para>
        /// </summary>
        public short VisitFrq
        {
            get { return this.GetInt16(SalesGroupFieldIds.VisitFrq); }
            set { this.Set(SalesGroupFieldIds.VisitFrq, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld VisitUnit.</para>
        /// <para>Karenzeinheit</para>
        /// </summary>
        public string VisitUnit
        {
            get { return this.Get(SalesGroupFieldIds.VisitUnit); }
            set { this.Set(SalesGroupFieldIds.VisitUnit, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld VisitDay.</para>
        /// <para>Tage f. Besuch</para>
        /// </summary>
        public string VisitDay
        {
            get { return this.Get(SalesGroupFieldIds.VisitDay); }
            set { this.Set(SalesGroupFieldIds.VisitDay, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld VisitFrom.</para>
        /// </summary>
        public System.TimeSpan VisitFrom
        {
            get { return this.GetTime(SalesGroupFieldIds.VisitFrom); }
            set { this.Set(SalesGroupFieldIds.VisitFrom, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld VisitTo.</para>
        /// </summary>
        public System.TimeSpan VisitTo
        {
            get { return this.GetTime(SalesGroupFieldIds.VisitTo); }
            set { this.Set(SalesGroupFieldIds.VisitTo, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld TelFrq.</para>
        /// </summary>
        public short TelFrq
        {
            get { return this.GetInt16(SalesGroupFieldIds.TelFrq); }
            set { this.Set(SalesGroupFieldIds.TelFrq, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld TelUnit.</para>
        /// </summary>
        public string TelUnit
        {
            get { return this.Get(SalesGroupFieldIds.TelUnit); }
            set { this.Set(SalesGroupFieldIds.TelUnit, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld TelDay.</para>
        /// </summary>
        public string TelDay
        {
            get { return this.Get(SalesGroupFieldIds.TelDay); }
            set { this.Set(SalesGroupFieldIds.TelDay, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld TelFrom.</para>
        /// </summary>
        public System.TimeSpan TelFrom
        {
            get { return this.GetTime(SalesGroupFieldIds.TelFrom); }
            set { this.Set(SalesGroupFieldIds.TelFrom, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld TelTo.</para>
        /// </summary>
        public System.TimeSpan TelTo
        {
            get { return this.GetTime(SalesGroupFieldIds.TelTo); }
            set { this.Set(SalesGroupFieldIds.TelTo, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeK1.</para>
        /// </summary>
        public string FreeK1
        {
            get { return this.Get(SalesGroupFieldIds.FreeK1); }
            set { this.Set(SalesGroupFieldIds.FreeK1, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeK2.</para>
        /// </summary>
        public string FreeK2
        {
            get { return this.Get(SalesGroupFieldIds.FreeK2); }
            set { this.Set(SalesGroupFieldIds.FreeK2, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeK3.</para>
        /// </summary>
        public string FreeK3
        {
            get { return this.Get(SalesGroupFieldIds.FreeK3); }
            set { this.Set(SalesGroupFieldIds.FreeK3, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeC1.</para>
        /// </summary>
        public string FreeC1
        {
            get { return this.Get(SalesGroupFieldIds.FreeC1); }
            set { this.Set(SalesGroupFieldIds.FreeC1, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeC2.</para>
        /// </summary>
        public string FreeC2
        {
            get { return this.Get(SalesGroupFieldIds.FreeC2); }
            set { this.Set(SalesGroupFieldIds.FreeC2, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeC3.</para>
        /// </summary>
        public string FreeC3
        {
            get { return this.Get(SalesGroupFieldIds.FreeC3); }
            set { this.Set(SalesGroupFieldIds.FreeC3, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeN1.</para>
        /// </summary>
        public int FreeN1
        {
            get { return this.GetInt32(SalesGroupFieldIds.FreeN1); }
            set { this.Set(SalesGroupFieldIds.FreeN1, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeN2.</para>
        /// </summary>
        public int FreeN2
        {
            get { return this.GetInt32(SalesGroupFieldIds.FreeN2); }
            set { this.Set(SalesGroupFieldIds.FreeN2, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeN3.</para>
        /// </summary>
        public int FreeN3
        {
            get { return this.GetInt32(SalesGroupFieldIds.FreeN3); }
            set { this.Set(SalesGroupFieldIds.FreeN3, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeD1.</para>
        /// </summary>
        public System.DateTime FreeD1
        {
            get { return this.GetDate(SalesGroupFieldIds.FreeD1); }
            set { this.Set(SalesGroupFieldIds.FreeD1, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeD2.</para>
        /// </summary>
        public System.DateTime FreeD2
        {
            get { return this.GetDate(SalesGroupFieldIds.FreeD2); }
            set { this.Set(SalesGroupFieldIds.FreeD2, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeD3.</para>
        /// </summary>
        public System.DateTime FreeD3
        {
            get { return this.GetDate(SalesGroupFieldIds.FreeD3); }
            set { this.Set(SalesGroupFieldIds.FreeD3, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeL1.</para>
        /// </summary>
        public bool FreeL1
        {
            get { return this.GetBoolean(SalesGroupFieldIds.FreeL1); }
            set { this.Set(SalesGroupFieldIds.FreeL1, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeL2.</para>
        /// </summary>
        public bool FreeL2
        {
            get { return this.GetBoolean(SalesGroupFieldIds.FreeL2); }
            set { this.Set(SalesGroupFieldIds.FreeL2, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeL3.</para>
        /// </summary>
        public bool FreeL3
        {
            get { return this.GetBoolean(SalesGroupFieldIds.FreeL3); }
            set { this.Set(SalesGroupFieldIds.FreeL3, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld Person.</para>
        /// </summary>
        public string Person
        {
            get { return this.Get(SalesGroupFieldIds.Person); }
            set { this.Set(SalesGroupFieldIds.Person, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld New (4010).</para>
        /// <para>Anlage</para>
        /// </summary>
        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld Upd (4011).</para>
        /// <para>letzte Änderung</para>
        /// </summary>
        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld DelCd (4013).</para>
        /// <para>Löschkennz.</para>
        /// </summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld Astnr (4012).</para>
        /// <para>Anlage-Mitarbeiter</para>
        /// </summary>
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld CmCd (4014).</para>
        /// <para>Synchro. Contact-Manager Kennzeichen</para>
        /// </summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeDec1.</para>
        /// </summary>
        public double FreeDec1
        {
            get { return this.GetDouble(SalesGroupFieldIds.FreeDec1); }
            set { this.Set(SalesGroupFieldIds.FreeDec1, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeDec2.</para>
        /// </summary>
        public double FreeDec2
        {
            get { return this.GetDouble(SalesGroupFieldIds.FreeDec2); }
            set { this.Set(SalesGroupFieldIds.FreeDec2, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeDec3.</para>
        /// </summary>
        public double FreeDec3
        {
            get { return this.GetDouble(SalesGroupFieldIds.FreeDec3); }
            set { this.Set(SalesGroupFieldIds.FreeDec3, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeP1.</para>
        /// </summary>
        public double FreeP1
        {
            get { return this.GetPercent(SalesGroupFieldIds.FreeP1); }
            set { this.Set(SalesGroupFieldIds.FreeP1, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeP2.</para>
        /// </summary>
        public double FreeP2
        {
            get { return this.GetPercent(SalesGroupFieldIds.FreeP2); }
            set { this.Set(SalesGroupFieldIds.FreeP2, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld FreeP3.</para>
        /// </summary>
        public double FreeP3
        {
            get { return this.GetPercent(SalesGroupFieldIds.FreeP3); }
            set { this.Set(SalesGroupFieldIds.FreeP3, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld CoGrp.</para>
        /// </summary>
        public short CoGrp
        {
            get { return this.GetInt16(SalesGroupFieldIds.CoGrp); }
            set { this.Set(SalesGroupFieldIds.CoGrp, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld CoNo.</para>
        /// </summary>
        public int CoNo
        {
            get { return this.GetInt32(SalesGroupFieldIds.CoNo); }
            set { this.Set(SalesGroupFieldIds.CoNo, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld PeGrp.</para>
        /// </summary>
        public short PeGrp
        {
            get { return this.GetInt16(SalesGroupFieldIds.PeGrp); }
            set { this.Set(SalesGroupFieldIds.PeGrp, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld PeNo.</para>
        /// </summary>
        public int PeNo
        {
            get { return this.GetInt32(SalesGroupFieldIds.PeNo); }
            set { this.Set(SalesGroupFieldIds.PeNo, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld Rep2GrpID.</para>
        /// </summary>
        public int Rep2GrpID
        {
            get { return this.GetInt32(SalesGroupFieldIds.Rep2GrpID); }
            set { this.Set(SalesGroupFieldIds.Rep2GrpID, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld Rep2.</para>
        /// </summary>
        public string Rep2
        {
            get { return this.Get(SalesGroupFieldIds.Rep2); }
            set { this.Set(SalesGroupFieldIds.Rep2, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld Rep2Grp.</para>
        /// </summary>
        public string Rep2Grp
        {
            get { return this.Get(SalesGroupFieldIds.Rep2Grp); }
            set { this.Set(SalesGroupFieldIds.Rep2Grp, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld MainPersonSystem.</para>
        /// </summary>
        public string MainPersonSystem
        {
            get { return this.Get(SalesGroupFieldIds.MainPersonSystem); }
            set { this.Set(SalesGroupFieldIds.MainPersonSystem, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld MainPersonKey.</para>
        /// </summary>
        public string MainPersonKey
        {
            get { return this.Get(SalesGroupFieldIds.MainPersonKey); }
            set { this.Set(SalesGroupFieldIds.MainPersonKey, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_ManagementFunction.</para>
        /// </summary>
        public string SD_ManagementFunction
        {
            get { return this.Get(SalesGroupFieldIds.SD_ManagementFunction); }
            set { this.Set(SalesGroupFieldIds.SD_ManagementFunction, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_RepID.</para>
        /// </summary>
        public int SD_RepID
        {
            get { return this.GetInt32(SalesGroupFieldIds.SD_RepID); }
            set { this.Set(SalesGroupFieldIds.SD_RepID, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_CoGrp.</para>
        /// </summary>
        public short SD_CoGrp
        {
            get { return this.GetInt16(SalesGroupFieldIds.SD_CoGrp); }
            set { this.Set(SalesGroupFieldIds.SD_CoGrp, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_CoNo.</para>
        /// </summary>
        public int SD_CoNo
        {
            get { return this.GetInt32(SalesGroupFieldIds.SD_CoNo); }
            set { this.Set(SalesGroupFieldIds.SD_CoNo, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_PeGrp.</para>
        /// </summary>
        public short SD_PeGrp
        {
            get { return this.GetInt16(SalesGroupFieldIds.SD_PeGrp); }
            set { this.Set(SalesGroupFieldIds.SD_PeGrp, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_PeNo.</para>
        /// </summary>
        public int SD_PeNo
        {
            get { return this.GetInt32(SalesGroupFieldIds.SD_PeNo); }
            set { this.Set(SalesGroupFieldIds.SD_PeNo, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_ValidFrom.</para>
        /// </summary>
        public System.DateTime SD_ValidFrom
        {
            get { return this.GetDate(SalesGroupFieldIds.SD_ValidFrom); }
            set { this.Set(SalesGroupFieldIds.SD_ValidFrom, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_ValidTo.</para>
        /// </summary>
        public System.DateTime SD_ValidTo
        {
            get { return this.GetDate(SalesGroupFieldIds.SD_ValidTo); }
            set { this.Set(SalesGroupFieldIds.SD_ValidTo, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_MainContactPerson.</para>
        /// </summary>
        public bool SD_MainContactPerson
        {
            get { return this.GetBoolean(SalesGroupFieldIds.SD_MainContactPerson); }
            set { this.Set(SalesGroupFieldIds.SD_MainContactPerson, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_Generated.</para>
        /// </summary>
        public bool SD_Generated
        {
            get { return this.GetBoolean(SalesGroupFieldIds.SD_Generated); }
            set { this.Set(SalesGroupFieldIds.SD_Generated, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_Rep.</para>
        /// </summary>
        public string SD_Rep
        {
            get { return this.Get(SalesGroupFieldIds.SD_Rep); }
            set { this.Set(SalesGroupFieldIds.SD_Rep, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_Company.</para>
        /// </summary>
        public string SD_Company
        {
            get { return this.Get(SalesGroupFieldIds.SD_Company); }
            set { this.Set(SalesGroupFieldIds.SD_Company, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld SD_Person.</para>
        /// </summary>
        public string SD_Person
        {
            get { return this.Get(SalesGroupFieldIds.SD_Person); }
            set { this.Set(SalesGroupFieldIds.SD_Person, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld NewTime (4015).</para>
        /// <para>Anlage - Uhrzeit</para>
        /// </summary>
        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>
        /// <para>Eigenschaft für Feld UpdTime (4016).</para>
        /// <para>letzte Änderung - Uhrzeit</para>
        /// </summary>
        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
        #endregion public properties
    }
}
