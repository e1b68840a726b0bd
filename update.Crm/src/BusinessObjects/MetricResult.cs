using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Extensions;

// ReSharper disable once CheckNamespace
namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// <see cref="update.Crm.Contracts.BusinessObjects.IBusinessObject"/> implementation for Result record.
    /// Represents an entity of Results.    
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("MR")]
    public class MetricResult : update.Crm.BusinessObjects.BusinessObjectBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MetricResult"/> class.
        /// </summary>
        public MetricResult() : 
                base(BusinessObjectTools.GetInfoAreaService("MR"))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetricResult"/> class.
        /// </summary>
        /// <param name="services">The <see cref="update.Lib.Contracts.Services.IServiceLocator"/> instance (service container).</param>
        public MetricResult(update.Lib.Contracts.Services.IServiceLocator services) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "MR"))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetricResult"/> class.
        /// </summary>
        /// <param name="services">The <see cref="update.Lib.Contracts.Services.IServiceLocator"/> instance (service container).</param>
        /// <param name="recordId">The primary key value(s) of the Result.</param>
        public MetricResult(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "MR"), recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetricResult"/> class.
        /// </summary>
        /// <param name="infoArea">The <see cref="Contracts.InfoAreaServices.IInfoAreaService"/> instance provides the correct FieldDefinition
        /// schema for this <see cref="BusinessObjectBase"/>.</param>
        /// <param name="defaultsName">The name of the default (CloneDefaults).</param>
        public MetricResult(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetricResult"/> class.
        /// </summary>
        /// <param name="infoArea">The <see cref="Contracts.InfoAreaServices.IInfoAreaService"/> instance provides the correct FieldDefinition
        /// schema for this <see cref="BusinessObjectBase"/>.</param>
        /// <param name="recordId">The primary key value(s) of the Result.</param>
        public MetricResult(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : 
                base(infoArea, recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetricResult"/> class.
        /// Copy constructor, creates a copy of the source <see cref="MetricResult"/> instance.
        /// </summary>
        /// <param name="bo">The <see cref="update.Crm.Contracts.BusinessObjects.IBusinessObject"/> instance (source).</param>
        public MetricResult(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
                base(bo)
        {
        }

        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new MetricResult(this.InfoArea);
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
        /// Key
        /// </summary>
        public string Key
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
        
        /// <summary>
        /// Result
        /// </summary>
        public string Result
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
        
        /// <summary>
        /// Description
        /// </summary>
        public string Description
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
        
        /// <summary>
        /// TenantNo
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
        /// New
        /// </summary>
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
        
        /// <summary>
        /// Upd
        /// </summary>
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
        
        /// <summary>
        /// DelCd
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
        /// Astnr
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
        /// CmCd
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
        /// Namespace
        /// </summary>
        public string Namespace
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
        /// NewTime
        /// </summary>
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
        
        /// <summary>
        /// UpdTime
        /// </summary>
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
    }
}
