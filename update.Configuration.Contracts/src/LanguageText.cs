namespace update.Configuration.Contracts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    public class LanguageText : System.IEquatable<LanguageText>, System.ICloneable
    {
        public LanguageText()
        {
        }

        public LanguageText(update.Lib.Contracts.LanguageUid crmLanguage, string text)
        {
            this._crmLanguage = crmLanguage;
            this._text = text;
        }

        public LanguageText(LanguageText toClone)
        {
            this._crmLanguage = update.Lib.Contracts.ObjectTools.Clone<update.Lib.Contracts.LanguageUid>(toClone._crmLanguage);
            this._text = update.Lib.Contracts.ObjectTools.Clone(toClone._text);
        }

        private update.Lib.Contracts.LanguageUid _crmLanguage;

        private string _text;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public update.Lib.Contracts.LanguageUid CrmLanguage
        {
            get
            {
                return this._crmLanguage;
            }
            set
            {
                this._crmLanguage = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Text
        {
            get
            {
                return this._text;
            }
            set
            {
                this._text = value;
            }
        }

        public bool Equals(LanguageText other)
        {
            return this.Equals(((object)(other)));
        }

        protected bool IsEquals(LanguageText other)
        {
            return (update.Lib.Contracts.ObjectTools.Equals(this._crmLanguage, other._crmLanguage) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._text, other._text));
        }

        public override bool Equals(object obj)
        {
            LanguageText rhs = (obj as LanguageText);
            if ((rhs == null))
            {
                return false;
            }

            return this.IsEquals(rhs);
        }

        public override int GetHashCode()
        {
            return (update.Lib.Contracts.ObjectTools.GetHashCode(this._crmLanguage) 
                        + update.Lib.Contracts.ObjectTools.GetHashCode(this._text));
        }

        public void Apply(LanguageText other)
        {
            this._crmLanguage = other._crmLanguage;
            this._text = other._text;
        }

        public void ApplyNonNulls(LanguageText other)
        {
            if ((object.Equals(((object)(other._crmLanguage)), null) != true))
            {
                this._crmLanguage = other._crmLanguage;
            }
            if ((object.Equals(((object)(other._text)), null) != true))
            {
                this._text = other._text;
            }
        }

        protected virtual object MakeClone()
        {
            return new LanguageText(this);
        }

        public LanguageText Clone()
        {
            return ((LanguageText)(this.MakeClone()));
        }

        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
