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
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("U1")]
    public class Survey : BusinessObjectBase
    {

        public Survey()
            : base(BusinessObjectTools.GetInfoAreaService("U1"))
        {
        }

        public Survey(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "U1"), (string)null)
        {
        }

        public Survey(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "U1"), recordId)
        {
        }

        public Survey(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Survey(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public Survey(IBusinessObject bo)
            : base(bo)
        {
        }

        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new Survey(this.InfoArea);
        }

        public string Questionnaire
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

        public System.DateTime Date
        {
            get
            {
                return this.GetDate(1);
            }
            set
            {
                this.Set(1, value);
            }
        }

        public int RepID
        {
            get
            {
                return this.GetInt32(2);
            }
            set
            {
                this.Set(2, value);
            }
        }

        public string Text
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
        
        [BusinessObjectField("Text-")]
        public string Text_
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

        public double ResultP
        {
            get
            {
                return this.GetPercent(5);
            }
            set
            {
                this.Set(5, value);
            }
        }

        public double MaxPoints
        {
            get
            {
                return this.GetDouble(6);
            }
            set
            {
                this.Set(6, value);
            }
        }

        public double PointsAttained
        {
            get
            {
                return this.GetDouble(7);
            }
            set
            {
                this.Set(7, value);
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

        public short PeGrp
        {
            get
            {
                return this.GetInt16(13);
            }
            set
            {
                this.Set(13, value);
            }
        }

        public int PeNo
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

        public string Person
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

        public short CoGrp
        {
            get
            {
                return this.GetInt16(16);
            }
            set
            {
                this.Set(16, value);
            }
        }

        public int CoNo
        {
            get
            {
                return this.GetInt32(17);
            }
            set
            {
                this.Set(17, value);
            }
        }

        public int RepGrpID
        {
            get
            {
                return this.GetInt32(18);
            }
            set
            {
                this.Set(18, value);
            }
        }

        public string Rep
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

        public string RepGrp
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

        public bool Finalized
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

        public short StatNo
        {
            get
            {
                return this.GetInt16(22);
            }
            set
            {
                this.Set(22, value);
            }
        }

        public int SeqNo
        {
            get
            {
                return this.GetInt32(23);
            }
            set
            {
                this.Set(23, value);
            }
        }

        public short QuestionnaireStatNo
        {
            get
            {
                return this.GetInt16(24);
            }
            set
            {
                this.Set(24, value);
            }
        }

        public int QuestionnaireSeqNo
        {
            get
            {
                return this.GetInt32(25);
            }
            set
            {
                this.Set(25, value);
            }
        }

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

        public int LinkSeqNo
        {
            get
            {
                return this.GetInt32(4008);
            }
            set
            {
                this.Set(4008, value);
            }
        }

        public string Link
        {
            get
            {
                return this.Get(29);
            }
            set
            {
                this.Set(29, value);
            }
        }

        public int TenantNo
        {
            get
            {
                return this.GetInt32(4003);
            }
            set
            {
                this.Set(4003, value);
            }
        }

        [BusinessObjectField("Type")]
        public string Type_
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

        public string Classification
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

        public double MaxPointsPotential
        {
            get
            {
                return this.GetDouble(33);
            }
            set
            {
                this.Set(33, value);
            }
        }

        public double MaxPointsCustomerFocus
        {
            get
            {
                return this.GetDouble(34);
            }
            set
            {
                this.Set(34, value);
            }
        }

        public double ResultPPotential
        {
            get
            {
                return this.GetPercent(35);
            }
            set
            {
                this.Set(35, value);
            }
        }

        public double ResultPCustomerFocus
        {
            get
            {
                return this.GetPercent(36);
            }
            set
            {
                this.Set(36, value);
            }
        }

        public double PointsAttainedPotential
        {
            get
            {
                return this.GetDouble(37);
            }
            set
            {
                this.Set(37, value);
            }
        }

        public double PointsAttainedCustomerFocus
        {
            get
            {
                return this.GetDouble(38);
            }
            set
            {
                this.Set(38, value);
            }
        }

        public string Company
        {
            get
            {
                return this.Get(39);
            }
            set
            {
                this.Set(39, value);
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
