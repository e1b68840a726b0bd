namespace update.Crm.BusinessObjects
{
    using update.Crm.Extensions;

    /// <summary>
    /// Allocation - Allocation
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObject("BZ", Vertical = update.Lib.Contracts.VerticalType.CertificateWizardAndDopWithGalsato)]
    [update.Crm.Contracts.BusinessObjects.BusinessObject("ZU", Vertical = update.Lib.Contracts.VerticalType.GalsatoWarenwirtschaft)]
    public class Allocation : update.Crm.BusinessObjects.BusinessObjectBase
    {
        #region Constructors / Factories
        /// <summary>
        /// Initializes a new instance of <see cref="Allocation"/> class.
        /// </summary>
        public Allocation() : base(BusinessObjectTools.GetInfoAreaService(typeof(Allocation)))
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Allocation"/> class.
        /// </summary>
        /// <param name="services">Service provider.</param>
        public Allocation(update.Lib.Contracts.Services.IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, typeof(Allocation)), null)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Allocation"/> class.
        /// </summary>
        /// <param name="services">Service provider.</param>
        /// <param name="recordId">Record ID of initial record.</param>
        public Allocation(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, typeof(Allocation)), recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Allocation"/> class.
        /// </summary>
        /// <param name="infoArea">Info area.</param>
        /// <param name="defaultsName">Default template name.</param>
        public Allocation(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Allocation"/> class.
        /// </summary>
        /// <param name="infoArea">Info area.</param>
        /// <param name="recordId">Record ID of initial record.</param>
        public Allocation(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : base(infoArea, recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Allocation"/> class.
        /// </summary>
        /// <param name="bo">Extended BusinessObject.</param>
        public Allocation(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo)
        {
        }

        /// <summary>
        /// Create instance call - Can also be called with factory methods
        /// </summary>
        /// <returns>a new instance from the current object</returns>
        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new Allocation(this.InfoArea);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Alpha2-Country code
        /// </summary>
        public string Country
        {
            get { return this.Get(0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Starting ZIP code (short)
        /// </summary>
        public string FromPC
        {
            get { return this.Get(1); }
            set { this.Set(1, value); }
        }

        /// <summary>
        /// End ZIP code
        /// </summary>
        public string ToPC
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.ToPC); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.ToPC, value); }
        }

        /// <summary>
        /// Rep 1-ID
        /// </summary>
        public int Rep1ID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep1ID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep1ID, value); }
        }

        /// <summary>
        /// Rep 2-ID
        /// </summary>
        public int Rep2ID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep2ID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep2ID, value); }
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
        /// 3rd Rep ID
        /// </summary>
        public int Rep3ID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep3ID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep3ID, value); }
        }

        /// <summary>
        /// 4th Rep ID
        /// </summary>
        public int Rep4ID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep4ID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep4ID, value); }
        }

        /// <summary>
        /// 5th Rep ID
        /// </summary>
        public int Rep5ID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep5ID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep5ID, value); }
        }

        /// <summary>
        /// 6th Rep ID
        /// </summary>
        public int Rep6ID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep6ID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep6ID, value); }
        }

        /// <summary>
        /// 7th Rep ID
        /// </summary>
        public int Rep7ID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep7ID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep7ID, value); }
        }

        /// <summary>
        /// 8th Rep ID
        /// </summary>
        public int Rep8ID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep8ID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep8ID, value); }
        }

        /// <summary>
        /// 9th Rep ID
        /// </summary>
        public int Rep9ID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep9ID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep9ID, value); }
        }

        /// <summary>
        /// 10th Rep ID
        /// </summary>
        public int Rep10ID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep10ID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep10ID, value); }
        }

        /// <summary>
        /// Tenant/Entitlements No-ID
        /// </summary>
        public int TenantNo
        {
            get { return this.GetInt32(4003); }
            set { this.Set(4003, value); }
        }

        /// <summary>
        /// 1st Rep Group ID
        /// </summary>
        public int Rep1GrpID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep1GrpID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep1GrpID, value); }
        }

        /// <summary>
        /// 2nd Rep Group ID
        /// </summary>
        public int Rep2GrpID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep2GrpID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep2GrpID, value); }
        }

        /// <summary>
        /// 3rd Rep Group ID
        /// </summary>
        public int Rep3GrpID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep3GrpID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep3GrpID, value); }
        }

        /// <summary>
        /// 4th Rep Group ID
        /// </summary>
        public int Rep4GrpID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep4GrpID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep4GrpID, value); }
        }

        /// <summary>
        /// 5th Rep Group ID
        /// </summary>
        public int Rep5GrpID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep5GrpID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep5GrpID, value); }
        }

        /// <summary>
        /// 6th Rep Group ID
        /// </summary>
        public int Rep6GrpID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep6GrpID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep6GrpID, value); }
        }

        /// <summary>
        /// 7th Rep Group ID
        /// </summary>
        public int Rep7GrpID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep7GrpID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep7GrpID, value); }
        }

        /// <summary>
        /// 8th Rep Group ID
        /// </summary>
        public int Rep8GrpID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep8GrpID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep8GrpID, value); }
        }

        /// <summary>
        /// 9th Rep Group ID
        /// </summary>
        public int Rep9GrpID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep9GrpID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep9GrpID, value); }
        }

        /// <summary>
        /// 10th Rep Group-ID
        /// </summary>
        public int Rep10GrpID
        {
            get { return this.GetInt32(update.Crm.Schema.AllocationFieldIds.Rep10GrpID); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep10GrpID, value); }
        }

        /// <summary>
        /// 1st User/Entitlements display
        /// </summary>
        public string Rep1
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep1); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep1, value); }
        }

        /// <summary>
        /// 2nd User/Rights Display
        /// </summary>
        public string Rep2
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep2); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep2, value); }
        }

        /// <summary>
        /// 3rd User/Entitlements display
        /// </summary>
        public string Rep3
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep3); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep3, value); }
        }

        /// <summary>
        /// 4th User/Entitlements display
        /// </summary>
        public string Rep4
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep4); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep4, value); }
        }

        /// <summary>
        /// 5th User/Entitlements display
        /// </summary>
        public string Rep5
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep5); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep5, value); }
        }

        /// <summary>
        /// 6th User/Entitlements display
        /// </summary>
        public string Rep6
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep6); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep6, value); }
        }

        /// <summary>
        /// 7th User/Entitlements display
        /// </summary>
        public string Rep7
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep7); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep7, value); }
        }

        /// <summary>
        /// 8th User/Entitlements display
        /// </summary>
        public string Rep8
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep8); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep8, value); }
        }

        /// <summary>
        /// 9th User/Entitlements display
        /// </summary>
        public string Rep9
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep9); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep9, value); }
        }

        /// <summary>
        /// 10th User/Entitlements display
        /// </summary>
        public string Rep10
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep10); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep10, value); }
        }

        /// <summary>
        /// 1. User Groups / Rights Display
        /// </summary>
        public string Rep1Grp
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep1Grp); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep1Grp, value); }
        }

        /// <summary>
        /// 2nd User Groups/Claims Display
        /// </summary>
        public string Rep2Grp
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep2Grp); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep2Grp, value); }
        }

        /// <summary>
        /// 3rd User Groups / Rights Display
        /// </summary>
        public string Rep3Grp
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep3Grp); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep3Grp, value); }
        }

        /// <summary>
        /// 4th User Groups / Rights Display
        /// </summary>
        public string Rep4Grp
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep4Grp); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep4Grp, value); }
        }

        /// <summary>
        /// 5th User Groups / Rights Display
        /// </summary>
        public string Rep5Grp
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep5Grp); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep5Grp, value); }
        }

        /// <summary>
        /// 6th User Groups / Rights Display
        /// </summary>
        public string Rep6Grp
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep6Grp); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep6Grp, value); }
        }

        /// <summary>
        /// 7th User Groups / Rights Display
        /// </summary>
        public string Rep7Grp
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep7Grp); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep7Grp, value); }
        }

        /// <summary>
        /// 8th User Groups / Rights Display
        /// </summary>
        public string Rep8Grp
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep8Grp); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep8Grp, value); }
        }

        /// <summary>
        /// 9th User Groups / Rights Display
        /// </summary>
        public string Rep9Grp
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep9Grp); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep9Grp, value); }
        }

        /// <summary>
        /// 10th User Groups / Rights Display
        /// </summary>
        public string Rep10Grp
        {
            get { return this.Get(update.Crm.Schema.AllocationFieldIds.Rep10Grp); }
            set { this.Set(update.Crm.Schema.AllocationFieldIds.Rep10Grp, value); }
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
