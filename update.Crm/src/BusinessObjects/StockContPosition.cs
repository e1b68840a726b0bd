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
   [GeneratedCode("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage, BusinessObject("B8", Vertical = VerticalType.BoxBerlin), BusinessObject("BP", Vertical = VerticalType.WePlanIt), BusinessObject("B8", Vertical = VerticalType.Venue)]
   public class StockContPosition : BusinessObjectBase
   {
		public StockContPosition()
      : base(BusinessObjectTools.GetInfoAreaService(typeof(StockContPosition)))
		{
		} // constructor

		/// <param name="services">The services to get the InfoArea service</param>
		public StockContPosition(IServiceLocator services)
         : this(BusinessObjectTools.GetInfoAreaService(services, typeof(StockContPosition)))
		{
		} // constructor

		/// <param name="services">The services to get the InfoArea service</param>
		/// <param name="recordId">The recordId to load the BO data from</param>
		public StockContPosition(IServiceLocator services, RecordId recordId)
         : this(BusinessObjectTools.GetInfoAreaService(services, typeof(StockContPosition)), recordId)
		{
		} // constructor

		/// <param name="defaultsName">The name of the defaults to apply</param>
		public StockContPosition(IInfoAreaService infoArea, string defaultsName = null)
         : base(infoArea, defaultsName)
		{
		} // constructor

		public StockContPosition(IInfoAreaService infoArea, RecordId recordId)
         : base(infoArea, recordId)
		{
		} // constructor

		public StockContPosition(IBusinessObject bo)
         : base(bo)
		{
		} // constructor


		#region Public Methods

		/// <inheritdoc />
      public override IBusinessObject CreateInstance()
      {
            return new StockContPosition(InfoArea);
        } // CreateInstance

		#endregion Public Methods


		/// <summary>
		/// Gets or sets stock control stat no
		/// </summary>
        public Int16 StockControlStatNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }
        /// <summary>
		/// Gets or sets stock control seq no
		/// </summary>
        public Int32 StockControlSeqNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }
        /// <summary>
		/// Gets or sets id of the photo order mobile stat.
		/// </summary>
        public Int16 StatNo
        {
            get { return this.GetInt16(StockContPositionFieldIds.StatNo); }
            set { this.Set(StockContPositionFieldIds.StatNo, value); }
        }
        /// <summary>
		/// Gets or sets seq no of stat no in stock control.
		/// </summary>
        public Int32 SeqNo
        {
            get { return this.GetInt32(StockContPositionFieldIds.SeqNo); }
            set { this.Set(StockContPositionFieldIds.SeqNo, value); }
        }
        /// <summary>
		/// Gets or sets item no.
		/// </summary>
        public String ItemNo
        {
            get { return Get(StockContPositionFieldIds.ItemNo); }
            set { Set(StockContPositionFieldIds.ItemNo, value); }
        }
        /// <summary>
		/// Gets or sets item name.
		/// </summary>
        public String ItemName
        {
            get { return Get(StockContPositionFieldIds.ItemName); }
            set { Set(StockContPositionFieldIds.ItemName, value); }
        }
        /// <summary>
		/// Gets or sets number of shop spaces in package unit.
		/// </summary>
        public Int32 PackUnit
        {
            get { return this.GetInt32(StockContPositionFieldIds.PackUnit); }
            set { this.Set(StockContPositionFieldIds.PackUnit, value); }
        }
        /// <summary>
		/// Gets or sets number of pack units to be ordered.
		/// </summary>
        public Int32 Quantity
        {
            get { return this.GetInt32(StockContPositionFieldIds.Quantity); }
            set { this.Set(StockContPositionFieldIds.Quantity, value); }
        }
        /// <summary>
		/// Gets or sets number of piece to be ordered.
		/// </summary>
        public Double OrderQty
        {
            get { return this.GetDouble(StockContPositionFieldIds.OrderQty); }
            set { this.Set(StockContPositionFieldIds.OrderQty, value); }
        }
        /// <summary>
		/// Gets or sets note.
		/// </summary>
        public String Text
        {
            get { return Get(StockContPositionFieldIds.Text); }
            set { Set(StockContPositionFieldIds.Text, value); }
        }
        /// <summary>
		/// Gets or sets has book keeper received goods by entering into stock container.
		/// </summary>
        public Boolean EnteredinInventory
        {
            get { return this.GetBoolean(StockContPositionFieldIds.EnteredinInventory); }
            set { this.Set(StockContPositionFieldIds.EnteredinInventory, value); }
        }
        /// <summary>
		/// Gets or sets sequence number of inventory position of stock record.
		/// </summary>
        public Int16 InventoryPositionNumber
        {
            get { return this.GetInt16(StockContPositionFieldIds.InventoryPositionNumber); }
            set { this.Set(StockContPositionFieldIds.InventoryPositionNumber, value); }
        }
        /// <summary>
		/// Gets or sets number of the corresponding inventory list for which goods have been received.
		/// </summary>
        public Int32 InventoryNumber
        {
            get { return this.GetInt32(StockContPositionFieldIds.InventoryNumber); }
            set { this.Set(StockContPositionFieldIds.InventoryNumber, value); }
        }
        /// <summary>
		/// Gets or sets item master.
		/// </summary>
        public String ItemMaster
        {
            get { return Get(StockContPositionFieldIds.ItemMaster); }
            set { Set(StockContPositionFieldIds.ItemMaster, value); }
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
