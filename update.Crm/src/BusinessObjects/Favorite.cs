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
    [BusinessObject("FV")]
    public class Favorite : BusinessObjectBase
    {
        public Favorite() : base(BusinessObjectTools.GetInfoAreaService("FV")) {}

        public Favorite(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "FV")) { }

        public Favorite(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "FV"), recordId) { }

        public Favorite(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        { }

        public Favorite(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        { }

        public Favorite(IBusinessObject bo) : base(bo) {}

        public override IBusinessObject CreateInstance()
        {
            return new Favorite(InfoArea);
        }

        /// <summary>
        /// Userscreen Sachbearbeiter-Nr.
        /// </summary>
        public Int32         RepID {
            get {
                return this.GetInt32(0);
            }
            set {
                this.Set(0, value);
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
        public Int16         LinkItemNo {
            get {
                return this.GetInt16(4);
            }
            set {
                this.Set(4, value);
            }
        }

        /// <summary>
        /// Aktiv im FSD
        /// </summary>
        public Boolean       Win {
            get {
                return this.GetBoolean(5);
            }
            set {
                this.Set(5, value);
            }
        }

        /// <summary>
        /// Aktiv im Web
        /// </summary>
        public Boolean       Web {
            get {
                return this.GetBoolean(6);
            }
            set {
                this.Set(6, value);
            }
        }

        /// <summary>
        /// Aktiv im PDA
        /// </summary>
        public Boolean       Pda {
            get {
                return this.GetBoolean(7);
            }
            set {
                this.Set(7, value);
            }
        }

        /// <summary>
        /// Aktiv im Mobil
        /// </summary>
        public Boolean       Mobile {
            get {
                return this.GetBoolean(8);
            }
            set {
                this.Set(8, value);
            }
        }

        /// <summary>
        /// Kategorie
        /// </summary>
        public String        Category {
            get {
                return this.Get(9);
            }
            set {
                this.Set(9, value);
            }
        }

        public String        Rep {
            get {
                return this.Get(10);
            }
            set {
                this.Set(10, value);
            }
        }

        /// <summary>
        /// Typ
        /// </summary>
        [BusinessObjectField("Type")]
        public String        Type_ {
            get {
                return this.Get(11);
            }
            set {
                this.Set(11, value);
            }
        }

        /// <summary>
        /// Favorit
        /// </summary>
        [BusinessObjectField("Favorite")]
        public String        Favorite_ {
            get {
                return this.Get(12);
            }
            set {
                this.Set(12, value);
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
        /// Groupware
        /// </summary>
        public Boolean       Groupware {
            get {
                return this.GetBoolean(18);
            }
            set {
                this.Set(18, value);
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
