#pragma warning disable 1591

namespace update.Configuration.Contracts {
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;
    
    [GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace="http://schema.vendor.example/vendor.eight/data")]
    public class TextEntry : UnitBase, System.IEquatable<TextEntry> {
        
        private string _text;
        
        private TextUid _textUid;
        
        private LanguageText[] _languageTexts;
        
        private string _meaning;
        public TextEntry() {
        }
        
        public TextEntry(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string text, TextUid textUid, LanguageText[] languageTexts, string meaning) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId) {
            this._text = text;
            this._textUid = textUid;
            this._languageTexts = languageTexts;
            this._meaning = meaning;
        }
        
        public TextEntry(TextEntry toClone) : base(toClone) {
            this._text = ObjectTools.Clone(toClone._text);
            this._textUid = ObjectTools.Clone(toClone._textUid);
            this._languageTexts = ObjectTools.Clone<LanguageText>(toClone._languageTexts, ObjectTools.Clone<LanguageText>);
            this._meaning = ObjectTools.Clone(toClone._meaning);
        }
    
        
        [DataMember]
        public string Text {
            get {
                return this._text;
            }
            set {
                this._text = value;
            }
        }

        [DataMember]
        public TextUid TextUid {
            get {
                return this._textUid;
            }
            set {
                this._textUid = value;
            }
        }

        [DataMember]
        public LanguageText[] LanguageTexts {
            get {
                return this._languageTexts;
            }
            set {
                this._languageTexts = value;
            }
        }

        [DataMember]
        public string Meaning {
            get {
                return this._meaning;
            }
            set {
                this._meaning = value;
            }
        }
        
        public bool Equals(TextEntry other) {
            return Equals((object)other);
        }

        protected bool IsEquals(TextEntry other) {
            return base.IsEquals(other)
                && ObjectTools.Equals(this._text, other._text)
                && ObjectTools.Equals(this._textUid, other._textUid)
                && ObjectTools.Equals(this._languageTexts, other._languageTexts, ObjectTools.Equals<LanguageText>)
                && ObjectTools.Equals(this._meaning, other._meaning)
                ;
        }

        public override bool Equals(object obj) {
            TextEntry that = obj as TextEntry;
            return that != null && IsEquals(that);
        }

        public override int GetHashCode() {
            return base.GetHashCode()
				+ ObjectTools.GetHashCode(this._text)
				+ ObjectTools.GetHashCode(this._textUid)
				+ ObjectTools.GetHashCode(this._languageTexts, ObjectTools.GetHashCode<LanguageText>)
				+ ObjectTools.GetHashCode(this._meaning)
				;
        }

        public void Apply(TextEntry other) {
			base.Apply(other);
            this._text = other._text;
            this._textUid = other._textUid;
            this._languageTexts = other._languageTexts;
            this._meaning = other._meaning;
        }

        public void ApplyNonNulls(TextEntry other) {
			base.ApplyNonNulls(other);
            if (!Equals(other._text, null)) {
                this._text = other._text;
            }
            if (!Equals(other._textUid, null)) {
                this._textUid = other._textUid;
            }
            if (!Equals(other._languageTexts, null)) {
                this._languageTexts = other._languageTexts;
            }
            if (!Equals(other._meaning, null)) {
                this._meaning = other._meaning;
            }
        }

        protected override object MakeClone() {
            return new TextEntry(this);
        }

        new public TextEntry Clone() {
            return (TextEntry) MakeClone();
        }
    }
}

#pragma warning restore 1591
