using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Extensions;

// ReSharper disable once CheckNamespace
namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// <see cref="update.Crm.Contracts.BusinessObjects.IBusinessObject"/> implementation for Message record.
    /// Represents an entity of Messages.    
    /// </summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("MD")]
    public class Message : update.Crm.BusinessObjects.BusinessObjectBase
    {
        /// <summary>The field ids of the info area, by the names the server jobs use.</summary>
        public enum Fields
        {
            OnBehalfOfRepId = 0,
            MessageType = 3,
            Date = 6,
            Time = 7,
            Message = 8,
            Text = 9
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Message"/> class.
        /// </summary>
        public Message() : 
                base(BusinessObjectTools.GetInfoAreaService("MD"))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Message"/> class.
        /// </summary>
        /// <param name="services">The <see cref="update.Lib.Contracts.Services.IServiceLocator"/> instance (service container).</param>
        public Message(update.Lib.Contracts.Services.IServiceLocator services) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "MD"))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Message"/> class.
        /// </summary>
        /// <param name="services">The <see cref="update.Lib.Contracts.Services.IServiceLocator"/> instance (service container).</param>
        /// <param name="recordId">The primary key value(s) of the Message.</param>
        public Message(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "MD"), recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Message"/> class.
        /// </summary>
        /// <param name="infoArea">The <see cref="Contracts.InfoAreaServices.IInfoAreaService"/> instance provides the correct FieldDefinition
        /// schema for this <see cref="BusinessObjectBase"/>.</param>
        /// <param name="defaultsName">The name of the default (CloneDefaults).</param>
        public Message(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Message"/> class.
        /// </summary>
        /// <param name="infoArea">The <see cref="Contracts.InfoAreaServices.IInfoAreaService"/> instance provides the correct FieldDefinition
        /// schema for this <see cref="BusinessObjectBase"/>.</param>
        /// <param name="recordId">The primary key value(s) of the Message.</param>
        public Message(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : 
                base(infoArea, recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Message"/> class.
        /// Copy constructor, creates a copy of the source <see cref="Message"/> instance.
        /// </summary>
        /// <param name="bo">The <see cref="update.Crm.Contracts.BusinessObjects.IBusinessObject"/> instance (source).</param>
        public Message(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : 
                base(bo)
        {
        }

        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new Message(this.InfoArea);
        }

        /// <summary>
        /// RepGrpID
        /// </summary>
        public int RepGrpID
        {
            get
            {
                return this.GetInt32(0, 0);
            }
            set
            {
                this.Set(0, value);
            }
        }

        /// <summary>
        /// MessageStatNo
        /// </summary>
        public short MessageStatNo
        {
            get
            {
                return this.GetInt16(1);
            }
            set
            {
                this.Set(1, value);
            }
        }

        /// <summary>
        /// MessageNo
        /// </summary>
        public int MessageNo
        {
            get
            {
                return this.GetInt32(2, 0);
            }
            set
            {
                this.Set(2, value);
            }
        }

        /// <summary>
        /// MessageType
        /// </summary>
        public string MessageType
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
        /// OfRepID
        /// </summary>
        public int OfRepID
        {
            get
            {
                return this.GetInt32(4, 0);
            }
            set
            {
                this.Set(4, value);
            }
        }
        
        /// <summary>
        /// OfRepGrpID
        /// </summary>
        public int OfRepGrpID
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
        /// CreationDate
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                return this.GetDate(6);
            }
            set
            {
                this.Set(6, value);
            }
        }
        
        /// <summary>
        /// CreationTime
        /// </summary>
        public TimeSpan CreationTime
        {
            get
            {
                return this.GetTime(7);
            }
            set
            {
                this.Set(7, value);
            }
        }
        
        /// <summary>
        /// Message_
        /// </summary>
        [BusinessObjectField("Message")]
        public string Message_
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
        /// Text
        /// </summary>
        public string Text
        {
            get
            {
                return this.Get(9);
            }
            set
            {
                this.Set(9, value);
            }
        }
        
        /// <summary>
        /// Archive
        /// </summary>
        public bool Archive
        {
            get
            {
                return this.GetBoolean(10);
            }
            set
            {
                this.Set(10, value);
            }
        }
        
        /// <summary>
        /// LinkType
        /// </summary>
        public string LinkType
        {
            get
            {
                return this.Get(4006);
            }
            set
            {
                this.Set(4006, value);
            }
        }
        
        /// <summary>
        /// LinkStatNo
        /// </summary>
        public short LinkStatNo
        {
            get
            {
                return this.GetInt16(4007);
            }
            set
            {
                this.Set(4007, value);
            }
        }
        
        /// <summary>
        /// LinkSeqNo
        /// </summary>
        public int LinkSeqNo
        {
            get
            {
                return this.GetInt32(4008, 0);
            }
            set
            {
                this.Set(4008, value);
            }
        }
        
        /// <summary>
        /// LinkPosNo
        /// </summary>
        public short LinkPosNo
        {
            get
            {
                return this.GetInt16(14);
            }
            set
            {
                this.Set(14, value);
            }
        }
        
        /// <summary>
        /// PreMessageStatNo
        /// </summary>
        public short PreMessageStatNo
        {
            get
            {
                return this.GetInt16(15);
            }
            set
            {
                this.Set(15, value);
            }
        }
        
        /// <summary>
        /// PreMessageNo
        /// </summary>
        public int PreMessageNo
        {
            get
            {
                return this.GetInt32(16, 0);
            }
            set
            {
                this.Set(16, value);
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
        /// RepGrp
        /// </summary>
        public string RepGrp
        {
            get
            {
                return this.Get(18);
            }
            set
            {
                this.Set(18, value);
            }
        }
        
        /// <summary>
        /// OfRep
        /// </summary>
        public string OfRep
        {
            get
            {
                return this.Get(19);
            }
            set
            {
                this.Set(19, value);
            }
        }
        
        /// <summary>
        /// OfRepGrp
        /// </summary>
        public string OfRepGrp
        {
            get
            {
                return this.Get(20);
            }
            set
            {
                this.Set(20, value);
            }
        }
        
        /// <summary>
        /// Link
        /// </summary>
        public string Link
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
