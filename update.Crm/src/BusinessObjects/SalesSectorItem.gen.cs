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
    /// Aktionsplan (BO) SalesSectorItem
    /// Info-Gruppe: PPS
    /// Erzeugt aus (name/vertikale): VA
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObjectAttribute("VA", Vertical = update.Lib.Contracts.VerticalType.Handel)]
    [BusinessObjectAttribute("VA", Vertical = update.Lib.Contracts.VerticalType.Easy)]
    // BO-Klasse: SalesSectorItem
    public class SalesSectorItem : BusinessObjectBase
    {
        /// <summary>
        /// Konstruktor nutzen für "Neu"
        /// </summary>
        public SalesSectorItem() : base(BusinessObjectTools.GetInfoAreaService("VA"))
        {
        }
    
        public SalesSectorItem(update.Lib.Contracts.Services.IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "VA"), (string)null)
        {
        }
        public SalesSectorItem(update.Lib.Contracts.Services.IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "VA"), recordId)
        {
        }

        public SalesSectorItem(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public SalesSectorItem(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

       /// <summary>
        /// Konstruktor für Rückgabewerte auf bestehenden Datensätzen. Als Eingabeparameter wird ein BO-Objekt erwartet, 
        /// das mit GetBOInfo(BOInfo, optQualification) zurückgegeben wird.
        /// </summary>
        /// <param name="bo">Ein BO der Klasse BOInfo, der mit GetBOInfo(BOInfo boInfo, optQualification) zurückgegeben wird.</param>
        public SalesSectorItem(IBusinessObject bo) : base(bo)
        {
        }

        override public IBusinessObject CreateInstance()
        {
            return new SalesSectorItem(InfoArea, (string)null);
        }
    
        #region CustomAttributes

        #endregion

        #region BusinessObject Felder (BONummer, Name, Typ)
    
        #region ItemNo, Number, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string ItemNo
        {
            get
            {
                return this.Get(0);
            }
            set
            {
                this.Set(0, value);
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
                return this.Get(1);
            }
            set
            {
                this.Set(1, value);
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
                return this.Get(2);
            }
            set
            {
                this.Set(2, value);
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
                return this.GetInt16(3);
            }
            set
            {
                this.Set(3, value);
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
                return this.GetInt32(4);
            }
            set
            {
                this.Set(4, value);
            }
        }
        #endregion
        #region ItemName, Item name, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string ItemName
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
        #region DiscountIndicator, Discount indicator, Boolean
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Boolean DiscountIndicator
        {
            get
            {
                return this.GetBoolean(6);
            }
            set
            {
                this.Set(6, value);
            }
        }
        #endregion
        #region MaterialStatusBl, Material status blocked, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string MaterialStatusBl
        {
            get
            {
                return this.Get(7);
            }
            set
            {
                this.Set(7, value);
            }
        }
        #endregion
        #region MaterialStatusDate, MaterialStatus-Date, DateTime
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        [BusinessObjectField("MaterialStatus-Date")]

        public DateTime MaterialStatusDate
        {
            get
            {
                return this.GetDate(8);
            }
            set
            {
                this.Set(8, value);
            }
        }
        #endregion
        #region MinOrderQuantity, Minimum order quantity, Decimal
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Double MinOrderQuantity
        {
            get
            {
                return this.GetDouble(9);
            }
            set
            {
                this.Set(9, value);
            }
        }
        #endregion
        #region MinDeliveryQuantity, Minimum delivery quantity, Decimal
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Double MinDeliveryQuantity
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
        #endregion
        #region MaxDeliveryQuantity, Maximum delivery quantity, Decimal
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Double MaxDeliveryQuantity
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
        #endregion
        #region MinOrderQuantity2, Minimum order quantity 2, Decimal
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Double MinOrderQuantity2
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
        #endregion
        #region DeliveryUnit, Delivery unit, Decimal
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Double DeliveryUnit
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
        #endregion
        #region DeliveryUnitUOM, Delivery unit of measure, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string DeliveryUnitUOM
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
        #region SalesUnit, Sales unit, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string SalesUnit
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
        #region ItemCategoryGroup, Item cat.group, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string ItemCategoryGroup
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
        #region DeliveringPlant, Delivering plant, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string DeliveringPlant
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
        #region PricingReferenceItem, Pricing reference item, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string PricingReferenceItem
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
        #region MaterialPricingGroup, matl pric. grp., String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string MaterialPricingGroup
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
        #region AccountGroup, Account group, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string AccountGroup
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
        #region ListingProcedureStore, Listing procedure store, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string ListingProcedureStore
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
        #region ListingProcedureDistrCentre, Listing proc. dist. centre, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string ListingProcedureDistrCentre
        {
            get
            {
                return this.Get(25);
            }
            set
            {
                this.Set(25, value);
            }
        }
        #endregion
        #region ListingActive, exfrp, Boolean
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public Boolean ListingActive
        {
            get
            {
                return this.GetBoolean(26);
            }
            set
            {
                this.Set(26, value);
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
                return this.Get(27);
            }
            set
            {
                this.Set(27, value);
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
                return this.GetDate(28);
            }
            set
            {
                this.Set(28, value);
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
                return this.GetTime(29);
            }
            set
            {
                this.Set(29, value);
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
                return this.Get(30);
            }
            set
            {
                this.Set(30, value);
            }
        }
        #endregion
        #region Text, Copy text, String(64)
        /// <summary>
        /// Begin calculated fields
        /// End calculated fields
        /// </summary>
        public string Text
        {
            get
            {
                return this.Get(31);
            }
            set
            {
                this.Set(31, value);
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
                return this.Get(32);
            }
            set
            {
                this.Set(32, value);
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
                return this.Get(33);
            }
            set
            {
                this.Set(33, value);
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
                return this.Get(34);
            }
            set
            {
                this.Set(34, value);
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
                return this.Get(35);
            }
            set
            {
                this.Set(35, value);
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
                return this.Get(36);
            }
            set
            {
                this.Set(36, value);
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
                return this.Get(37);
            }
            set
            {
                this.Set(37, value);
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
                return this.Get(38);
            }
            set
            {
                this.Set(38, value);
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
                return this.Get(39);
            }
            set
            {
                this.Set(39, value);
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
                return this.Get(40);
            }
            set
            {
                this.Set(40, value);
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
                return this.Get(41);
            }
            set
            {
                this.Set(41, value);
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
                return this.GetInt32(42);
            }
            set
            {
                this.Set(42, value);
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
                return this.GetInt32(43);
            }
            set
            {
                this.Set(43, value);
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
                return this.GetInt32(44);
            }
            set
            {
                this.Set(44, value);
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
                return this.GetInt32(45);
            }
            set
            {
                this.Set(45, value);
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
                return this.GetInt32(46);
            }
            set
            {
                this.Set(46, value);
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
