using System;
using System.CodeDom.Compiler;
using update.Crm.Contracts;
using update.Crm.Schema;
using update.Configuration.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Commentaires
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [BusinessObject("NO")]
    public class Comments : BusinessObjectBase
    {

        #region [ Constructors ]

        public Comments() : base(BusinessObjectTools.GetInfoAreaService("NO")) { }
        public Comments(IServiceLocator services):this(BusinessObjectTools.GetInfoAreaService(services, "NO")){}
        public Comments(IServiceLocator services, RecordId recordId):this(BusinessObjectTools.GetInfoAreaService(services, "NO"), recordId){}
        public Comments(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}
        public Comments(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        public Comments(IBusinessObject bo) : base(bo) { }

        #endregion

        #region [ BusinessObject Properties ]

        public override IBusinessObject CreateInstance()
        {
            return new Comments(this.InfoArea);
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Vorgangsgruppe
        /// </summary>
        public short CoGrp
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Vorgangsnummer
        /// </summary>
        public int CoNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

        /// <summary>
        /// Personen-/Adress-Gruppe
        /// </summary>
        public short PeGrp
        {
            get { return this.GetInt16(2); }
            set { this.Set(2, value); }
        }

        /// <summary>
        /// Personen-/Adress-Nummer
        /// </summary>
        public int PeNo
        {
            get { return this.GetInt32(3); }
            set { this.Set(3, value); }
        }

        /// <summary>
        /// Datum
        /// </summary>
        public DateTime Date
        {
            get { return this.GetDate(4); }
            set { this.Set(4, value); }
        }

        /// <summary>
        /// Repräsentantnummer
        /// </summary>
        public int RepID
        {
            get { return this.GetInt32(5); }
            set { this.Set(5, value); }
        }

        /// <summary>
        /// Memotyp
        /// </summary>
        public string NoteType
        {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }

        /// <summary>
        /// privat
        /// </summary>
        public bool Private
        {
            get { return this.GetBoolean(7); }
            set { this.Set(7, value); }
        }

        /// <summary>
        /// Statusnummer
        /// </summary>
        public short StatNo
        {
            get { return this.GetInt16(8); }
            set { this.Set(8, value); }
        }

        /// <summary>
        /// laufende Nummer
        /// </summary>
        public int SeqNo
        {
            get { return this.GetInt32(9); }
            set { this.Set(9, value); }
        }

        /// <summary>
        /// Verknüpfung mit Memotyp
        /// </summary>
        public string LinkType
        {
            get { return this.Get(4006); }
            set { this.Set(4006, value); }
        }

        /// <summary>
        /// Verknüpfung mit Statusnummer
        /// </summary>
        public short LinkStatNo
        {
            get { return this.GetInt16(4007); }
            set { this.Set(4007, value); }
        }

        /// <summary>
        /// Verknüpfung mit Lfd. Nummer
        /// </summary>
        public int LinkSeqNo
        {
            get { return this.GetInt32(4008); }
            set { this.Set(4008, value); }
        }

        /// <summary>
        /// Verknüpfung Positionsnummer
        /// </summary>
        public short LinkPosNo
        {
            get { return this.GetInt16(13); }
            set { this.Set(13, value); }
        }

        /// <summary>
        /// Repräsentantengruppe
        /// </summary>
        public int RepGrpID
        {
            get { return this.GetInt32(14); }
            set { this.Set(14, value); }
        }

        /// <summary>
        /// Text
        /// </summary>
        public string Text
        {
            get { return this.Get(15); }
            set { this.Set(15, value); }
        }

        /// <summary>
        /// 1. Freier Schlüssel
        /// </summary>
        public string FreeK1
        {
            get { return this.Get(16); }
            set { this.Set(16, value); }
        }

        /// <summary>
        /// 2. Freier Schlüssel
        /// </summary>
        public string FreeK2
        {
            get { return this.Get(17); }
            set { this.Set(17, value); }
        }

        /// <summary>
        /// 3. Freier Schlüssel
        /// </summary>
        public string FreeK3
        {
            get { return this.Get(18); }
            set { this.Set(18, value); }
        }

        /// <summary>
        /// 4. Freier Schlüssel
        /// </summary>
        public string FreeK4
        {
            get { return this.Get(19); }
            set { this.Set(19, value); }
        }

        /// <summary>
        /// 5. Freier Schlüssel
        /// </summary>
        public string FreeK5
        {
            get { return this.Get(20); }
            set { this.Set(20, value); }
        }

        /// <summary>
        /// 1. Freier Alpha Code
        /// </summary>
        public string FreeC1
        {
            get { return this.Get(21); }
            set { this.Set(21, value); }
        }

        /// <summary>
        /// 2. Freier Alpha Code
        /// </summary>
        public string FreeC2
        {
            get { return this.Get(22); }
            set { this.Set(22, value); }
        }

        /// <summary>
        /// 3. Freier Alpha Code
        /// </summary>
        public string FreeC3
        {
            get { return this.Get(23); }
            set { this.Set(23, value); }
        }

        /// <summary>
        /// 4. Freier Alpha-Code
        /// </summary>
        public string FreeC4
        {
            get { return this.Get(24); }
            set { this.Set(24, value); }
        }

        /// <summary>
        /// 5. Freier Alpha-Code
        /// </summary>
        public string FreeC5
        {
            get { return this.Get(25); }
            set { this.Set(25, value); }
        }

        /// <summary>
        /// 1. Freier numerischer Code
        /// </summary>
        public int FreeN1
        {
            get { return this.GetInt32(26); }
            set { this.Set(26, value); }
        }

        /// <summary>
        /// 2. Freier numerischer Code
        /// </summary>
        public int FreeN2
        {
            get { return this.GetInt32(27); }
            set { this.Set(27, value); }
        }

        /// <summary>
        /// 3. Freier numerischer Code
        /// </summary>
        public int FreeN3
        {
            get { return this.GetInt32(28); }
            set { this.Set(28, value); }
        }

        /// <summary>
        /// 4. Freier numerischer Code
        /// </summary>
        public int FreeN4
        {
            get { return this.GetInt32(29); }
            set { this.Set(29, value); }
        }

        /// <summary>
        /// 5. Freier numerischer Code
        /// </summary>
        public int FreeN5
        {
            get { return this.GetInt32(30); }
            set { this.Set(30, value); }
        }

        /// <summary>
        /// 1. Freies Datum
        /// </summary>
        public DateTime FreeD1
        {
            get { return this.GetDate(31); }
            set { this.Set(31, value); }
        }

        /// <summary>
        /// 2. Freies Datum
        /// </summary>
        public DateTime FreeD2
        {
            get { return this.GetDate(32); }
            set { this.Set(32, value); }
        }

        /// <summary>
        /// 3. Freies Datum
        /// </summary>
        public DateTime FreeD3
        {
            get { return this.GetDate(33); }
            set { this.Set(33, value); }
        }

        /// <summary>
        /// 4. Freies Datum
        /// </summary>
        public DateTime FreeD4
        {
            get { return this.GetDate(34); }
            set { this.Set(34, value); }
        }

        /// <summary>
        /// 5. Freies Datum
        /// </summary>
        public DateTime FreeD5
        {
            get { return this.GetDate(35); }
            set { this.Set(35, value); }
        }

        /// <summary>
        /// 1. Freier Logical Code
        /// </summary>
        public bool FreeL1
        {
            get { return this.GetBoolean(36); }
            set { this.Set(36, value); }
        }

        /// <summary>
        /// 2. Freier Logical Code
        /// </summary>
        public bool FreeL2
        {
            get { return this.GetBoolean(37); }
            set { this.Set(37, value); }
        }

        /// <summary>
        /// 3. Freier Logical Code
        /// </summary>
        public bool FreeL3
        {
            get { return this.GetBoolean(38); }
            set { this.Set(38, value); }
        }

        /// <summary>
        /// 1. Freie Zahl
        /// </summary>
        public double FreeDec1
        {
            get { return this.GetDouble(39); }
            set { this.Set(39, value); }
        }

        /// <summary>
        /// 2. Freie Zahl
        /// </summary>
        public double FreeDec2
        {
            get { return this.GetDouble(40); }
            set { this.Set(40, value); }
        }

        /// <summary>
        /// 3. Freie Zahl
        /// </summary>
        public double FreeDec3
        {
            get { return this.GetDouble(41); }
            set { this.Set(41, value); }
        }

        /// <summary>
        /// 4. Freie Zahl
        /// </summary>
        public double FreeDec4
        {
            get { return this.GetDouble(42); }
            set { this.Set(42, value); }
        }

        /// <summary>
        /// 5. Freie Zahl
        /// </summary>
        public double FreeDec5
        {
            get { return this.GetDouble(43); }
            set { this.Set(43, value); }
        }

        /// <summary>
        /// 1. Freier Prozent
        /// </summary>
        public double FreeP1
        {
            get { return this.GetPercent(44); }
            set { this.Set(44, value); }
        }

        /// <summary>
        /// 2. Freier Prozent
        /// </summary>
        public double FreeP2
        {
            get { return this.GetPercent(45); }
            set { this.Set(45, value); }
        }

        /// <summary>
        /// 3. Freier Prozent
        /// </summary>
        public double FreeP3
        {
            get { return this.GetPercent(46); }
            set { this.Set(46, value); }
        }

        /// <summary>
        /// Person
        /// </summary>
        public string Person
        {
            get { return this.Get(47); }
            set { this.Set(47, value); }
        }

        /// <summary>
        /// Tabellenname
        /// </summary>
        public string TableName
        {
            get { return this.Get(48); }
            set { this.Set(48, value); }
        }

        /// <summary>
        /// Repräsentant
        /// </summary>
        public string Rep
        {
            get { return this.Get(49); }
            set { this.Set(49, value); }
        }

        /// <summary>
        /// Repräsentantengruppe
        /// </summary>
        public string RepGrp
        {
            get { return this.Get(50); }
            set { this.Set(50, value); }
        }

        /// <summary>
        /// Datum angelegt
        /// </summary>
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>
        /// Datum letzte Änderung
        /// </summary>
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>
        /// gelöscht
        /// </summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        /// <summary>
        /// AniStnr Letzter Änderer
        /// </summary>
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        /// <summary>
        /// CMSync
        /// </summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>
        /// Verknüpfung mit Status Idee
        /// </summary>
        public short IdeaStatNo
        {
            get { return this.GetInt16(56); }
            set { this.Set(56, value); }
        }

        /// <summary>
        /// Verknüpfung mit Lfd. Nr. Idee
        /// </summary>
        public int IdeaSeqNo
        {
            get { return this.GetInt32(57); }
            set { this.Set(57, value); }
        }

        /// <summary>
        /// Idea
        /// </summary>
        public string Idea
        {
            get { return this.Get(58); }
            set { this.Set(58, value); }
        }

        /// <summary>
        /// Anlegezeit
        /// </summary>
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>
        /// Letzt änderungszeit
        /// </summary>
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
        #endregion

    }
}
