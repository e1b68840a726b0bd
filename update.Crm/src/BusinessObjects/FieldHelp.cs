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
    [BusinessObject("FH")]
    public class FieldHelp : BusinessObjectBase
    {
        public FieldHelp() : base(BusinessObjectTools.GetInfoAreaService("FH")) {}

        public FieldHelp(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "FH")) { }

        public FieldHelp(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "FH"), recordId) { }

        public FieldHelp(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        { }

        public FieldHelp(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        { }

        public FieldHelp(IBusinessObject bo) : base(bo) {}

        public override IBusinessObject CreateInstance()
        {
            return new FieldHelp(InfoArea);
        }

        /// <summary>
        /// Statusnummer
        /// </summary>
        public Int16         StatNo {
            get {
                return this.GetInt16(0);
            }
            set {
                this.Set(0, value);
            }
        }

        /// <summary>
        /// Laufende Nummer
        /// </summary>
        public Int32         SeqNo {
            get {
                return this.GetInt32(1);
            }
            set {
                this.Set(1, value);
            }
        }

        /// <summary>
        /// Tabellenschlüssel
        /// </summary>
        public String        TableId {
            get {
                return this.Get(2);
            }
            set {
                this.Set(2, value);
            }
        }

        /// <summary>
        /// Feld-ID
        /// </summary>
        public Int32         FieldId {
            get {
                return this.GetInt32(3);
            }
            set {
                this.Set(3, value);
            }
        }

        /// <summary>
        /// Allgemeiner Text: Status
        /// </summary>
        public Int16         GlobalTextsStatNo {
            get {
                return this.GetInt16(4);
            }
            set {
                this.Set(4, value);
            }
        }

        /// <summary>
        /// Allgemeiner Text: Number
        /// </summary>
        public Int32         GlobalTextsSeqNo {
            get {
                return this.GetInt32(5);
            }
            set {
                this.Set(5, value);
            }
        }

        /// <summary>
        /// Allgemeiner Text 2: Status
        /// </summary>
        public Int16         GlobalTextsStatNo2 {
            get {
                return this.GetInt16(6);
            }
            set {
                this.Set(6, value);
            }
        }

        /// <summary>
        /// Allgemeiner Text 2: Number
        /// </summary>
        public Int32         GlobalTextsSeqNo2 {
            get {
                return this.GetInt32(7);
            }
            set {
                this.Set(7, value);
            }
        }

        /// <summary>
        /// Info-Bereich Feldhilfen: Status
        /// </summary>
        public Int16         FieldHelpStatNo {
            get {
                return this.GetInt16(8);
            }
            set {
                this.Set(8, value);
            }
        }

        /// <summary>
        /// Info-Bereich Feldhilfen: Number
        /// </summary>
        public Int32         FieldHelpSeqNo {
            get {
                return this.GetInt32(9);
            }
            set {
                this.Set(9, value);
            }
        }

        /// <summary>
        /// Interner Kommentar
        /// </summary>
        public String        Comment {
            get {
                return this.Get(10);
            }
            set {
                this.Set(10, value);
            }
        }

        /// <summary>
        /// Nicht überschreiben
        /// </summary>
        public Boolean       NoUpdate {
            get {
                return this.GetBoolean(11);
            }
            set {
                this.Set(11, value);
            }
        }

        /// <summary>
        /// Tabellenname
        /// </summary>
        public String        TableName {
            get {
                return this.Get(12);
            }
            set {
                this.Set(12, value);
            }
        }

        /// <summary>
        /// Feldname
        /// </summary>
        public String        FieldName {
            get {
                return this.Get(13);
            }
            set {
                this.Set(13, value);
            }
        }

        /// <summary>
        /// Kurztext
        /// </summary>
        public String        ShortText {
            get {
                return this.Get(14);
            }
            set {
                this.Set(14, value);
            }
        }

        /// <summary>
        /// Wert-Kommentar
        /// </summary>
        public String        LongText {
            get {
                return this.Get(15);
            }
            set {
                this.Set(15, value);
            }
        }

        /// <summary>
        /// Verweis
        /// </summary>
        public String        Reference {
            get {
                return this.Get(16);
            }
            set {
                this.Set(16, value);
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
        /// Allgemeiner Text 3: Status
        /// </summary>
        public Int16         GlobalTextsStatNo3 {
            get {
                return this.GetInt16(22);
            }
            set {
                this.Set(22, value);
            }
        }

        /// <summary>
        /// Allgemeiner Text 3: Number
        /// </summary>
        public Int32         GlobalTextsSeqNo3 {
            get {
                return this.GetInt32(23);
            }
            set {
                this.Set(23, value);
            }
        }

        /// <summary>
        /// Administratorinfo
        /// </summary>
        public String        AdministratorInfo {
            get {
                return this.Get(24);
            }
            set {
                this.Set(24, value);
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
