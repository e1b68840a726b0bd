namespace update.Crm.Contracts.Services {
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using update.Crm.Contracts;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class SurveyResponseAnswer {
        
        private RecordUid uidField;
        
        private string questionIdField;
        
        private string answerIdField;
        
        private object valueField;
        
        public RecordUid Uid {
            get {
                return this.uidField;
            }
            set {
                this.uidField = value;
            }
        }
        
        public string QuestionId {
            get {
                return this.questionIdField;
            }
            set {
                this.questionIdField = value;
            }
        }
        
        public string AnswerId {
            get {
                return this.answerIdField;
            }
            set {
                this.answerIdField = value;
            }
        }
        
        public object Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public void Apply(SurveyResponseAnswer answer) {
            this.AnswerId = answer.AnswerId;
            this.Value = answer.Value;
        }
        
        public override string ToString() {
            return string.Format("Value: {0}, AnswerId: {1}, QuestionId: {2}, Uid: {3}", this.Value, this.AnswerId, this.QuestionId, this.Uid);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class SurveyResponse {
        
        private IList<SurveyResponseAnswer> answersField;
        
        private RecordUid uidField;
        
        private double maxPointsXField;
        
        private double maxPointsYField;
        
        private RecordUid surveyUidField;
        
        private System.DateTime dateField;
        
        private bool isFinalizedField;
        
        private RecordUid accountUidField;
        
        public IList<SurveyResponseAnswer> Answers {
            get {
                return this.answersField;
            }
            set {
                this.answersField = value;
            }
        }
        
        public RecordUid Uid {
            get {
                return this.uidField;
            }
            set {
                this.uidField = value;
            }
        }
        
        public double MaxPointsX {
            get {
                return this.maxPointsXField;
            }
            set {
                this.maxPointsXField = value;
            }
        }
        
        public double MaxPointsY {
            get {
                return this.maxPointsYField;
            }
            set {
                this.maxPointsYField = value;
            }
        }
        
        public RecordUid SurveyUid {
            get {
                return this.surveyUidField;
            }
            set {
                this.surveyUidField = value;
            }
        }
        
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        public bool IsFinalized {
            get {
                return this.isFinalizedField;
            }
            set {
                this.isFinalizedField = value;
            }
        }
        
        public RecordUid AccountUid {
            get {
                return this.accountUidField;
            }
            set {
                this.accountUidField = value;
            }
        }
        
        public override string ToString() {
            return string.Format("Uid: {0}", Uid);
        }
    }
}
