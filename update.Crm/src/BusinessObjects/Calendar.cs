namespace update.Crm.BusinessObjects
{
    using update.Crm.Extensions;

    /// <summary>
    /// Calendar - Public Holidays
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObject("CD")]
    public class Calendar : update.Crm.BusinessObjects.BusinessObjectBase
    {
        #region Constructors / Factories
        /// <summary>
        /// Initializes a new instance of <see cref="Calendar"/> class.
        /// </summary>
        public Calendar() : base(BusinessObjectTools.GetInfoAreaService("CD"))
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Calendar"/> class.
        /// </summary>
        /// <param name="services">Service provider.</param>
        public Calendar(update.Lib.Contracts.Services.IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "CD"), null)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Calendar"/> class.
        /// </summary>
        /// <param name="services">Service provider.</param>
        /// <param name="recordId">Record ID of initial record.</param>
        public Calendar(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "CD"), recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Calendar"/> class.
        /// </summary>
        /// <param name="infoArea">Info area.</param>
        /// <param name="defaultsName">Default template name.</param>
        public Calendar(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Calendar"/> class.
        /// </summary>
        /// <param name="infoArea">Info area.</param>
        /// <param name="recordId">Record ID of initial record.</param>
        public Calendar(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : base(infoArea, recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Calendar"/> class.
        /// </summary>
        /// <param name="bo">Extended BusinessObject.</param>
        public Calendar(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo)
        {
        }

        /// <summary>
        /// Create instance call - Can also be called with factory methods
        /// </summary>
        /// <returns>a new instance from the current object</returns>
        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new Calendar(this.InfoArea);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Status indicator
        /// </summary>
        public short StatNo
        {
            get { return this.GetInt16(0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Sequence number
        /// </summary>
        public int SeqNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get { return this.Get(2); }
            set { this.Set(2, value); }
        }

        /// <summary>
        /// Due date
        /// </summary>
        public System.DateTime Date
        {
            get { return this.GetDate(3); }
            set { this.Set(3, value); }
        }

        /// <summary>
        /// weekday
        /// </summary>
        public string Weekday
        {
            get { return this.Get(4); }
            set { this.Set(4, value); }
        }

        /// <summary>
        /// Working day
        /// </summary>
        public bool Workday
        {
            get { return this.GetBoolean(5); }
            set { this.Set(5, value); }
        }

        /// <summary>
        /// Holiday
        /// </summary>
        public string Holiday
        {
            get { return this.Get(6); }
            set { this.Set(6, value); }
        }

        /// <summary>
        /// Add dateTime
        /// </summary>
        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>
        /// Changing DateTime
        /// </summary>
        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>
        /// Deletion Flag
        /// </summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        /// <summary>
        /// Authorization level
        /// </summary>
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        /// <summary>
        /// External change flag
        /// </summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>
        /// Add timestamp
        /// </summary>
        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>
        /// Modification timestamp
        /// </summary>
        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
        #endregion
    }
}
