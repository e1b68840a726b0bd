namespace update.Crm.BusinessObjects
{
    using global::update.Crm.Base;
    using global::update.Crm.Contracts;
    using global::update.Crm.Contracts.BusinessObjects;
    using global::update.Crm.Contracts.InfoAreaServices;
    using global::update.Crm.Core.Contracts;
    using global::update.Crm.Contracts.Services;
    using global::update.Crm.Extensions;
    using global::update.Lib.Contracts.Services;
    using System;
    using System.Data;
    using update.Crm.Extensions;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts.Services;
    using update.Lib.Contracts.Services;
    using System.Xml.Serialization;  
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("03")]
    public class SystemEvent : BusinessObjectBase
    {

        public SystemEvent()
            : base(BusinessObjectTools.GetInfoAreaService("03"))
        {
        }

        public SystemEvent(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "03"), (string)null)
        {
        }

        public SystemEvent(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "03"), recordId)
        {
        }

        public SystemEvent(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public SystemEvent(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public SystemEvent(IBusinessObject bo)
            : base(bo)
        {
        }

        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new SystemEvent(this.InfoArea);
        }

        public short No1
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

        public int No2
        {
            get
            {
                return this.GetInt32(1);
            }
            set
            {
                this.Set(1, value);
            }
        }

        public System.DateTime Date
        {
            get
            {
                return this.GetDate(2);
            }
            set
            {
                this.Set(2, value);
            }
        }

        public System.TimeSpan Time
        {
            get
            {
                return this.GetTime(3);
            }
            set
            {
                this.Set(3, value);
            }
        }

        public string User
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

        public int No
        {
            get
            {
                return this.GetInt32(5);
            }
            set
            {
                this.Set(5, value);
            }
        }

        public string File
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

        public int ErrorNo
        {
            get
            {
                return this.GetInt32(7);
            }
            set
            {
                this.Set(7, value);
            }
        }

        public bool Checked
        {
            get
            {
                return this.GetBoolean(8);
            }
            set
            {
                this.Set(8, value);
            }
        }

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
