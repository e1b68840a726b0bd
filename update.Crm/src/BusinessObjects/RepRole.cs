using System;
using System.ComponentModel;
using update.Lib.Extensions;

using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Lib.Contracts.Services;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Represents a RepRole business bo, info area R3
    /// </summary>
    [ExcludeFromCodeCoverage]
    [BusinessObject("R3")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    public  class RepRole : BusinessObjectBase
    {
        public RepRole() : base(BusinessObjectTools.GetInfoAreaService("R3"))
        {
        }

        public RepRole(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "R3"))
        {
        }

        public RepRole(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "R3"), recordId)
        {
        }

        public RepRole(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }

        public RepRole(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
        {
        }

        public RepRole(IBusinessObject bo)
            : base(bo)
        {
        }
        
        public override IBusinessObject CreateInstance()
        {
            return new RepRole(InfoArea);
        }

        public int RepID
        {
            get
            {
                return GetInt32(0);
            }
            set
            {
                Set(0, value);
            }
        }
        
        public short StatNo
        {
            get
            {
                return GetInt16(1);
            }
            set
            {
                Set(1, value);
            }
        }
        
        public int SeqNo
        {
            get
            {
                return GetInt32(2);
            }
            set
            {
                Set(2, value);
            }
        }
        
        public bool Active
        {
            get
            {
                return GetBoolean(3);
            }
            set
            {
                Set(3, value);
            }
        }
        
        public bool Default
        {
            get
            {
                return GetBoolean(4);
            }
            set
            {
                Set(4, value);
            }
        }
        
        public string Rep
        {
            get
            {
                return Get(5);
            }
            set
            {
                Set(5, value);
            }
        }
        
        public string LoginRole
        {
            get
            {
                return Get(6);
            }
            set
            {
                Set(6, value);
            }
        }
        
        public System.DateTime New
        {
            get
            {
                return GetDate(4010);
            }
            set
            {
                Set(4010, value);
            }
        }
        
        public System.DateTime Upd
        {
            get
            {
                return GetDate(4011);
            }
            set
            {
                Set(4011, value);
            }
        }

        public bool DelCd
        {
            get
            {
                return GetBoolean(4013);
            }
            set
            {
                Set(4013, value);
            }
        }
        
        public short Astnr
        {
            get
            {
                return GetInt16(4012);
            }
            set
            {
                Set(4012, value);
            }
        }
        
        public bool CmCd
        {
            get
            {
                return GetBoolean(4014);
            }
            set
            {
                Set(4014, value);
            }
        }
        
        public bool ReadOnly
        {
            get
            {
                return GetBoolean(12);
            }
            set
            {
                Set(12, value);
            }
        }
        
        public bool FreeL1
        {
            get
            {
                return GetBoolean(13);
            }
            set
            {
                Set(13, value);
            }
        }
        
        public bool FreeL2
        {
            get
            {
                return GetBoolean(14);
            }
            set
            {
                Set(14, value);
            }
        }
        
        public bool FreeL3
        {
            get
            {
                return GetBoolean(15);
            }
            set
            {
                Set(15, value);
            }
        }
        
        public double FreeDec1
        {
            get
            {
                return GetDouble(16);
            }
            set
            {
                Set(16, value);
            }
        }
        
        public double FreeDec2
        {
            get
            {
                return GetDouble(17);
            }
            set
            {
                Set(17, value);
            }
        }
        
        public double FreeDec3
        {
            get
            {
                return GetDouble(18);
            }
            set
            {
                Set(18, value);
            }
        }
        
        public System.TimeSpan NewTime
        {
            get
            {
                return GetTime(4015);
            }
            set
            {
                Set(4015, value);
            }
        }
        
        public System.TimeSpan UpdTime
        {
            get
            {
                return GetTime(4016);
            }
            set
            {
                Set(4016, value);
            }
        }
    }
}
