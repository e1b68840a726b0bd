using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("XK")]
    public class ExternalKey : BusinessObjectBase
    {
        public ExternalKey() : base(BusinessObjectTools.GetInfoAreaService("XK")) {}

        public ExternalKey(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "XK")) { }

        public ExternalKey(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "XK"), recordId) { }

        public ExternalKey(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        { }

        public ExternalKey(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        { }

        public ExternalKey(IBusinessObject bo) : base(bo) {}

        public override IBusinessObject CreateInstance()
        {
            return new ExternalKey(InfoArea);
        }

        /// <summary>
        /// Länder-Gruppe
        /// </summary>
        public Int16         CoGrp {
            get {
                return this.GetInt16(0);
            }
            set {
                this.Set(0, value);
            }
        }

        /// <summary>
        /// Firmennummer
        /// </summary>
        public Int32         CoNo {
            get {
                return this.GetInt32(1);
            }
            set {
                this.Set(1, value);
            }
        }

        /// <summary>
        /// Personengruppe
        /// </summary>
        public Int16         PeGrp {
            get {
                return this.GetInt16(2);
            }
            set {
                this.Set(2, value);
            }
        }

        /// <summary>
        /// Personennummer
        /// </summary>
        public Int32         PeNo {
            get {
                return this.GetInt32(3);
            }
            set {
                this.Set(3, value);
            }
        }

        /// <summary>
        /// Ref.Typ
        /// </summary>
        public String        LinkType {
            get {
                return this.Get(4006);
            }
            set {
                this.Set(4006, value);
            }
        }

        /// <summary>
        /// Ref.Infoaereastatus
        /// </summary>
        public Int16         LinkStatNo {
            get {
                return this.GetInt16(4007);
            }
            set {
                this.Set(4007, value);
            }
        }

        /// <summary>
        /// Ref.Infobereichs.Nr.
        /// </summary>
        public Int32         LinkSeqNo {
            get {
                return this.GetInt32(4008);
            }
            set {
                this.Set(4008, value);
            }
        }

        /// <summary>
        /// Ref.Posten
        /// </summary>
        public Int16         LinkPosNo {
            get {
                return this.GetInt16(7);
            }
            set {
                this.Set(7, value);
            }
        }

        /// <summary>
        /// Statusnummer
        /// </summary>
        public Int16         StatNo {
            get {
                return this.GetInt16(8);
            }
            set {
                this.Set(8, value);
            }
        }

        /// <summary>
        /// Laufende Nummer
        /// </summary>
        public Int32         SeqNo {
            get {
                return this.GetInt32(9);
            }
            set {
                this.Set(9, value);
            }
        }

        /// <summary>
        /// Quellsystem
        /// </summary>
        public String        SourceSystem {
            get {
                return this.Get(10);
            }
            set {
                this.Set(10, value);
            }
        }

        /// <summary>
        /// Quelltyp
        /// </summary>
        public String        SourceType {
            get {
                return this.Get(11);
            }
            set {
                this.Set(11, value);
            }
        }

        /// <summary>
        /// Quellschlüssel
        /// </summary>
        public String        SourceKey {
            get {
                return this.Get(12);
            }
            set {
                this.Set(12, value);
            }
        }

        /// <summary>
        /// Quell-Benutzer
        /// </summary>
        public String        SourceUserId {
            get {
                return this.Get(13);
            }
            set {
                this.Set(13, value);
            }
        }

        /// <summary>
        /// Quellschlüssel erweitert
        /// </summary>
        public String        SourceKeylong {
            get {
                return this.Get(14);
            }
            set {
                this.Set(14, value);
            }
        }

        /// <summary>
        /// Quell-Benutzer erweitert
        /// </summary>
        public String        SourceUserIdlong {
            get {
                return this.Get(15);
            }
            set {
                this.Set(15, value);
            }
        }

        /// <summary>
        /// Zielsystem
        /// </summary>
        public String        TargetSystem {
            get {
                return this.Get(16);
            }
            set {
                this.Set(16, value);
            }
        }

        /// <summary>
        /// Zieltyp
        /// </summary>
        public String        TargetType {
            get {
                return this.Get(17);
            }
            set {
                this.Set(17, value);
            }
        }

        /// <summary>
        /// Zielschlüssel
        /// </summary>
        public String        TargetKey {
            get {
                return this.Get(18);
            }
            set {
                this.Set(18, value);
            }
        }

        /// <summary>
        /// Bestand MA-Nr.
        /// </summary>
        public Int32         RepID {
            get {
                return this.GetInt32(19);
            }
            set {
                this.Set(19, value);
            }
        }

        /// <summary>
        /// Bestand MA-Gruppe
        /// </summary>
        public Int32         RepGrpID {
            get {
                return this.GetInt32(20);
            }
            set {
                this.Set(20, value);
            }
        }

        /// <summary>
        /// Letztes Synchronisationsdatum
        /// </summary>
        public Int32         LastSyncDate {
            get {
                return this.GetInt32(21);
            }
            set {
                this.Set(21, value);
            }
        }

        /// <summary>
        /// Letzte Synchronisationszeit
        /// </summary>
        public Int32         LastSyncTime {
            get {
                return this.GetInt32(22);
            }
            set {
                this.Set(22, value);
            }
        }

        /// <summary>
        /// Zuordnungsstatus
        /// </summary>
        public String        MatchupStatus {
            get {
                return this.Get(23);
            }
            set {
                this.Set(23, value);
            }
        }

        /// <summary>
        /// Datum der Zuordnung
        /// </summary>
        public DateTime      MatchupDate {
            get {
                return this.GetDate(24);
            }
            set {
                this.Set(24, value);
            }
        }

        /// <summary>
        /// Zeit der Zuordnung
        /// </summary>
        public TimeSpan      MatchupTime {
            get {
                return this.GetTime(25);
            }
            set {
                this.Set(25, value);
            }
        }

        /// <summary>
        /// Zuordnung/Entzug
        /// </summary>
        public String        MatchupMode {
            get {
                return this.Get(26);
            }
            set {
                this.Set(26, value);
            }
        }

        /// <summary>
        /// Flag
        /// </summary>
        public Int32         Flags {
            get {
                return this.GetInt32(27);
            }
            set {
                this.Set(27, value);
            }
        }

        /// <summary>
        /// Text
        /// </summary>
        public String        Text {
            get {
                return this.Get(28);
            }
            set {
                this.Set(28, value);
            }
        }

        /// <summary>
        /// Tabellenname
        /// </summary>
        public String        TableName {
            get {
                return this.Get(29);
            }
            set {
                this.Set(29, value);
            }
        }

        /// <summary>
        /// Firma
        /// </summary>
        public String        Company {
            get {
                return this.Get(30);
            }
            set {
                this.Set(30, value);
            }
        }

        /// <summary>
        /// Person
        /// </summary>
        public String        Person {
            get {
                return this.Get(31);
            }
            set {
                this.Set(31, value);
            }
        }

        /// <summary>
        /// Verantw.Gesellschaft
        /// </summary>
        public String        Rep {
            get {
                return this.Get(32);
            }
            set {
                this.Set(32, value);
            }
        }

        /// <summary>
        /// Gruppe/Abteilung
        /// </summary>
        public String        RepGrp {
            get {
                return this.Get(33);
            }
            set {
                this.Set(33, value);
            }
        }

        /// <summary>
        /// Erstelldatum
        /// </summary>
        public DateTime      New {
            get {
                return this.GetDate(4010);
            }
            set {
                this.Set(4010, value);
            }
        }

        /// <summary>
        /// Letztes Änderungsdatum
        /// </summary>
        public DateTime      Upd {
            get {
                return this.GetDate(4011);
            }
            set {
                this.Set(4011, value);
            }
        }

        /// <summary>
        /// Löschkennzeichen
        /// </summary>
        public Boolean       DelCd {
            get {
                return this.GetBoolean(4013);
            }
            set {
                this.Set(4013, value);
            }
        }

        /// <summary>
        /// Sachbearbeiter-Nr.
        /// </summary>
        public Int16         Astnr {
            get {
                return this.GetInt16(4012);
            }
            set {
                this.Set(4012, value);
            }
        }

        /// <summary>
        /// Änderungskennzeichen
        /// </summary>
        public Boolean       CmCd {
            get {
                return this.GetBoolean(4014);
            }
            set {
                this.Set(4014, value);
            }
        }

        /// <summary>
        /// New-Time
        /// </summary>
        public TimeSpan      NewTime {
            get {
                return this.GetTime(4015);
            }
            set {
                this.Set(4015, value);
            }
        }

        /// <summary>
        /// Änderungsdatum
        /// </summary>
        public TimeSpan      UpdTime {
            get {
                return this.GetTime(4016);
            }
            set {
                this.Set(4016, value);
            }
        }
    }
}
