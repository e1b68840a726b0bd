using System;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;

namespace update.Crm.BusinessObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [BusinessObject("IT", Vertical = update.Lib.Contracts.VerticalType.Company)]
    [BusinessObject("IT", Vertical = update.Lib.Contracts.VerticalType.Person)]
    public class Interests : BusinessObjectBase
    {
        public Interests() : 
                base(BusinessObjectTools.GetInfoAreaService("IT"))
        {
        }
        public Interests(IServiceLocator services) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "IT"))
        {
        }
        public Interests(IServiceLocator services, RecordId recordId) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "IT"), recordId)
        {
        }
        public Interests(IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName)
        {
        }
        public Interests(IInfoAreaService infoArea, RecordId recordId) : 
                base(infoArea, recordId)
        {
        }
        public Interests(IBusinessObject bo) : 
                base(bo)
        {
        }
        public override IBusinessObject CreateInstance()
        {
            return new Interests(InfoArea);
        }
        public string InterestGrp
        {
            get
            {
                return this.Get(0);
            }
            set
            {
                this.Set(0, value);
            }
        }
        public string Interest
        {
            get
            {
                return this.Get(1);
            }
            set
            {
                this.Set(1, value);
            }
        }
        public DateTime Date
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
        public short StatNo
        {
            get
            {
                return this.GetInt16(3);
            }
            set
            {
                this.Set(3, value);
            }
        }
        public int SeqNo
        {
            get
            {
                return this.GetInt32(4);
            }
            set
            {
                this.Set(4, value);
            }
        }
        public short Quantity
        {
            get
            {
                return this.GetInt16(5);
            }
            set
            {
                this.Set(5, value);
            }
        }
        public string Text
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
        public string FreeK1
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
        public string FreeK2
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
        public string FreeK3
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
        public string FreeC1
        {
            get
            {
                return this.Get(10);
            }
            set
            {
                this.Set(10, value);
            }
        }
        public string FreeC2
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
        public string FreeC3
        {
            get
            {
                return this.Get(12);
            }
            set
            {
                this.Set(12, value);
            }
        }
        public int FreeN1
        {
            get
            {
                return this.GetInt32(13);
            }
            set
            {
                this.Set(13, value);
            }
        }
        public int FreeN2
        {
            get
            {
                return this.GetInt32(14);
            }
            set
            {
                this.Set(14, value);
            }
        }
        public int FreeN3
        {
            get
            {
                return this.GetInt32(15);
            }
            set
            {
                this.Set(15, value);
            }
        }
        public DateTime FreeD1
        {
            get
            {
                return this.GetDate(16);
            }
            set
            {
                this.Set(16, value);
            }
        }
        public DateTime FreeD2
        {
            get
            {
                return this.GetDate(17);
            }
            set
            {
                this.Set(17, value);
            }
        }
        public DateTime FreeD3
        {
            get
            {
                return this.GetDate(18);
            }
            set
            {
                this.Set(18, value);
            }
        }
        public bool FreeL1
        {
            get
            {
                return this.GetBoolean(19);
            }
            set
            {
                this.Set(19, value);
            }
        }
        public bool FreeL2
        {
            get
            {
                return this.GetBoolean(20);
            }
            set
            {
                this.Set(20, value);
            }
        }
        public bool FreeL3
        {
            get
            {
                return this.GetBoolean(21);
            }
            set
            {
                this.Set(21, value);
            }
        }
        public string Person
        {
            get
            {
                return this.Get(22);
            }
            set
            {
                this.Set(22, value);
            }
        }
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
        public short CoGrp
        {
            get
            {
                return this.GetInt16(28);
            }
            set
            {
                this.Set(28, value);
            }
        }
        public int CoNo
        {
            get
            {
                return this.GetInt32(29);
            }
            set
            {
                this.Set(29, value);
            }
        }
        public short PeGrp
        {
            get
            {
                return this.GetInt16(30);
            }
            set
            {
                this.Set(30, value);
            }
        }
        public int PeNo
        {
            get
            {
                return this.GetInt32(31);
            }
            set
            {
                this.Set(31, value);
            }
        }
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
