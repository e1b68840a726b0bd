using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Codegenerated class as a subclass of BusinessObjectBase providing loose typed access to records.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("I7")]
    public class EventCriteria : 
            update.Crm.BusinessObjects.BusinessObjectBase
    {
        /// <summary>
        /// Constructor which uses the default information area service.
        /// </summary>
		public EventCriteria():
			base(
				update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("I7"))
		{
		}

		/// <summary>
		/// Constructor which uses the specified service locator.
		/// </summary>
		public EventCriteria(update.Lib.Contracts.Services.IServiceLocator services):
			this(
				update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "I7"))
		{
		}

		/// <summary>
		/// Constructor which prepares record access using the specified service locator and referencing the specified record.
		/// </summary>
		public EventCriteria(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId):
			this(
				update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "I7"), recordId)
		{
		}

		/// <summary>
		/// Constructor which uses the specified info area service to access data.
		/// </summary>
        public EventCriteria(
				update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea,
                string defaultsName = null
            ) :
			base (infoArea, defaultsName)
		{
        }

        /// <summary>
        /// Constructor which prepares record access using the specified info area service and referencing the specified record.
        /// </summary>
        public EventCriteria(
				update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea,
                update.Crm.Contracts.RecordId recordId
            ) :
			base (infoArea, recordId)
		{
        }

		/// <summary>
		/// Constructor which selects the record from the specified business object.
		/// </summary>
		public EventCriteria(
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
            return new EventCriteria(
                InfoArea);
        }

        /// <summary>
        /// EventTableStatNo
        /// </summary>
        public short EventTableStatNo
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
        /// EventTableSeqNo
        /// </summary>
        public int EventTableSeqNo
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
        /// SeqNo
        /// </summary>
        public short SeqNo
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
        /// Country
        /// </summary>
        public string Country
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

        /// <summary>
        /// Area
        /// </summary>
        public string Area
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
        /// Sector
        /// </summary>
        public string Sector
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
        /// SalesProcessStatus
        /// </summary>
        public string LeadStatus
        {
            get
            {
                return this.Get(8);
            }
            set
            {
                this.Set(8, value);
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
