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
    [BusinessObject("XP")]
    public class ExtPersonKey : BusinessObjectBase
    {
        public ExtPersonKey() : base(BusinessObjectTools.GetInfoAreaService("XP")) {}

        public ExtPersonKey(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "XP")) { }

        public ExtPersonKey(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "XP"), recordId) { }

        public ExtPersonKey(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        { }

        public ExtPersonKey(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        { }

        public ExtPersonKey(IBusinessObject bo) : base(bo) {}

        public override IBusinessObject CreateInstance()
        {
            return new ExtPersonKey(InfoArea);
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
        /// Ext.System
        /// </summary>
        public String        ExtSystem {
            get {
                return this.Get(4);
            }
            set {
                this.Set(4, value);
            }
        }

        /// <summary>
        /// Ext.Schlüssel
        /// </summary>
        public String        ExtKey {
            get {
                return this.Get(5);
            }
            set {
                this.Set(5, value);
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
