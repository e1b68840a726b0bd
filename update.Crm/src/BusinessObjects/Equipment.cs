using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Codegenerated class as a subclass of BusinessObjectBase providing loose typed access to records.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("V6")]
    public class Equipment : 
            update.Crm.BusinessObjects.BusinessObjectBase
    {
        /// <summary>
        /// Constructor which uses the default information area service.
        /// </summary>
		public Equipment():
			base(
				update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("V6"))
		{
		}

		/// <summary>
		/// Constructor which uses the specified service locator.
		/// </summary>
		public Equipment(update.Lib.Contracts.Services.IServiceLocator services):
			this(
				update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "V6"))
		{
		}

		/// <summary>
		/// Constructor which prepares record access using the specified service locator and referencing the specified record.
		/// </summary>
		public Equipment(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId):
			this(
				update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "V6"), recordId)
		{
		}

		/// <summary>
		/// Constructor which uses the specified info area service to access data.
		/// </summary>
        public Equipment(
				update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea,
                string defaultsName = null
            ) :
			base (infoArea, defaultsName)
		{
        }

        /// <summary>
        /// Constructor which prepares record access using the specified info area service and referencing the specified record.
        /// </summary>
        public Equipment(
				update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea,
                update.Crm.Contracts.RecordId recordId
            ) :
			base (infoArea, recordId)
		{
        }

		/// <summary>
		/// Constructor which selects the record from the specified business object.
		/// </summary>
		public Equipment(
			update.Crm.Contracts.BusinessObjects.IBusinessObject bo
        ) :
			base(bo)
		{
        }

        /// <summary>
        /// Create a new instance without loaded record but using the correct service instance.
        /// </summary>
        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new Equipment(
                InfoArea);
        }

        /// <summary>
        /// StatNo
        /// </summary>
        public short StatNo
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

        /// <summary>
        /// SeqNo
        /// </summary>
        public int SeqNo
        {
            get
            {
                return this.GetInt32(1, 0);
            }
            set
            {
                this.Set(1, value);
            }
        }

        /// <summary>
        /// CampaignStatNo
        /// </summary>
        public short CampaignStatNo
        {
            get
            {
                return this.GetInt16(2);
            }
            set
            {
                this.Set(2, value);
            }
        }

        /// <summary>
        /// CampaignSeqNo
        /// </summary>
        public int CampaignSeqNo
        {
            get
            {
                return this.GetInt32(3, 0);
            }
            set
            {
                this.Set(3, value);
            }
        }

        /// <summary>
        /// ActivityStatNo
        /// </summary>
        public short ActivityStatNo
        {
            get
            {
                return this.GetInt16(4);
            }
            set
            {
                this.Set(4, value);
            }
        }

        /// <summary>
        /// ActivitySeqNo
        /// </summary>
        public int ActivitySeqNo
        {
            get
            {
                return this.GetInt32(5, 0);
            }
            set
            {
                this.Set(5, value);
            }
        }

        /// <summary>
        /// EquipmentNo
        /// </summary>
        [global::update.Crm.BusinessObjects.BusinessObjectField("Equipment")]
        public string Equipment_
        {
            get
            {
                return this.Get(6);
            }
            set
            {
                this.Set(6, value);
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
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

        /// <summary>
        /// Currency
        /// </summary>
        public string Currency
        {
            get
            {
                return this.Get(4005);
            }
            set
            {
                this.Set(4005, value);
            }
        }

        /// <summary>
        /// TotalCosts
        /// </summary>
        public double Costs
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

        /// <summary>
        /// Quantity
        /// </summary>
        public int Quantity
        {
            get
            {
                return this.GetInt32(10, 0);
            }
            set
            {
                this.Set(10, value);
            }
        }

        /// <summary>
        /// Unit
        /// </summary>
        public string Unit
        {
            get
            {
                return this.Get(11);
            }
            set
            {
                this.Set(11, value);
            }
        }

        /// <summary>
        /// MCC (Client No. of Tenant)
        /// </summary>
        public int TenantNo
        {
            get
            {
                return this.GetInt32(4003, 0);
            }
            set
            {
                this.Set(4003, value);
            }
        }

        /// <summary>
        /// Campaign
        /// </summary>
        public string Campaign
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

        /// <summary>
        /// Activity
        /// </summary>
        public string Activity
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

        /// <summary>
        /// Costs2-Curr
        /// </summary>
        public string Costs2C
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

        /// <summary>
        /// New (date)
        /// </summary>
        public System.DateTime New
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

        /// <summary>
        /// Upd (date)
        /// </summary>
        public System.DateTime Upd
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

        /// <summary>
        /// Del (Indicator)
        /// </summary>
        public bool DelCd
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

        /// <summary>
        /// No. of field modifications (Low Byte)
        /// </summary>
        public short Astnr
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

        /// <summary>
        /// Change number
        /// </summary>
        public bool CmCd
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

        /// <summary>
        /// Name for equipment
        /// </summary>
        public string Name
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

        /// <summary>
        /// Costs for one person per day
        /// </summary>
        public double CostsForRoom
        {
            get
            {
                return this.GetDouble(22);
            }
            set
            {
                this.Set(22, value);
            }
        }

        /// <summary>
        /// Costs for room-cur.
        /// </summary>
        public string CostsForRoom2C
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

        /// <summary>
        /// New time
        /// </summary>
        public System.TimeSpan NewTime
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

        /// <summary>
        /// Last updated time
        /// </summary>
        public System.TimeSpan UpdTime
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
    }
}
