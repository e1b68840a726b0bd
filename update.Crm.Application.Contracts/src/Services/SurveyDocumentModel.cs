namespace update.Crm.Contracts.Services {
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using update.Crm.Contracts;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class SurveyQuestionAnswer {
        
        private string idField;
        
        private string textField;
        
        private string nextQuestionIdField;
        
        private double pointsField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public string NextQuestionId {
            get {
                return this.nextQuestionIdField;
            }
            set {
                this.nextQuestionIdField = value;
            }
        }
        
        public double Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
        
        public override string ToString() {
            return string.Format("Id: {0}, Text: {1}, NextQuestionId: {2}", Id, Text, NextQuestionId);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class SurveyQuestion {
        
        private string idField;
        
        private string textField;
        
        private double weightField;

        private string defaultAnswerIdField;
        
        private string nextQuestionIdField;
        
        private bool isVisibleField;
        
        private bool isMandatoryField;
        
        private bool isLastField;
        
        private bool readAnswerField;
        
        private bool allowMultipleAnswersField;
        
        private bool allowAddingCommentsField;
        
        private bool answerIsEditableField;
        
        private bool saveAnswerField;
        
        private bool createNewRecordField;
        
        private bool createNewRecordSeparateField;
        
        private string defaultValuesNameField;
        
        private string triggerNameField;
        
        private string commentsField;
        
        private FieldUid fieldField;
        
        private string defaultFieldValueField;
        
        private string sectionIdField;
        
        private IList<SurveyQuestionAnswer> answersField;
        
        private bool isBranchQuestionField;
        
        private QuestionPortfolioAxis portfolioAxisField;
        
        public SurveyQuestion() {
            this.isVisibleField = true;
        }
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public QuestionType Type {
            get {
                if (this.Field.IsValid) {
                    return QuestionType.Field;
                }
                if (this.AllowMultipleAnswers) {
                    return QuestionType.Multiple;
                }
                if (this.AnswerIsEditable) {
                    return QuestionType.Free;
                }
                if ((this.Answers != null)) {
                    return QuestionType.Single;
                }
                return QuestionType.None;
            }
        }
        
        public double Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        public string DefaultAnswerId {
            get {
                return this.defaultAnswerIdField;
            }
            set {
                this.defaultAnswerIdField = value;
            }
        }
        
        public string NextQuestionId {
            get {
                return this.nextQuestionIdField;
            }
            set {
                this.nextQuestionIdField = value;
            }
        }
        
        public bool IsVisible {
            get {
                return this.isVisibleField;
            }
            set {
                this.isVisibleField = value;
            }
        }
        
        public bool IsMandatory {
            get {
                return this.isMandatoryField;
            }
            set {
                this.isMandatoryField = value;
            }
        }
        
        public bool IsLast {
            get {
                return this.isLastField;
            }
            set {
                this.isLastField = value;
            }
        }

        public bool ReadAnswer {
            get {
                return this.readAnswerField;
            }
            set {
                this.readAnswerField = value;
            }
        }
        
        public bool AllowMultipleAnswers {
            get {
                return this.allowMultipleAnswersField;
            }
            set {
                this.allowMultipleAnswersField = value;
            }
        }
        
        public bool AllowAddingComments {
            get {
                return this.allowAddingCommentsField;
            }
            set {
                this.allowAddingCommentsField = value;
            }
        }
        
        public bool AnswerIsEditable {
            get {
                return this.answerIsEditableField;
            }
            set {
                this.answerIsEditableField = value;
            }
        }
        
        public bool SaveAnswer {
            get {
                return this.saveAnswerField;
            }
            set {
                this.saveAnswerField = value;
            }
        }
        
        public bool CreateNewRecord {
            get {
                return this.createNewRecordField;
            }
            set {
                this.createNewRecordField = value;
            }
        }
        
        public bool CreateNewRecordSeparate {
            get {
                return this.createNewRecordSeparateField;
            }
            set {
                this.createNewRecordSeparateField = value;
            }
        }
        
        public string DefaultValuesName {
            get {
                return this.defaultValuesNameField;
            }
            set {
                this.defaultValuesNameField = value;
            }
        }
        
        public string TriggerName {
            get {
                return this.triggerNameField;
            }
            set {
                this.triggerNameField = value;
            }
        }
        
        public string Comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
            }
        }
        
        public FieldUid Field {
            get {
                return this.fieldField;
            }
            set {
                this.fieldField = value;
            }
        }
        
        public string DefaultFieldValue {
            get {
                return this.defaultFieldValueField;
            }
            set {
                this.defaultFieldValueField = value;
            }
        }
        
        public string SectionId {
            get {
                return this.sectionIdField;
            }
            set {
                this.sectionIdField = value;
            }
        }
        
        public IList<SurveyQuestionAnswer> Answers {
            get {
                return this.answersField;
            }
            set {
                this.answersField = value;
            }
        }
        
        public bool IsBranchQuestion {
            get {
                return this.isBranchQuestionField;
            }
            set {
                this.isBranchQuestionField = value;
            }
        }
        
        public QuestionPortfolioAxis PortfolioAxis {
            get {
                return this.portfolioAxisField;
            }
            set {
                this.portfolioAxisField = value;
            }
        }
        
        public override string ToString() {
            return string.Format("Id: {0}, Text: {1}", Id, Text);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class SurveySection {
        
        private string textField;
        
        private string additionalInfoField;
        
        private string idField;
        
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public string AdditionalInfo {
            get {
                return this.additionalInfoField;
            }
            set {
                this.additionalInfoField = value;
            }
        }
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public override string ToString() {
            return string.Format("Id: {0}, Text: {1}", Id, Text);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class Survey {
        
        private RecordUid uidField;
        
        private int typeField;
        
        private string descriptionPotentialField;
        
        private string descriptionCustomerFocusField;
        
        private string surveyNameField;
        
        private string textField;
        
        private IList<SurveyQuestion> questionsField;
        
        private IList<SurveySection> sectionsField;
        
        private bool mandatoryOnlyField;
        
        private bool isOverviewField;
        
        public RecordUid Uid {
            get {
                return this.uidField;
            }
            set {
                this.uidField = value;
            }
        }
        
        public int Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string DescriptionPotential {
            get {
                return this.descriptionPotentialField;
            }
            set {
                this.descriptionPotentialField = value;
            }
        }
        
        public string DescriptionCustomerFocus {
            get {
                return this.descriptionCustomerFocusField;
            }
            set {
                this.descriptionCustomerFocusField = value;
            }
        }
        
        public string SurveyName {
            get {
                return this.surveyNameField;
            }
            set {
                this.surveyNameField = value;
            }
        }
        
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public IList<SurveyQuestion> Questions {
            get {
                return this.questionsField;
            }
            set {
                this.questionsField = value;
            }
        }
        
        public IList<SurveySection> Sections {
            get {
                return this.sectionsField;
            }
            set {
                this.sectionsField = value;
            }
        }
        
        public bool MandatoryOnly {
            get {
                return this.mandatoryOnlyField;
            }
            set {
                this.mandatoryOnlyField = value;
            }
        }
        
        public bool IsOverview {
            get {
                return this.isOverviewField;
            }
            set {
                this.isOverviewField = value;
            }
        }
        
        public override string ToString() {
            return string.Format("SurveyName: {0}, Uid: {1}", SurveyName, Uid);
        }
    }
}
