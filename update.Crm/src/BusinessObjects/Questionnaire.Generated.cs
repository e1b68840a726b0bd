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
    /// Infobereich 'Questionnaire'
    /// </summary>
    [ExcludeFromCodeCoverage]
    [BusinessObject("F1")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public class Questionnaire : BusinessObjectBase
    {
        /// <summary>
        /// Erzeugt eine Instanz der Business-Klasse für den Infobereich Questionnaire.
        /// </summary>
        #pragma warning disable 1591
        public Questionnaire()
            : base (BusinessObjectTools.GetInfoAreaService("F1"))
        { 
        }
        
        public Questionnaire(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "F1"), (string)null)
        {   
        }

        public Questionnaire(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "F1"), recordId)
        {   
        }

        public Questionnaire(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        public Questionnaire(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }
        
        public Questionnaire(IBusinessObject bo)
            : base(bo)
        {
        }

        public override IBusinessObject CreateInstance()
        {
            return new Questionnaire(this.InfoArea);
        }
    #pragma warning restore 1591
    
        #region Felder
      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Questionnaire[0].
        /// </summary>
        [BusinessObjectField("Questionnaire")]
        public string Questionnaire_
        {
            get { return this.Get(0); }
            set { this.Set(0, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Text[1].
        /// </summary>
        public string Text
        {
            get { return this.Get(1); }
            set { this.Set(1, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes MaxPoints[2] (Max.Points).
        /// </summary>
        /// <value>Ganzzahl</value>
        public double MaxPoints
        {
            get { return this.GetDouble(2); }
            set { this.Set(2, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes New[4010] (Created on).
        /// </summary>
        /// <value>Datum</value>
        public DateTime New
        {
            get { return this.GetDate((int)F1.New); }
            set { this.Set((int)F1.New, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Upd[4011] (Modified on).
        /// </summary>
        /// <value>Datum</value>
        public DateTime Upd
        {
            get { return this.GetDate((int)F1.Upd); }
            set { this.Set((int)F1.Upd, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes DelCd[4013] (Archived).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool DelCd
        {
            get { return this.GetBoolean((int)F1.DelCd); }
            set { this.Set((int)F1.DelCd, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Astnr[4012] (Original creator).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short Astnr
        {
            get { return this.GetInt16((int)F1.Astnr); }
            set { this.Set((int)F1.Astnr, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes CmCd[4014] (Corporate favorites).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool CmCd
        {
            get { return this.GetBoolean((int)F1.CmCd); }
            set { this.Set((int)F1.CmCd, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes TenantNo[4003] (Object id).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int TenantNo
        {
            get { return this.GetInt32((int)F1.TenantNo); }
            set { this.Set((int)F1.TenantNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Questionsindividually[9].
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool Questionsindividually
        {
            get { return this.GetBoolean((int)F1.Questionsindividually); }
            set { this.Set((int)F1.Questionsindividually, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Sectionsindividually[10].
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool Sectionsindividually
        {
            get { return this.GetBoolean((int)F1.Sectionsindividually); }
            set { this.Set((int)F1.Sectionsindividually, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes AutoStart[11] (Automatically start qualifier).
        /// </summary>
        /// <value>Ja/Nein</value>
        public bool AutoStart
        {
            get { return this.GetBoolean((int)F1.AutoStart); }
            set { this.Set((int)F1.AutoStart, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes StatNo[12] (Status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short StatNo
        {
            get { return this.GetInt16((int)F1.StatNo); }
            set { this.Set((int)F1.StatNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes SeqNo[13] (Status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int SeqNo
        {
            get { return this.GetInt32((int)F1.SeqNo); }
            set { this.Set((int)F1.SeqNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes GlobalTextsStatNo[14] (Text status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short GlobalTextsStatNo
        {
            get { return this.GetInt16((int)F1.GlobalTextsStatNo); }
            set { this.Set((int)F1.GlobalTextsStatNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes GlobalTextsSeqNo[15] (Text status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int GlobalTextsSeqNo
        {
            get { return this.GetInt32((int)F1.GlobalTextsSeqNo); }
            set { this.Set((int)F1.GlobalTextsSeqNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Type[16].
        /// </summary>
        [BusinessObjectField("Type")]
        public string Type_
        {
            get { return this.Get((int)F1.Type); }
            set { this.Set((int)F1.Type, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes TableId[17] (Table ID).
        /// </summary>
        public string TableId
        {
            get { return this.Get((int)F1.TableId); }
            set { this.Set((int)F1.TableId, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes FieldId[18] (Field ID).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int FieldId
        {
            get { return this.GetInt32((int)F1.FieldId); }
            set { this.Set((int)F1.FieldId, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes TableName[19] (Table name).
        /// </summary>
        public string TableName
        {
            get { return this.Get((int)F1.TableName); }
            set { this.Set((int)F1.TableName, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes FieldName[20] (Field name).
        /// </summary>
        public string FieldName
        {
            get { return this.Get((int)F1.FieldName); }
            set { this.Set((int)F1.FieldName, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes GlobalTextsStatNo2[21] (Text status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short GlobalTextsStatNo2
        {
            get { return this.GetInt16((int)F1.GlobalTextsStatNo2); }
            set { this.Set((int)F1.GlobalTextsStatNo2, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes GlobalTextsSeqNo2[22] (Text status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int GlobalTextsSeqNo2
        {
            get { return this.GetInt32((int)F1.GlobalTextsSeqNo2); }
            set { this.Set((int)F1.GlobalTextsSeqNo2, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes DescriptionPotential[23].
        /// </summary>
        public string DescriptionPotential
        {
            get { return this.Get((int)F1.DescriptionPotential); }
            set { this.Set((int)F1.DescriptionPotential, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes GlobalTextsStatNo3[24] (Text status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short GlobalTextsStatNo3
        {
            get { return this.GetInt16((int)F1.GlobalTextsStatNo3); }
            set { this.Set((int)F1.GlobalTextsStatNo3, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes GlobalTextsSeqNo3[25] (Text status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int GlobalTextsSeqNo3
        {
            get { return this.GetInt32((int)F1.GlobalTextsSeqNo3); }
            set { this.Set((int)F1.GlobalTextsSeqNo3, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes DescriptionCustomerFocus[26].
        /// </summary>
        public string DescriptionCustomerFocus
        {
            get { return this.Get((int)F1.DescriptionCustomerFocus); }
            set { this.Set((int)F1.DescriptionCustomerFocus, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes PortfolioConfigurationStatNo[27] (Text status).
        /// </summary>
        /// <value>Ganze Zahl</value>
        public short PortfolioConfigurationStatNo
        {
            get { return this.GetInt16((int)F1.PortfolioConfigurationStatNo); }
            set { this.Set((int)F1.PortfolioConfigurationStatNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes PortfolioConfigurationSeqNo[28] (Text status no.).
        /// </summary>
        /// <value>Ganzzahl 32 bit</value>
        public int PortfolioConfigurationSeqNo
        {
            get { return this.GetInt32((int)F1.PortfolioConfigurationSeqNo); }
            set { this.Set((int)F1.PortfolioConfigurationSeqNo, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes PortfolioConfiguration[29].
        /// </summary>
        public string PortfolioConfiguration
        {
            get { return this.Get((int)F1.PortfolioConfiguration); }
            set { this.Set((int)F1.PortfolioConfiguration, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes MaxPointsPotential[30] (Max.Points).
        /// </summary>
        /// <value>Ganzzahl</value>
        public double MaxPointsPotential
        {
            get { return this.GetDouble((int)F1.MaxPointsPotential); }
            set { this.Set((int)F1.MaxPointsPotential, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes MaxPointsCustomerFocus[31] (Max.Points).
        /// </summary>
        /// <value>Ganzzahl</value>
        public double MaxPointsCustomerFocus
        {
            get { return this.GetDouble((int)F1.MaxPointsCustomerFocus); }
            set { this.Set((int)F1.MaxPointsCustomerFocus, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes Portfolio[32].
        /// </summary>
        public string Portfolio
        {
            get { return this.Get((int)F1.Portfolio); }
            set { this.Set((int)F1.Portfolio, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes NewTime[4015] (Created at).
        /// </summary>
        /// <value>Zeit</value>
        public TimeSpan NewTime
        {
            get { return this.GetTime((int)F1.NewTime); }
            set { this.Set((int)F1.NewTime, value); }
        }

      	/// <summary>
        /// Liest oder setzt den Wert des Feldes UpdTime[4016] (Modified at).
        /// </summary>
        /// <value>Zeit</value>
        public TimeSpan UpdTime
        {
            get { return this.GetTime((int)F1.UpdTime); }
            set { this.Set((int)F1.UpdTime, value); }
        }
        #endregion

    }
}
