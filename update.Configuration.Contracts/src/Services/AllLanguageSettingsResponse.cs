using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class AllLanguageSettingsResponse : IEquatable<AllLanguageSettingsResponse>, ICloneable {

        private LanguageSetting[] _languageSettings;

        public AllLanguageSettingsResponse() { }

        public AllLanguageSettingsResponse(LanguageSetting[] languageSettings)
        {
            this._languageSettings = languageSettings;
        }

        public AllLanguageSettingsResponse(AllLanguageSettingsResponse toClone)
        {
            this._languageSettings = ObjectTools.Clone<LanguageSetting>( toClone._languageSettings, delegate(LanguageSetting p) { return ObjectTools.Clone<LanguageSetting>( p ); });
        }

        [DataMember]
        public LanguageSetting[] LanguageSettings
        {
            get { return _languageSettings; }
            set { _languageSettings = value; }
        }

        #region clone and equals

        public bool Equals(AllLanguageSettingsResponse other) { return Equals((object)other); }

        protected bool IsEquals(AllLanguageSettingsResponse other)
        {
            return ObjectTools.Equals<LanguageSetting>( _languageSettings, other._languageSettings, delegate(LanguageSetting p, LanguageSetting q) { return ObjectTools.Equals<LanguageSetting>( p, q ); } );
        }

        public override bool Equals(object obj)
        {
            AllLanguageSettingsResponse other = obj as AllLanguageSettingsResponse;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<LanguageSetting>( _languageSettings, delegate(LanguageSetting p) { return ObjectTools.GetHashCode<LanguageSetting>( p ); } );
            return hashcode;
        }

        public void Apply(AllLanguageSettingsResponse other)
        {
            _languageSettings = other._languageSettings;
        }

        public void ApplyNonNulls(AllLanguageSettingsResponse other)
        {
            if (!object.Equals(other._languageSettings, null)) _languageSettings = other._languageSettings;
        }

        protected virtual Object MakeClone()
        {
            return new AllLanguageSettingsResponse(this);
        }

        public AllLanguageSettingsResponse Clone()
        {
            return (AllLanguageSettingsResponse)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}
