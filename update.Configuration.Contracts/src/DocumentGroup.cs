using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace = "http://schema.crmvendor.example/crmvendor.eight/data")]
    [GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class DocumentGroup : UnitBase, IEquatable<DocumentGroup>
    {
        public DocumentGroup()
        {
        }

        public DocumentGroup(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, string infoAreaId, Document[] documents)
            : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._name = name;
            this._infoAreaId = infoAreaId;
            this._documents = documents;
        }

        public DocumentGroup(DocumentGroup toClone)
            : base(toClone)
        {
            this._name = ObjectTools.Clone(toClone._name);
            this._infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
            this._documents = ObjectTools.Clone<Document>(toClone._documents,
                new CloneMethod<Document>(ObjectTools.Clone<Document>));
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _name;

        [DataMember]
        public string InfoAreaId
        {
            get { return _infoAreaId; }
            set { _infoAreaId = value; }
        }
        private string _infoAreaId;

        [DataMember]
        public Document[] Documents
        {
            get { return _documents; }
            set { _documents = value; }
        }
        private Document[] _documents;

        public bool Equals(DocumentGroup other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(DocumentGroup other)
        {
            return base.IsEquals(other)
                && ObjectTools.Equals(_name, other._name)
                && ObjectTools.Equals(_infoAreaId, other._infoAreaId)
                && ObjectTools.Equals(_documents, other._documents, ObjectTools.Equals);
        }

        public override bool Equals(object obj)
        {
            DocumentGroup other = obj as DocumentGroup;

            if (other == null)
                return false;

            return IsEquals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode()
                + ObjectTools.GetHashCode(_name)
                + ObjectTools.GetHashCode(_infoAreaId)
                + ObjectTools.GetHashCode(_documents, ObjectTools.GetHashCode);
        }

        public void Apply(DocumentGroup other)
        {
            base.Apply(other);
            this._name = other._name;
            this._infoAreaId = other._infoAreaId;
            this._documents = other._documents;
        }

        public void ApplyNonNulls(DocumentGroup other)
        {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other._name, null))
                this._name = other._name;
            if (!Object.Equals(other._infoAreaId, null))
                this._infoAreaId = other._infoAreaId;
            if (!Object.Equals(other._documents, null))
                this._documents = other._documents;
        }

        protected override object MakeClone()
        {
            return new DocumentGroup(this);
        }

        public new DocumentGroup Clone()
        {
            return (DocumentGroup)MakeClone();
        }

    }
}
