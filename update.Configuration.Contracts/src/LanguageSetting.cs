using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace = "http://schema.crmvendor.example/crmvendor.eight/data")]
    [GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class LanguageSetting : UnitBase, IEquatable<LanguageSetting>
    {
        public LanguageSetting()
        {
        }

        public LanguageSetting(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, string imageFilename, string activeImageFilename, LanguageUid crmLanguage, string description, int displayOrder)
            : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._name = name;
            this._imageFilename = imageFilename;
            this._activeImageFilename = activeImageFilename;
            this._crmLanguage = crmLanguage;
            this._description = description;
            this._displayOrder = displayOrder;
        }

        public LanguageSetting(LanguageSetting toClone)
            : base(toClone)
        {
            this._name = ObjectTools.Clone(toClone._name);
            this._imageFilename = ObjectTools.Clone(toClone._imageFilename);
            this._activeImageFilename = ObjectTools.Clone(toClone._activeImageFilename);
            this._crmLanguage = ObjectTools.Clone<LanguageUid>(toClone._crmLanguage);
            this._description = ObjectTools.Clone(toClone._description);
            this._displayOrder = ObjectTools.Clone(toClone._displayOrder);
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _name;

        [DataMember]
        public string ImageFilename
        {
            get { return _imageFilename; }
            set { _imageFilename = value; }
        }
        private string _imageFilename;

        [DataMember]
        public string ActiveImageFilename
        {
            get { return _activeImageFilename; }
            set { _activeImageFilename = value; }
        }
        private string _activeImageFilename;

        [DataMember]
        public LanguageUid CrmLanguage
        {
            get { return _crmLanguage; }
            set { _crmLanguage = value; }
        }
        private LanguageUid _crmLanguage;

        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        private string _description;

        [DataMember]
        public int DisplayOrder
        {
            get { return _displayOrder; }
            set { _displayOrder = value; }
        }
        private int _displayOrder;

        public bool Equals(LanguageSetting other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(LanguageSetting other)
        {
            return base.IsEquals(other)
                && ObjectTools.Equals(_name, other._name)
                && ObjectTools.Equals(_imageFilename, other._imageFilename)
                && ObjectTools.Equals(_activeImageFilename, other._activeImageFilename)
                && ObjectTools.Equals(_crmLanguage, other._crmLanguage)
                && ObjectTools.Equals(_description, other._description)
                && ObjectTools.Equals(_displayOrder, other._displayOrder);
        }

        public override bool Equals(object obj)
        {
            LanguageSetting other = obj as LanguageSetting;

            if (other == null)
                return false;

            return IsEquals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode()
                + ObjectTools.GetHashCode(_name)
                + ObjectTools.GetHashCode(_imageFilename)
                + ObjectTools.GetHashCode(_activeImageFilename)
                + ObjectTools.GetHashCode(_crmLanguage)
                + ObjectTools.GetHashCode(_description)
                + ObjectTools.GetHashCode(_displayOrder);
        }

        public void Apply(LanguageSetting other)
        {
            base.Apply(other);
            this._name = other._name;
            this._imageFilename = other._imageFilename;
            this._activeImageFilename = other._activeImageFilename;
            this._crmLanguage = other._crmLanguage;
            this._description = other._description;
            this._displayOrder = other._displayOrder;
        }

        public void ApplyNonNulls(LanguageSetting other)
        {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other._name, null))
                this._name = other._name;
            if (!Object.Equals(other._imageFilename, null))
                this._imageFilename = other._imageFilename;
            if (!Object.Equals(other._activeImageFilename, null))
                this._activeImageFilename = other._activeImageFilename;
            if (!Object.Equals(other._crmLanguage, null))
                this._crmLanguage = other._crmLanguage;
            if (!Object.Equals(other._description, null))
                this._description = other._description;
            this._displayOrder = other._displayOrder;
        }

        protected override object MakeClone()
        {
            return new LanguageSetting(this);
        }

        public new LanguageSetting Clone()
        {
            return (LanguageSetting)MakeClone();
        }

    }
}
