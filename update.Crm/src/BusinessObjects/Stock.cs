using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;


namespace update.Crm.BusinessObjects 
{
   [GeneratedCode("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage, BusinessObject("B6", Vertical = VerticalType.BoxBerlin), BusinessObject("BS", Vertical = VerticalType.WePlanIt), BusinessObject("B6", Vertical = VerticalType.Venue)]
   public class Stock : BusinessObjectBase
   {
		public Stock()
      : base(BusinessObjectTools.GetInfoAreaService(typeof(Stock)))
		{
		} // constructor

		/// <param name="services">The services to get the InfoArea service</param>
		public Stock(IServiceLocator services)
         : this(BusinessObjectTools.GetInfoAreaService(services, typeof(Stock)))
		{
		} // constructor

		/// <param name="services">The services to get the InfoArea service</param>
		/// <param name="recordId">The recordId to load the BO data from</param>
		public Stock(IServiceLocator services, RecordId recordId)
         : this(BusinessObjectTools.GetInfoAreaService(services, typeof(Stock)), recordId)
		{
		} // constructor

		/// <param name="defaultsName">The name of the defaults to apply</param>
		public Stock(IInfoAreaService infoArea, string defaultsName = null)
         : base(infoArea, defaultsName)
		{
		} // constructor

		public Stock(IInfoAreaService infoArea, RecordId recordId)
         : base(infoArea, recordId)
		{
		} // constructor

		public Stock(IBusinessObject bo)
         : base(bo)
		{
		} // constructor


		#region Public Methods

		/// <inheritdoc />
      public override IBusinessObject CreateInstance()
      {
            return new Stock(InfoArea);
        } // CreateInstance

		#endregion Public Methods


		/// <summary>
		/// Gets or sets id of the representative for order onsite mobile.
		/// </summary>
		public Int32 RepID
        {
            get { return this.GetInt32(StockFieldIds.RepID); }
            set { this.Set(StockFieldIds.RepID, value); }
        }
        /// <summary>
		/// Gets or sets stock.
		/// </summary>
        [BusinessObjectField("Stock")]
        public string Stock_
        {
            get { return Get(StockFieldIds.Stock); }
            set { Set(StockFieldIds.Stock, value); }
        }
        /// <summary>
		/// Gets or sets item no..
		/// </summary>
        public string ItemNo
        {
            get { return Get(StockFieldIds.ItemNo); }
            set { Set(StockFieldIds.ItemNo, value); }
        }
        /// <summary>
		/// Gets or sets item name.
		/// </summary>
        public string ItemName
        {
            get { return Get(StockFieldIds.ItemName); }
            set { Set(StockFieldIds.ItemName, value); }
        }
        /// <summary>
		/// Gets or sets pack unit.
		/// </summary>
        public Int32 PackUnit
        {
            get { return this.GetInt32(StockFieldIds.PackUnit); }
            set { this.Set(StockFieldIds.PackUnit, value); }
        }
        /// <summary>
		/// Gets or sets qty unit.
		/// </summary>
        public Double QtyUnit
        {
            get { return this.GetDouble(StockFieldIds.QtyUnit); }
            set { this.Set(StockFieldIds.QtyUnit, value); }
        }
        /// <summary>
		/// Gets or sets stock-taking one recorded quantity.
		/// </summary>
            [BusinessObjectField("QtyStock-Taking1")]
        public Double QtyStockTaking1
        {
            get { return this.GetDouble(StockFieldIds.QtyStockTaking1); }
            set { this.Set(StockFieldIds.QtyStockTaking1, value); }
        }
        /// <summary>
		/// Gets or sets stock-taking 2 recorded quantity.
		/// </summary>
            [BusinessObjectField("QtyStock-Taking2")]
        public Double QtyStockTaking2
        {
            get { return this.GetDouble(StockFieldIds.QtyStockTaking2); }
            set { this.Set(StockFieldIds.QtyStockTaking2, value); }
        }
        /// <summary>
		/// Gets or sets recorded quantity count 1
		/// </summary>
        public Double QtyCount1
        {
            get { return this.GetDouble(StockFieldIds.QtyCount1); }
            set { this.Set(StockFieldIds.QtyCount1, value); }
        }
        /// <summary>
		/// Gets or sets recorded quantity count 2
		/// </summary>
        public Double QtyCount2
        {
            get { return this.GetDouble(StockFieldIds.QtyCount2); }
            set { this.Set(StockFieldIds.QtyCount2, value); }
        }
        /// <summary>
		/// Gets or sets quantity of counted basic units.
		/// </summary>
        public Double QuantityofCountedBasicUnits
        {
            get { return this.GetDouble(StockFieldIds.QuantityofCountedBasicUnits); }
            set { this.Set(StockFieldIds.QuantityofCountedBasicUnits, value); }
        }
        /// <summary>
		/// Gets or sets counted on
		/// </summary>
        public DateTime Countedon
        {
            get { return this.GetDate(StockFieldIds.Countedon); }
            set { this.Set(StockFieldIds.Countedon, value); }
        }
        /// <summary>
		/// Gets or sets no restrics.
		/// </summary>
        public Boolean NoRestrics
        {
            get { return this.GetBoolean(StockFieldIds.NoRestrics); }
            set { this.Set(StockFieldIds.NoRestrics, value); }
        }
        /// <summary>
		/// Gets or sets negstockallowed
		/// </summary>
        public Boolean Negstockallowed
        {
            get { return this.GetBoolean(StockFieldIds.Negstockallowed); }
            set { this.Set(StockFieldIds.Negstockallowed, value); }
        }
        /// <summary>
		/// Gets or sets last stock-taking date
		/// </summary>
            [BusinessObjectField("LastStock-TakingDate")]
        public DateTime LastStockTakingDate
        {
            get { return this.GetDate(StockFieldIds.LastStockTakingDate); }
            set { this.Set(StockFieldIds.LastStockTakingDate, value); }
        }
        /// <summary>
		/// Gets or sets inventory position number.
		/// </summary>
        public String InventoryPositionNumber
        {
            get { return Get(StockFieldIds.InventoryPositionNumber); }
            set { Set(StockFieldIds.InventoryPositionNumber, value); }
        }
        /// <summary>
		/// Gets or sets id of repgrp for repid.
		/// </summary>
        public Int32 RepGrpID
        {
            get { return this.GetInt32(StockFieldIds.RepGrpID); }
            set { this.Set(StockFieldIds.RepGrpID, value); }
        }
        /// <summary>
		/// Gets or sets rep.
		/// </summary>
        public String Rep
        {
            get { return Get(StockFieldIds.Rep); }
            set { Set(StockFieldIds.Rep, value); }
        }
        /// <summary>
		/// Gets or sets rep.grp.
		/// </summary>
        public String RepGrp
        {
            get { return Get(StockFieldIds.RepGrp); }
            set { Set(StockFieldIds.RepGrp, value); }
        }
        /// <summary>
		/// Gets or sets item master.
		/// </summary>
        public String ItemMaster
        {
            get { return Get(StockFieldIds.ItemMaster); }
            set { Set(StockFieldIds.ItemMaster, value); }
        }
        /// <summary>
		/// Gets or sets new
		/// </summary>
        public DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }
        /// <summary>
		/// Gets or sets upd
		/// </summary>
        public DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }
        /// <summary>
		/// Gets or sets o/n deletion indicator
		/// </summary>
        public Boolean DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }
        /// <summary>
		/// Gets or sets creator of record.
		/// </summary>
        public Int16 Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }
        /// <summary>
		/// Gets or sets o/n fixed indicator
		/// </summary>
        public Boolean CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }
        /// <summary>
		/// Gets or sets new
		/// </summary>
        public TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }
        /// <summary>
		/// Gets or sets upd.
		/// </summary>
        public TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
    } // class
} // namespace
