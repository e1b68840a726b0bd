using System;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Extensions;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
namespace update.Crm.BusinessObjects
{  
    /// <summary>
    /// Aktionsplan (BO) SalesSectorCoPartner
    /// Info-Gruppe: PPD
    /// Erzeugt aus (name/vertikale): VP, VE
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObjectAttribute("VP", Vertical = update.Lib.Contracts.VerticalType.Handel)]
    [BusinessObjectAttribute("VE", Vertical = update.Lib.Contracts.VerticalType.Easy)]
    // BO-Klasse: SalesSectorCoPartner
    public class SalesSectorCoPartner : BusinessObjectBase
    {
        /// <summary>
        /// Konstruktor nutzen für "Neu"
        /// </summary>
        public SalesSectorCoPartner() : base(BusinessObjectTools.GetInfoAreaService(typeof(SalesSectorCoPartner)))
        {
        }
    
        public SalesSectorCoPartner(update.Lib.Contracts.Services.IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, typeof(SalesSectorCoPartner)), (string)null)
        {
        }
        public SalesSectorCoPartner(update.Lib.Contracts.Services.IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, typeof(SalesSectorCoPartner)), recordId)
        {
        }

        public SalesSectorCoPartner(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public SalesSectorCoPartner(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

       /// <summary>
        /// Konstruktor für Rückgabewerte auf bestehenden Datensätzen. Als Eingabeparameter wird ein BO-Objekt erwartet, 
        /// das mit GetBOInfo(BOInfo, optQualification) zurückgegeben wird.
        /// </summary>
        /// <param name="bo">Ein BO der Klasse BOInfo, der mit GetBOInfo(BOInfo boInfo, optQualification) zurückgegeben wird.</param>
        public SalesSectorCoPartner(IBusinessObject bo) : base(bo)
        {
        }

        override public IBusinessObject CreateInstance()
        {
            return new SalesSectorCoPartner(InfoArea, (string)null);
        }
    
        #region CustomAttributes

        #endregion

        #region BusinessObject Felder (BONummer, Name, Typ)
    
        #region CoGrp, Company Group, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int16 CoGrp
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
        #endregion
        #region CoNo, Company Number, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int32 CoNo
        {
            get
            {
                return this.GetInt32(1);
            }
            set
            {
                this.Set(1, value);
            }
        }
        #endregion
        #region SalesOrg, Sales Organization, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string SalesOrg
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
        #endregion
        #region SalesChannel, Sales Channel, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string SalesChannel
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
        #endregion
        #region Branch, Branch, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string Branch
        {
            get
            {
                return this.Get(4);
            }
            set
            {
                this.Set(4, value);
            }
        }
        #endregion
        #region PartnerRole, Partnerfunction, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string PartnerRole
        {
            get
            {
                return this.Get(5);
            }
            set
            {
                this.Set(5, value);
            }
        }
        #endregion
        #region PartCoGrp, Company Group of Partner, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int16 PartCoGrp
        {
            get
            {
                return this.GetInt16(6);
            }
            set
            {
                this.Set(6, value);
            }
        }
        #endregion
        #region PartCoNo, Company-Nr of Partner, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int32 PartCoNo
        {
            get
            {
                return this.GetInt32(7);
            }
            set
            {
                this.Set(7, value);
            }
        }
        #endregion
        #region PartPeGr, Person / Contact Group of Partner, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int16 PartPeGr
        {
            get
            {
                return this.GetInt16(8);
            }
            set
            {
                this.Set(8, value);
            }
        }
        #endregion
        #region PartPeNo, Contact of Partner, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int32 PartPeNo
        {
            get
            {
                return this.GetInt32(9);
            }
            set
            {
                this.Set(9, value);
            }
        }
        #endregion
        #region StatNo, Status Number, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int16 StatNo
        {
            get
            {
                return this.GetInt16(10);
            }
            set
            {
                this.Set(10, value);
            }
        }
        #endregion
        #region SeqNo, Sequence number, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int32 SeqNo
        {
            get
            {
                return this.GetInt32(11);
            }
            set
            {
                this.Set(11, value);
            }
        }
        #endregion
        #region CompExtSystem, Company, ExternSystem, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string CompExtSystem
        {
            get
            {
                return this.Get(12);
            }
            set
            {
                this.Set(12, value);
            }
        }
        #endregion
        #region CompExtKey, Company, ExternKey, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string CompExtKey
        {
            get
            {
                return this.Get(13);
            }
            set
            {
                this.Set(13, value);
            }
        }
        #endregion
        #region PersExtSystem, Person, ExternSystem, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string PersExtSystem
        {
            get
            {
                return this.Get(14);
            }
            set
            {
                this.Set(14, value);
            }
        }
        #endregion
        #region PersExtKey, Person, ExternKey, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string PersExtKey
        {
            get
            {
                return this.Get(15);
            }
            set
            {
                this.Set(15, value);
            }
        }
        #endregion
        #region Company, Company name, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string Company
        {
            get
            {
                return this.Get(16);
            }
            set
            {
                this.Set(16, value);
            }
        }
        #endregion
        #region Country, Country, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string Country
        {
            get
            {
                return this.Get(17);
            }
            set
            {
                this.Set(17, value);
            }
        }
        #endregion
        #region ZipCode, Zip code, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string ZipCode
        {
            get
            {
                return this.Get(18);
            }
            set
            {
                this.Set(18, value);
            }
        }
        #endregion
        #region City, City, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string City
        {
            get
            {
                return this.Get(19);
            }
            set
            {
                this.Set(19, value);
            }
        }
        #endregion
        #region Street, Road/ Unter den Linden, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string Street
        {
            get
            {
                return this.Get(20);
            }
            set
            {
                this.Set(20, value);
            }
        }
        #endregion
        #region CountryCode, Country code, String(16)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string CountryCode
        {
            get
            {
                return this.Get(21);
            }
            set
            {
                this.Set(21, value);
            }
        }
        #endregion
        #region AreaCode, Area code, String(32)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string AreaCode
        {
            get
            {
                return this.Get(22);
            }
            set
            {
                this.Set(22, value);
            }
        }
        #endregion
        #region TelComp, Comp. tel.no., String(16)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string TelComp
        {
            get
            {
                return this.Get(23);
            }
            set
            {
                this.Set(23, value);
            }
        }
        #endregion
        #region Sex, Gender, String(16)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string Sex
        {
            get
            {
                return this.Get(24);
            }
            set
            {
                this.Set(24, value);
            }
        }
        #endregion
        #region Title, Title, String(16)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string Title
        {
            get
            {
                return this.Get(26);
            }
            set
            {
                this.Set(26, value);
            }
        }
        #endregion
        #region LastName, Last name, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string LastName
        {
            get
            {
                return this.Get(27);
            }
            set
            {
                this.Set(27, value);
            }
        }
        #endregion
        #region FirstName, First name, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FirstName
        {
            get
            {
                return this.Get(28);
            }
            set
            {
                this.Set(28, value);
            }
        }
        #endregion
        #region TelPers, Tel.no., String(16)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string TelPers
        {
            get
            {
                return this.Get(29);
            }
            set
            {
                this.Set(29, value);
            }
        }
        #endregion
        #region MatchupStatus, Matchup Status, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string MatchupStatus
        {
            get
            {
                return this.Get(30);
            }
            set
            {
                this.Set(30, value);
            }
        }
        #endregion
        #region MatchupDate, Matchup Date, DateTime
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public DateTime MatchupDate
        {
            get
            {
                return this.GetDate(31);
            }
            set
            {
                this.Set(31, value);
            }
        }
        #endregion
        #region MatchupTime, Matchup Time, TimeSpan
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public TimeSpan MatchupTime
        {
            get
            {
                return this.GetTime(32);
            }
            set
            {
                this.Set(32, value);
            }
        }
        #endregion
        #region MatchupMode, Matchup Mode, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string MatchupMode
        {
            get
            {
                return this.Get(33);
            }
            set
            {
                this.Set(33, value);
            }
        }
        #endregion
        #region FreeK1, Free key field 1, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FreeK1
        {
            get
            {
                return this.Get(34);
            }
            set
            {
                this.Set(34, value);
            }
        }
        #endregion
        #region FreeK2, Free key field 2, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FreeK2
        {
            get
            {
                return this.Get(35);
            }
            set
            {
                this.Set(35, value);
            }
        }
        #endregion
        #region FreeK3, Free key field 3, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FreeK3
        {
            get
            {
                return this.Get(36);
            }
            set
            {
                this.Set(36, value);
            }
        }
        #endregion
        #region FreeK4, Free key field 4, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FreeK4
        {
            get
            {
                return this.Get(37);
            }
            set
            {
                this.Set(37, value);
            }
        }
        #endregion
        #region FreeK5, Free key field 5, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FreeK5
        {
            get
            {
                return this.Get(38);
            }
            set
            {
                this.Set(38, value);
            }
        }
        #endregion
        #region FreeC1, Free char field 1, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FreeC1
        {
            get
            {
                return this.Get(39);
            }
            set
            {
                this.Set(39, value);
            }
        }
        #endregion
        #region FreeC2, Free char field 2, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FreeC2
        {
            get
            {
                return this.Get(40);
            }
            set
            {
                this.Set(40, value);
            }
        }
        #endregion
        #region FreeC3, Free char field 3, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FreeC3
        {
            get
            {
                return this.Get(41);
            }
            set
            {
                this.Set(41, value);
            }
        }
        #endregion
        #region FreeC4, Free char field 4, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FreeC4
        {
            get
            {
                return this.Get(42);
            }
            set
            {
                this.Set(42, value);
            }
        }
        #endregion
        #region FreeC5, Free char field 5, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string FreeC5
        {
            get
            {
                return this.Get(43);
            }
            set
            {
                this.Set(43, value);
            }
        }
        #endregion
        #region FreeN1, Free number field 1, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int32 FreeN1
        {
            get
            {
                return this.GetInt32(44);
            }
            set
            {
                this.Set(44, value);
            }
        }
        #endregion
        #region FreeN2, Free number field 2, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int32 FreeN2
        {
            get
            {
                return this.GetInt32(45);
            }
            set
            {
                this.Set(45, value);
            }
        }
        #endregion
        #region FreeN3, Free number field 3, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int32 FreeN3
        {
            get
            {
                return this.GetInt32(46);
            }
            set
            {
                this.Set(46, value);
            }
        }
        #endregion
        #region FreeN4, Free number field 4, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int32 FreeN4
        {
            get
            {
                return this.GetInt32(47);
            }
            set
            {
                this.Set(47, value);
            }
        }
        #endregion
        #region FreeN5, Free number field 5, Integer
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Int32 FreeN5
        {
            get
            {
                return this.GetInt32(48);
            }
            set
            {
                this.Set(48, value);
            }
        }
        #endregion
        #region FreeD1, Free date field 1, DateTime
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public DateTime FreeD1
        {
            get
            {
                return this.GetDate(49);
            }
            set
            {
                this.Set(49, value);
            }
        }
        #endregion
        #region FreeD2, Free date field 2, DateTime
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public DateTime FreeD2
        {
            get
            {
                return this.GetDate(50);
            }
            set
            {
                this.Set(50, value);
            }
        }
        #endregion
        #region FreeD3, Free date field 3, DateTime
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public DateTime FreeD3
        {
            get
            {
                return this.GetDate(51);
            }
            set
            {
                this.Set(51, value);
            }
        }
        #endregion
        #region FreeD4, Free date field 4, DateTime
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public DateTime FreeD4
        {
            get
            {
                return this.GetDate(52);
            }
            set
            {
                this.Set(52, value);
            }
        }
        #endregion
        #region FreeD5, Free date field 5, DateTime
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public DateTime FreeD5
        {
            get
            {
                return this.GetDate(53);
            }
            set
            {
                this.Set(53, value);
            }
        }
        #endregion
        #region FreeL1, Free Boolean field 1, Boolean
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Boolean FreeL1
        {
            get
            {
                return this.GetBoolean(54);
            }
            set
            {
                this.Set(54, value);
            }
        }
        #endregion
        #region FreeL2, Free Boolean field 2, Boolean
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Boolean FreeL2
        {
            get
            {
                return this.GetBoolean(55);
            }
            set
            {
                this.Set(55, value);
            }
        }
        #endregion
        #region FreeL3, Free Boolean field 3, Boolean
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Boolean FreeL3
        {
            get
            {
                return this.GetBoolean(56);
            }
            set
            {
                this.Set(56, value);
            }
        }
        #endregion
        #region FreeL4, Free Boolean field 4, Boolean
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Boolean FreeL4
        {
            get
            {
                return this.GetBoolean(57);
            }
            set
            {
                this.Set(57, value);
            }
        }
        #endregion
        #region FreeL5, Free Boolean field 5, Boolean
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Boolean FreeL5
        {
            get
            {
                return this.GetBoolean(58);
            }
            set
            {
                this.Set(58, value);
            }
        }
        #endregion
        #region FreeDec1, Free currency field 1, Decimal
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Double FreeDec1
        {
            get
            {
                return this.GetDouble(59);
            }
            set
            {
                this.Set(59, value);
            }
        }
        #endregion
        #region FreeDec2, Restbetrag, Decimal
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Double FreeDec2
        {
            get
            {
                return this.GetDouble(60);
            }
            set
            {
                this.Set(60, value);
            }
        }
        #endregion
        #region FreeDec3, Currency field 3, Decimal
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Double FreeDec3
        {
            get
            {
                return this.GetDouble(61);
            }
            set
            {
                this.Set(61, value);
            }
        }
        #endregion
        #region FreeDec4, Currency field 4, Decimal
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Double FreeDec4
        {
            get
            {
                return this.GetDouble(62);
            }
            set
            {
                this.Set(62, value);
            }
        }
        #endregion
        #region FreeDec5, Currency field 5, Decimal
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Double FreeDec5
        {
            get
            {
                return this.GetDouble(63);
            }
            set
            {
                this.Set(63, value);
            }
        }
        #endregion
        #region New, New, DateTime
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
        #endregion
        #region Upd, Amendt, DateTime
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
        #endregion
        #region DelCd, , Boolean
        public Boolean DelCd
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
        #endregion
        #region Astnr, Number of collision riders, Integer
        public Int16 Astnr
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
        #endregion
        #region CmCd, Commit, Boolean
        public Boolean CmCd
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
        #endregion
        #region NewTime, Speicherzeit, TimeSpan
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
        #endregion
        #region UpdTime, Aenderungszeit, TimeSpan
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
        #endregion
        #endregion
        #region Custom
        
        
        #endregion

    }
}
#region Documentation

#endregion
