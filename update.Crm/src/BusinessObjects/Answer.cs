namespace update.Crm.BusinessObjects
{
    using update.Crm.Extensions;

    /// <summary>
    /// Answer - Questionnaires
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [update.Crm.Contracts.BusinessObjects.BusinessObject("F3")]
    public class Answer : update.Crm.BusinessObjects.BusinessObjectBase
    {
        #region Constructors / Factories
        /// <summary>
        /// Initializes a new instance of <see cref="Answer"/> class.
        /// </summary>
        public Answer() : base(BusinessObjectTools.GetInfoAreaService("F3"))
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Answer"/> class.
        /// </summary>
        /// <param name="services">Service provider.</param>
        public Answer(update.Lib.Contracts.Services.IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "F3"), null)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Answer"/> class.
        /// </summary>
        /// <param name="services">Service provider.</param>
        /// <param name="recordId">Record ID of initial record.</param>
        public Answer(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "F3"), recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Answer"/> class.
        /// </summary>
        /// <param name="infoArea">Info area.</param>
        /// <param name="defaultsName">Default template name.</param>
        public Answer(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Answer"/> class.
        /// </summary>
        /// <param name="infoArea">Info area.</param>
        /// <param name="recordId">Record ID of initial record.</param>
        public Answer(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : base(infoArea, recordId)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Answer"/> class.
        /// </summary>
        /// <param name="bo">Extended BusinessObject.</param>
        public Answer(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo)
        {
        }

        /// <summary>
        /// Create instance call - Can also be called with factory methods
        /// </summary>
        /// <returns>a new instance from the current object</returns>
        public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
        {
            return new Answer(this.InfoArea);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Questionnaire ID
        /// </summary>
        public string Questionnaire
        {
            get { return this.Get(0); }
            set { this.Set(0, value); }
        }

        /// <summary>
        /// Question identification
        /// </summary>
        public string Question
        {
            get { return this.Get(1); }
            set { this.Set(1, value); }
        }

        /// <summary>
        /// Answer no
        /// </summary>
        public int AnswNo
        {
            get { return this.GetInt32(2); }
            set { this.Set(2, value); }
        }

        /// <summary>
        /// Answer designation
        /// </summary>
        [update.Crm.BusinessObjects.BusinessObjectFieldAttribute("Answer")]
        public string Answer_
        {
            get { return this.Get(3); }
            set { this.Set(3, value); }
        }

        /// <summary>
        /// Score
        /// </summary>
        public double Points
        {
            get { return this.GetDouble(4); }
            set { this.Set(4, value); }
        }

        /// <summary>
        /// Add dateTime
        /// </summary>
        public System.DateTime New
        {
            get { return this.GetDate(4010); }
            set { this.Set(4010, value); }
        }

        /// <summary>
        /// Changing DateTime
        /// </summary>
        public System.DateTime Upd
        {
            get { return this.GetDate(4011); }
            set { this.Set(4011, value); }
        }

        /// <summary>
        /// Deletion Flag
        /// </summary>
        public bool DelCd
        {
            get { return this.GetBoolean(4013); }
            set { this.Set(4013, value); }
        }

        /// <summary>
        /// Authorization level
        /// </summary>
        public short Astnr
        {
            get { return this.GetInt16(4012); }
            set { this.Set(4012, value); }
        }

        /// <summary>
        /// External change flag
        /// </summary>
        public bool CmCd
        {
            get { return this.GetBoolean(4014); }
            set { this.Set(4014, value); }
        }

        /// <summary>
        /// Question No.
        /// </summary>
        public string SerialQuestion
        {
            get { return this.Get(10); }
            set { this.Set(10, value); }
        }

        /// <summary>
        /// 3. question status indicator
        /// </summary>
        public short QuestionnaireStatNo
        {
            get { return this.GetInt16(11); }
            set { this.Set(11, value); }
        }

        /// <summary>
        /// 3rd question sequence number
        /// 3. questionnaires
        /// </summary>
        public int QuestionnaireSeqNo
        {
            get { return this.GetInt32(12); }
            set { this.Set(12, value); }
        }

        /// <summary>
        /// 4. question status indicator
        /// </summary>
        public short QuestionsStatNo
        {
            get { return this.GetInt16(13); }
            set { this.Set(13, value); }
        }

        /// <summary>
        /// 4th question sequence number
        /// 3rd Question
        /// </summary>
        public int QuestionsSeqNo
        {
            get { return this.GetInt32(14); }
            set { this.Set(14, value); }
        }

        /// <summary>
        /// Status indicator
        /// </summary>
        public short StatNo
        {
            get { return this.GetInt16(15); }
            set { this.Set(15, value); }
        }

        /// <summary>
        /// Sequence number
        /// </summary>
        public int SeqNo
        {
            get { return this.GetInt32(16); }
            set { this.Set(16, value); }
        }

        /// <summary>
        /// Global Texts Status Indicator
        /// </summary>
        public short GlobalTextsStatNo
        {
            get { return this.GetInt16(17); }
            set { this.Set(17, value); }
        }

        /// <summary>
        /// Sequence no. Global Texts
        /// </summary>
        public int GlobalTextsSeqNo
        {
            get { return this.GetInt32(18); }
            set { this.Set(18, value); }
        }

        /// <summary>
        /// 3rd question status indicator
        /// 3rd Question
        /// </summary>
        public short QuestionsStatNo2
        {
            get { return this.GetInt16(19); }
            set { this.Set(19, value); }
        }

        /// <summary>
        /// 4th question sequence no.
        /// </summary>
        public int QuestionsSeqNo2
        {
            get { return this.GetInt32(20); }
            set { this.Set(20, value); }
        }

        /// <summary>
        /// Add timestamp
        /// </summary>
        public System.TimeSpan NewTime
        {
            get { return this.GetTime(4015); }
            set { this.Set(4015, value); }
        }

        /// <summary>
        /// Modification timestamp
        /// </summary>
        public System.TimeSpan UpdTime
        {
            get { return this.GetTime(4016); }
            set { this.Set(4016, value); }
        }
        #endregion
    }
}
