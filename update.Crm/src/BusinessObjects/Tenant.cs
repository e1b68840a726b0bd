#pragma warning disable
namespace update.Crm.BusinessObjects
{
    using System;
    using update.Crm.Extensions;
    using update.Crm.Contracts.BusinessObjects;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Business object for info area Tenant. 
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage]
    [BusinessObject("M1")]
    public class Tenant : BusinessObjectBase
    {
        /// <summary>Initializes a new instance of the <see cref="Tenant"/> class.</summary>
        public Tenant() 
            : base(BusinessObjectTools.GetInfoAreaService("M1"))
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Tenant"/> class.</summary>
        /// <param name="services">Service locator to use when resolving services.</param>
        public Tenant(update.Lib.Contracts.Services.IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "M1"), (string)null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Tenant"/> class.</summary>
        /// <param name="services">Service locator to use when resolving services.</param>
        /// <param name="recordId">Record Id of record to get.</param>
        /// <remarks>Record Id can be invalid. To get get property IsValid, Reload, Load, Read and all other methods to work the 
        /// object must have a valid record Id.</remarks>
        public Tenant(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) 
            : this(BusinessObjectTools.GetInfoAreaService(services, "M1"), recordId)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Tenant"/> class.</summary>
        public Tenant(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName=null) 
            : base(infoArea, defaultsName)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Tenant"/> class.</summary>
        /// <param name="infoArea">Information area service.</param>
        /// <param name="recordId">Record Id of record to get.</param>
        /// <remarks>Record Id can be invalid. To get get property IsValid, Reload, Load, Read and all other methods to work the 
        /// object must have a valid record Id.</remarks>
        public Tenant(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="Tenant"/> class as new.</summary>
        /// <param name="bo"><see cref="BusinessObject"/> base object.</param>
        /// <remarks>New new business object where all properties and implementations are copied from <paramref name="bo"/>,
        /// but the record id of this business object is never valid.</remarks>
        public Tenant(update.Crm.Contracts.BusinessObjects.IBusinessObject bo)
            : base(bo)
        {
        }

        /// <summary>Create a new instance of this BO.</summary>
        /// <returns>New instance.</returns>
        public override IBusinessObject CreateInstance()
        {
            return new Tenant(InfoArea, (string)null);
        }
    
        /// <summary>Tenant number</summary><remarks>Base Column: A-NR</remarks>
        public int TenantNo { get => this.GetInt32(0, 0); set => this.Set(0, value); }
    
        /// <summary>Tenant name</summary><remarks>Base Column: A-NAME</remarks>
        public string TenantName { get => this.Get(1); set => this.Set(1, value); }
    
        /// <summary>Tenant right</summary><remarks>Base Column: A-RIGHT</remarks>
        public string TenantRight { get => this.Get(2); set => this.Set(2, value); }
    
        /// <summary>Remark</summary><remarks>Base Column: AMTTEXT</remarks>
        public string Text { get => this.Get(3); set => this.Set(3, value); }
    
        /// <summary>New</summary><remarks>Base Column: N</remarks>
        public DateTime New { get => this.GetDate(4010); set => this.Set(4010, value); }
    
        /// <summary>Update</summary><remarks>Base Column: U</remarks>
        public DateTime Upd { get => this.GetDate(4011); set => this.Set(4011, value); }
    
        /// <summary>Deleted</summary><remarks>Base Column: DelCD</remarks>
        public bool DelCd { get => this.GetBoolean(4013); set => this.Set(4013, value); }
    
        /// <summary>User</summary><remarks>Base Column: AST</remarks>
        public short Astnr { get => this.GetInt16(4012); set => this.Set(4012, value); }
    
        /// <summary>Deletion marker</summary><remarks>Base Column: CM-FLAG</remarks>
        public bool CmCd { get => this.GetBoolean(4014); set => this.Set(4014, value); }
    
        /// <summary>New hour</summary><remarks>Base Column: N-TIME</remarks>
        public TimeSpan NewTime { get => this.GetTime(4015); set => this.Set(4015, value); }
    
        /// <summary>Update hour</summary><remarks>Base Column: U-Time</remarks>
        public TimeSpan UpdTime { get => this.GetTime(4016); set => this.Set(4016, value); }
    }
}
#pragma warning restore
