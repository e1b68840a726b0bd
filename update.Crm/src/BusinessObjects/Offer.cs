using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Extensions;

// ReSharper disable once CheckNamespace
namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// <see cref="update.Crm.Contracts.BusinessObjects.IBusinessObject"/> implementation for Business Proposal record.
    /// Represents an entity of Business Proposal.    
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("PR")]
    public class Offer : update.Crm.BusinessObjects.BusinessObjectBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Offer"/> class.
        /// </summary>
        public Offer() : 
                base(BusinessObjectTools.GetInfoAreaService("PR"))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Offer"/> class.
        /// </summary>
        /// <param name="services">The <see cref="update.Lib.Contracts.Services.IServiceLocator"/> instance (service container).</param>
        public Offer(update.Lib.Contracts.Services.IServiceLocator services) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "PR"))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Offer"/> class.
        /// </summary>
        /// <param name="services">The <see cref="update.Lib.Contracts.Services.IServiceLocator"/> instance (service container).</param>
        /// <param name="recordId">The primary key value(s) of the Business Proposal.</param>
        public Offer(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "PR"), recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Offer"/> class.
        /// </summary>
        /// <param name="infoArea">The <see cref="Contracts.InfoAreaServices.IInfoAreaService"/> instance provides the correct FieldDefinition
        /// schema for this <see cref="BusinessObjectBase"/>.</param>
        /// <param name="defaultsName">The name of the default (CloneDefaults).</param>
        public Offer(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Offer"/> class.
        /// </summary>
        /// <param name="infoArea">The <see cref="Contracts.InfoAreaServices.IInfoAreaService"/> instance provides the correct FieldDefinition
        /// schema for this <see cref="BusinessObjectBase"/>.</param>
        /// <param name="recordId">The primary key value(s) of the Business Proposal.</param>
        public Offer(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : 
                base(infoArea, recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Offer"/> class.
        /// Copy constructor, creates a copy of the source <see cref="Offer"/> instance.
        /// </summary>
        /// <param name="bo">The <see cref="update.Crm.Contracts.BusinessObjects.IBusinessObject"/> instance (source).</param>
        public Offer(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
                base(bo)
        {
        }

        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new Offer(this.InfoArea);
        }

        /// <summary>
        /// PeGrp
        /// </summary>
        public short PeGrp
        {
            get
            {
                return this.GetInt16(update.Crm.Schema.OfferFieldIds.PeGrp);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.PeGrp, value);
            }
        }

        /// <summary>
        /// PeNo
        /// </summary>
        public int PeNo
        {
            get
            {
                return this.GetInt32(update.Crm.Schema.OfferFieldIds.PeNo, 0);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.PeNo, value);
            }
        }
        
        /// <summary>
        /// StatNo
        /// </summary>
        public short StatNo
        {
            get
            {
                return this.GetInt16(update.Crm.Schema.OfferFieldIds.StatNo);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.StatNo, value);
            }
        }
        
        /// <summary>
        /// SeqNo
        /// </summary>
        public int SeqNo
        {
            get
            {
                return this.GetInt32(update.Crm.Schema.OfferFieldIds.SeqNo, 0);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.SeqNo, value);
            }
        }
        
        /// <summary>
        /// Date
        /// </summary>
        public DateTime Date
        {
            get
            {
                return this.GetDate(update.Crm.Schema.OfferFieldIds.Date);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.Date, value);
            }
        }
        
        /// <summary>
        /// Status
        /// </summary>
        public string Status
        {
            get
            {
                return this.Get(update.Crm.Schema.OfferFieldIds.Status);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.Status, value);
            }
        }
        
        /// <summary>
        /// RepID
        /// </summary>
        public int RepID
        {
            get
            {
                return this.GetInt32(update.Crm.Schema.OfferFieldIds.RepID, 0);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.RepID, value);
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
        /// OpportunityStatNo
        /// </summary>
        public short OpportunityStatNo
        {
            get
            {
                return this.GetInt16(update.Crm.Schema.OfferFieldIds.OpportunityStatNo);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.OpportunityStatNo, value);
            }
        }
        
        /// <summary>
        /// OpportunitySeqNo
        /// </summary>
        public int OpportunitySeqNo
        {
            get
            {
                return this.GetInt32(update.Crm.Schema.OfferFieldIds.OpportunitySeqNo, 0);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.OpportunitySeqNo, value);
            }
        }
        
        /// <summary>
        /// CoGrp
        /// </summary>
        public short CoGrp
        {
            get
            {
                return this.GetInt16(update.Crm.Schema.OfferFieldIds.CoGrp);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.CoGrp, value);
            }
        }
        
        /// <summary>
        /// CoNo
        /// </summary>
        public int CoNo
        {
            get
            {
                return this.GetInt32(update.Crm.Schema.OfferFieldIds.CoNo, 0);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.CoNo, value);
            }
        }
        
        /// <summary>
        /// RepGrpID
        /// </summary>
        public int RepGrpID
        {
            get
            {
                return this.GetInt32(update.Crm.Schema.OfferFieldIds.RepGrpID, 0);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.RepGrpID, value);
            }
        }
        
        /// <summary>
        /// Rep
        /// </summary>
        public string Rep
        {
            get
            {
                return this.Get(update.Crm.Schema.OfferFieldIds.Rep);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.Rep, value);
            }
        }
        
        /// <summary>
        /// RepGrp
        /// </summary>
        public string RepGrp
        {
            get
            {
                return this.Get(update.Crm.Schema.OfferFieldIds.RepGrp);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.RepGrp, value);
            }
        }
        
        /// <summary>
        /// Opportunity
        /// </summary>
        public string Opportunity
        {
            get
            {
                return this.Get(update.Crm.Schema.OfferFieldIds.Opportunity);
            }
            set
            {
                this.Set(update.Crm.Schema.OfferFieldIds.Opportunity, value);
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
