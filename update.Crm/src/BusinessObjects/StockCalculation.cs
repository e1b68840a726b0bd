using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;


namespace update.Crm.BusinessObjects 
{
   [GeneratedCode("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage, BusinessObject("BD")]
   public class StockCalculation : BusinessObjectBase
   {
		public StockCalculation()
      : base(BusinessObjectTools.GetInfoAreaService("BD"))
		{
		} // constructor

		/// <param name="services">The services to get the InfoArea service</param>
		public StockCalculation(IServiceLocator services)
         : this(BusinessObjectTools.GetInfoAreaService(services, "BD"))
		{
		} // constructor

		/// <param name="services">The services to get the InfoArea service</param>
		/// <param name="recordId">The recordId to load the BO data from</param>
		public StockCalculation(IServiceLocator services, RecordId recordId)
         : this(BusinessObjectTools.GetInfoAreaService(services, "BD"), recordId)
		{
		} // constructor

		/// <param name="defaultsName">The name of the defaults to apply</param>
		public StockCalculation(IInfoAreaService infoArea, string defaultsName = null)
         : base(infoArea, defaultsName)
		{
		} // constructor

		public StockCalculation(IInfoAreaService infoArea, RecordId recordId)
         : base(infoArea, recordId)
		{
		} // constructor

		public StockCalculation(IBusinessObject bo)
         : base(bo)
		{
		} // constructor


		#region Public Methods

		/// <inheritdoc />
      public override IBusinessObject CreateInstance()
      {
            return new StockCalculation(InfoArea);
        } // CreateInstance

		#endregion Public Methods


		/// <summary>
		/// Gets or sets &lt;unbenannt&gt;.
		/// </summary>
        public String StVType
        {
            get { return Get(0); }
            set { Set(0, value); }
        }
        /// <summary>
		/// Gets or sets qty factor.
		/// </summary>
        public String QtyFactor
        {
            get { return Get(1); }
            set { Set(1, value); }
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
		/// Gets or sets tenant no
		/// </summary>
        public Int32 TenantNo
        {
            get { return this.GetInt32(4003); }
            set { this.Set(4003, value); }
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
