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
    [BusinessObject("I9")]
    public class InterestConfig : BusinessObjectBase
    {
        public InterestConfig() : 
                base(BusinessObjectTools.GetInfoAreaService("I9"))
        {
        }
        public InterestConfig(IServiceLocator services) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "I9"))
        {
        }
        public InterestConfig(IServiceLocator services, RecordId recordId) : 
                this(BusinessObjectTools.GetInfoAreaService(services, "I9"), recordId)
        {
        }
        public InterestConfig(IInfoAreaService infoArea, string defaultsName = null) : 
                base(infoArea, defaultsName)
        {
        }
        public InterestConfig(IInfoAreaService infoArea, RecordId recordId) : 
                base(infoArea, recordId)
        {
        }
        public InterestConfig(IBusinessObject bo) : 
                base(bo)
        {
        }
        public override IBusinessObject CreateInstance()
        {
            return new InterestConfig(InfoArea);
        }
        public short CoGrp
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
        public int CoNo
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
        public short PeGrp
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
        public int PeNo
        {
            get
            {
                return this.GetInt32(3);
            }
            set
            {
                this.Set(3, value);
            }
        }
        public short ProspectStatNo
        {
            get
            {
                return this.GetInt16(4);
            }
            set
            {
                this.Set(4, value);
            }
        }
        public int ProspectSeqNo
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
        public short StatNo
        {
            get
            {
                return this.GetInt16(6);
            }
            set
            {
                this.Set(6, value);
            }
        }
        public int SeqNo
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
        public string Document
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
        public string Path1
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
        public string Path2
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
        public string Path3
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
        public string Path4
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
        public string Path5
        {
            get
            {
                return this.Get(13);
            }
            set
            {
                this.Set(13, value);
            }
        }
        public string Text1
        {
            get
            {
                return this.Get(14);
            }
            set
            {
                this.Set(14, value);
            }
        }
        public string Text2
        {
            get
            {
                return this.Get(15);
            }
            set
            {
                this.Set(15, value);
            }
        }
        public string Text3
        {
            get
            {
                return this.Get(16);
            }
            set
            {
                this.Set(16, value);
            }
        }
        public string Text4
        {
            get
            {
                return this.Get(17);
            }
            set
            {
                this.Set(17, value);
            }
        }
        public string Text5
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
        public int FreeN1
        {
            get
            {
                return this.GetInt32(19);
            }
            set
            {
                this.Set(19, value);
            }
        }
        public string FreeC1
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
        public double FreeDec1
        {
            get
            {
                return this.GetDouble(21);
            }
            set
            {
                this.Set(21, value);
            }
        }
        public DateTime FreeD1
        {
            get
            {
                return this.GetDate(22);
            }
            set
            {
                this.Set(22, value);
            }
        }
        public bool FreeL1
        {
            get
            {
                return this.GetBoolean(23);
            }
            set
            {
                this.Set(23, value);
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
        public int Version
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
        public int No
        {
            get
            {
                return this.GetInt32(30);
            }
            set
            {
                this.Set(30, value);
            }
        }
        public string Client
        {
            get
            {
                return this.Get(31);
            }
            set
            {
                this.Set(31, value);
            }
        }
        public string Path
        {
            get
            {
                return this.Get(32);
            }
            set
            {
                this.Set(32, value);
            }
        }
        public string Text
        {
            get
            {
                return this.Get(33);
            }
            set
            {
                this.Set(33, value);
            }
        }
        public int RepId
        {
            get
            {
                return this.GetInt32(34);
            }
            set
            {
                this.Set(34, value);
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
