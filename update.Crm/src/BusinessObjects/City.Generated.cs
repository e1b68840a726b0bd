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
    /// City
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [BusinessObject("OR")]
    public class City : BusinessObjectBase
    {

        #region [ Constructors ]

        public City() : base(BusinessObjectTools.GetInfoAreaService("OR")) { }
        public City(IServiceLocator services):this(BusinessObjectTools.GetInfoAreaService(services, "OR")){}
        public City(IServiceLocator services, RecordId recordId):this(BusinessObjectTools.GetInfoAreaService(services, "OR"), recordId){}
        public City(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}
        public City(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }
        public City(IBusinessObject bo) : base(bo) { }

        #endregion

        #region [ BusinessObject Properties ]

        public override IBusinessObject CreateInstance()
        {
            return new City(this.InfoArea);
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Land
        /// </summary>
        public string Country
        {
            get { return this.Get(0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Kreis
        /// </summary>
        public string County
        {
            get { return this.Get(CityFieldIds.County); }
            set { this.Set(CityFieldIds.County, value); }
        }

        /// <summary>
        /// Von PLZ
        /// </summary>
        public string FromPC
        {
            get { return this.Get(CityFieldIds.FromPC); }
            set { this.Set(CityFieldIds.FromPC, value); }
        }

        /// <summary>
        /// Postleitzahl
        /// </summary>
        public short Postcode
        {
            get { return this.GetInt16(CityFieldIds.Postcode); }
            set { this.Set(CityFieldIds.Postcode, value); }
        }

        /// <summary>
        /// Bis zur PLZ
        /// </summary>
        public string ToPC
        {
            get { return this.Get(CityFieldIds.ToPC); }
            set { this.Set(CityFieldIds.ToPC, value); }
        }

        /// <summary>
        /// Ortsname
        /// </summary>
        [BusinessObjectField("City")]
        public string City_
        {
            get { return this.Get(CityFieldIds.City); }
            set { this.Set(CityFieldIds.City, value); }
        }

        /// <summary>
        /// Vorwahl
        /// </summary>
        public string TelPrefix
        {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }

        /// <summary>
        /// Zuschlagsbetrag
        /// </summary>
        public double Fee
        {
            get { return this.GetDouble(7); }
            set { this.Set(7, value); }
        }

        /// <summary>
        /// Sprachschlüssel
        /// </summary>
        public string Lang
        {
            get { return this.Get(8); }
            set { this.Set(8, value); }
        }

        /// <summary>
        /// Einsatzgebiet
        /// </summary>
        public string Area
        {
            get { return this.Get(9); }
            set { this.Set(9, value); }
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
        /// Tenant
        /// </summary>
        public int TenantNo
        {
            get { return this.GetInt32(4003); }
            set { this.Set(4003, value); }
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
