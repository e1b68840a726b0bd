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
    [update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("U2")]
    public class SurveyResponse : BusinessObjectBase
    {

        public SurveyResponse()
            : base(BusinessObjectTools.GetInfoAreaService("U2"))
        {
        }

        public SurveyResponse(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "U2"), (string)null)
        {
        }

        public SurveyResponse(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "U2"), recordId)
        {
        }

        public SurveyResponse(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public SurveyResponse(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        public SurveyResponse(IBusinessObject bo)
            : base(bo)
        {
        }

        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new SurveyResponse(this.InfoArea);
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

        public string PortfolioAxis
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

        public int QuestNo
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

        public string Question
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

        public int AnswNo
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

        public string Answer
        {
            get
            {
                return this.Get(5);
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

        public double Weighting
        {
            get
            {
                return this.GetPercent(7);
            }
            set
            {
                this.Set(7, value);
            }
        }

        public double Points
        {
            get
            {
                return this.GetDouble(8);
            }
            set
            {
                this.Set(8, value);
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

        public short CoGrp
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

        public int CoNo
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

        public short PeGrp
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

        public int PeNo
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

        public short StatNo
        {
            get
            {
                return this.GetInt16(18);
            }
            set
            {
                this.Set(18, value);
            }
        }

        public int SeqNo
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

        public short SurveyStatNo
        {
            get
            {
                return this.GetInt16(20);
            }
            set
            {
                this.Set(20, value);
            }
        }

        public int SurveySeqNo
        {
            get
            {
                return this.GetInt32(21);
            }
            set
            {
                this.Set(21, value);
            }
        }

        public short QuestionnaireStatNo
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

        public int QuestionnaireSeqNo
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

        public short QuestionsStatNo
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

        public int QuestionsSeqNo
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

        public short AnswerStatNo
        {
            get
            {
                return this.GetInt16(26);
            }
            set
            {
                this.Set(26, value);
            }
        }

        public int AnswerSeqNo
        {
            get
            {
                return this.GetInt32(27);
            }
            set
            {
                this.Set(27, value);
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
