using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Extensions;
using update.Crm.BusinessObjects;
using update.Lib.Contracts.Services;
using System.CodeDom.Compiler;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Infobereich 'Questions'
    /// </summary>
    [ExcludeFromCodeCoverage]
    [BusinessObject("F2")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public class Questions : BusinessObjectBase
    {
        /// <summary>
        /// Erzeugt eine Instanz der Business-Klasse für den Infobereich Questions.
        /// </summary>
        #pragma warning disable 1591
        public Questions()
            : base (BusinessObjectTools.GetInfoAreaService("F2"))
        { 
        }
        
        public Questions(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "F2"), (string)null)
        {   
        }

        public Questions(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "F2"), recordId)
        {   
        }

        public Questions(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Questions(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }
        
        public Questions(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new Questions(this.InfoArea);
        }
    #pragma warning restore 1591
    
        #region Felder
      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Questionnaire[0].
        /// </summary>
        public string Questionnaire
        {
            get { return this.Get(0); }
            set { this.Set(0, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes QuestNo[1] (No.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int QuestNo
        {
            get { return this.GetInt32(1); }
            set { this.Set(1, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Question[2].
        /// </summary>
        public string Question
        {
            get { return this.Get(2); }
            set { this.Set(2, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes MultipleAnsw[3] (Multiple answers possible).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool MultipleAnsw
        {
            get { return this.GetBoolean(3); }
            set { this.Set(3, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes EditAnswer[4] (Edit answers).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool EditAnswer
        {
            get { return this.GetBoolean(4); }
            set { this.Set(4, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes TableId[5] (Table ID).
        /// </summary>
        public string TableId
        {
            get { return this.Get(5); }
            set { this.Set(5, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes FieldId[6] (Field ID).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int FieldId
        {
            get { return this.GetInt32(6); }
            set { this.Set(6, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Weighting[7] (Weighting %).
        /// </summary>
        /// <value>Ganzzahl</value>
        public double Weighting
        {
            get { return this.GetPercent(7); }
            set { this.Set(7, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes MaxPoints[8] (Max.Points).
        /// </summary>
        /// <value>Ganzzahl</value>
        public double MaxPoints
        {
            get { return this.GetDouble(8); }
            set { this.Set(8, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes New[4010] (Created on).
        /// </summary>
        /// <value>Datum</value>
        public DateTime New
        {
            get { return this.GetDate((int)F2.New); }
            set { this.Set((int)F2.New, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Upd[4011] (Modified on).
        /// </summary>
        /// <value>Datum</value>
        public DateTime Upd
        {
            get { return this.GetDate((int)F2.Upd); }
            set { this.Set((int)F2.Upd, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes DelCd[4013] (Archived).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool DelCd
        {
            get { return this.GetBoolean((int)F2.DelCd); }
            set { this.Set((int)F2.DelCd, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Astnr[4012] (Original creator).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short Astnr
        {
            get { return this.GetInt16((int)F2.Astnr); }
            set { this.Set((int)F2.Astnr, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes CmCd[4014] (Corporate favorites).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool CmCd
        {
            get { return this.GetBoolean((int)F2.CmCd); }
            set { this.Set((int)F2.CmCd, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes SerialQuestion[14].
        /// </summary>
        public string SerialQuestion
        {
            get { return this.Get((int)F2.SerialQuestion); }
            set { this.Set((int)F2.SerialQuestion, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Newsection[15] (New section).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool Newsection
        {
            get { return this.GetBoolean((int)F2.Newsection); }
            set { this.Set((int)F2.Newsection, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Checkbox[16] (Check box).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool Checkbox
        {
            get { return this.GetBoolean((int)F2.Checkbox); }
            set { this.Set((int)F2.Checkbox, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes MandatoryAnswer[17] (Mandatory answer).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool MandatoryAnswer
        {
            get { return this.GetBoolean((int)F2.MandatoryAnswer); }
            set { this.Set((int)F2.MandatoryAnswer, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Comment[18] (Has gloss).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool Comment
        {
            get { return this.GetBoolean((int)F2.Comment); }
            set { this.Set((int)F2.Comment, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Additionalinfo[19] (Remark).
        /// </summary>
        public string Additionalinfo
        {
            get { return this.Get((int)F2.Additionalinfo); }
            set { this.Set((int)F2.Additionalinfo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Defaultanswer[20].
        /// </summary>
        public string Defaultanswer
        {
            get { return this.Get((int)F2.Defaultanswer); }
            set { this.Set((int)F2.Defaultanswer, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Readanswer[21] (Read only).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool Readanswer
        {
            get { return this.GetBoolean((int)F2.Readanswer); }
            set { this.Set((int)F2.Readanswer, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Saveanswer[22] (Save answer).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool Saveanswer
        {
            get { return this.GetBoolean((int)F2.Saveanswer); }
            set { this.Set((int)F2.Saveanswer, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Donotdisplay[23] (Do not display).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool Donotdisplay
        {
            get { return this.GetBoolean((int)F2.Donotdisplay); }
            set { this.Set((int)F2.Donotdisplay, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes New2[24] (New).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool New2
        {
            get { return this.GetBoolean((int)F2.New2); }
            set { this.Set((int)F2.New2, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Addnewseparately[25] (Add new).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool Addnewseparately
        {
            get { return this.GetBoolean((int)F2.Addnewseparately); }
            set { this.Set((int)F2.Addnewseparately, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Defaultvalues[26].
        /// </summary>
        public string Defaultvalues
        {
            get { return this.Get((int)F2.Defaultvalues); }
            set { this.Set((int)F2.Defaultvalues, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Trigger[27].
        /// </summary>
        public string Trigger
        {
            get { return this.Get((int)F2.Trigger); }
            set { this.Set((int)F2.Trigger, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes QuestionnaireStatNo[28] (Questionnaire status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short QuestionnaireStatNo
        {
            get { return this.GetInt16((int)F2.QuestionnaireStatNo); }
            set { this.Set((int)F2.QuestionnaireStatNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes QuestionnaireSeqNo[29] (Questionnaire status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int QuestionnaireSeqNo
        {
            get { return this.GetInt32((int)F2.QuestionnaireSeqNo); }
            set { this.Set((int)F2.QuestionnaireSeqNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes StatNo[30] (Status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short StatNo
        {
            get { return this.GetInt16((int)F2.StatNo); }
            set { this.Set((int)F2.StatNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes SeqNo[31] (Status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int SeqNo
        {
            get { return this.GetInt32((int)F2.SeqNo); }
            set { this.Set((int)F2.SeqNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes GlobalTextsStatNo[32] (Text status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short GlobalTextsStatNo
        {
            get { return this.GetInt16((int)F2.GlobalTextsStatNo); }
            set { this.Set((int)F2.GlobalTextsStatNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes GlobalTextsSeqNo[33] (Text status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int GlobalTextsSeqNo
        {
            get { return this.GetInt32((int)F2.GlobalTextsSeqNo); }
            set { this.Set((int)F2.GlobalTextsSeqNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes QuestionsStatNo[34] (Questions status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short QuestionsStatNo
        {
            get { return this.GetInt16((int)F2.QuestionsStatNo); }
            set { this.Set((int)F2.QuestionsStatNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes QuestionsSeqNo[35] (Questions status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int QuestionsSeqNo
        {
            get { return this.GetInt32((int)F2.QuestionsSeqNo); }
            set { this.Set((int)F2.QuestionsSeqNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes GlobalTextsStatNo2[36] (Text status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short GlobalTextsStatNo2
        {
            get { return this.GetInt16((int)F2.GlobalTextsStatNo2); }
            set { this.Set((int)F2.GlobalTextsStatNo2, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes GlobalTextsSeqNo2[37] (Text status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int GlobalTextsSeqNo2
        {
            get { return this.GetInt32((int)F2.GlobalTextsSeqNo2); }
            set { this.Set((int)F2.GlobalTextsSeqNo2, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes AnswerStatNo[38] (Answer status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short AnswerStatNo
        {
            get { return this.GetInt16((int)F2.AnswerStatNo); }
            set { this.Set((int)F2.AnswerStatNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes AnswerSeqNo[39] (Answer status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int AnswerSeqNo
        {
            get { return this.GetInt32((int)F2.AnswerSeqNo); }
            set { this.Set((int)F2.AnswerSeqNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes TableName[40] (Table name).
        /// </summary>
        public string TableName
        {
            get { return this.Get((int)F2.TableName); }
            set { this.Set((int)F2.TableName, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes FieldName[41] (Field name).
        /// </summary>
        public string FieldName
        {
            get { return this.Get((int)F2.FieldName); }
            set { this.Set((int)F2.FieldName, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes PortfolioAxis[42].
        /// </summary>
        public string PortfolioAxis
        {
            get { return this.Get((int)F2.PortfolioAxis); }
            set { this.Set((int)F2.PortfolioAxis, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes LastQuestion[43] (Last question in section).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool LastQuestion
        {
            get { return this.GetBoolean((int)F2.LastQuestion); }
            set { this.Set((int)F2.LastQuestion, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes NewTime[4015] (Created at).
        /// </summary>
        /// <value>Zeit</value>
        public TimeSpan NewTime
        {
            get { return this.GetTime((int)F2.NewTime); }
            set { this.Set((int)F2.NewTime, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes UpdTime[4016] (Modified at).
        /// </summary>
        /// <value>Zeit</value>
        public TimeSpan UpdTime
        {
            get { return this.GetTime((int)F2.UpdTime); }
            set { this.Set((int)F2.UpdTime, value); }
        }
        #endregion

    }
}
