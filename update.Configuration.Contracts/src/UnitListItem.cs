using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace = "http://schema.crmvendor.example/crmvendor.eight/data")]
    [GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class UnitListItem : IEquatable<UnitListItem>, ICloneable
    {
        public UnitListItem()
        {
        }

        public UnitListItem(string name, DateTime creationTime, DateTime lastWriteTime, string userName, TextEntry label, int options)
        {
            this.Name = name;
            this.CreationTime = creationTime;
            this._lastWriteTime = lastWriteTime;
            this._userName = userName;
            this._label = label;
            this._options = options;
        }

        public UnitListItem(UnitListItem toClone)
        {
            this.Name = ObjectTools.Clone(toClone.Name);
            this.CreationTime = ObjectTools.Clone(toClone.CreationTime);
            this._lastWriteTime = ObjectTools.Clone(toClone._lastWriteTime);
            this._userName = ObjectTools.Clone(toClone._userName);
            this._label = ObjectTools.Clone<TextEntry>(toClone._label);
            this._options = ObjectTools.Clone(toClone._options);
            this.EntityId = ObjectTools.Clone(toClone.EntityId);
            this.MigrationVersion = ObjectTools.Clone(toClone.MigrationVersion);
        }

        [DataMember]
        public int EntityId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime CreationTime { get; set; }

        [DataMember]
        public DateTime LastWriteTime
        {
            get { return _lastWriteTime; }
            set { _lastWriteTime = value; }
        }
        private DateTime _lastWriteTime;

        [DataMember]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private string _userName;

        [DataMember]
        public TextEntry Label
        {
            get { return _label; }
            set { _label = value; }
        }
        private TextEntry _label;

        [DataMember]
        public int Options
        {
            get { return _options; }
            set { _options = value; }
        }
        private int _options;

        [DataMember]
        public int MigrationVersion { get; set; }

        public bool Equals(UnitListItem other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(UnitListItem other)
        {
            return ObjectTools.Equals(Name, other.Name)
                && ObjectTools.Equals(CreationTime, other.CreationTime)
                && ObjectTools.Equals(_lastWriteTime, other._lastWriteTime)
                && ObjectTools.Equals(_userName, other._userName)
                && ObjectTools.Equals(_label, other._label)
                && ObjectTools.Equals(_options, other._options);
        }

        public override bool Equals(object obj)
        {
            UnitListItem other = obj as UnitListItem;

            if (other == null)
                return false;

            return IsEquals(other);
        }

        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(Name)
                + ObjectTools.GetHashCode(CreationTime)
                + ObjectTools.GetHashCode(_lastWriteTime)
                + ObjectTools.GetHashCode(_userName)
                + ObjectTools.GetHashCode(_label)
                + ObjectTools.GetHashCode(_options);
        }

        public void Apply(UnitListItem other)
        {
            this.Name = other.Name;
            this.CreationTime = other.CreationTime;
            this._lastWriteTime = other._lastWriteTime;
            this._userName = other._userName;
            this._label = other._label;
            this._options = other._options;
        }

        public void ApplyNonNulls(UnitListItem other)
        {
            if (!Object.Equals(other.Name, null))
                this.Name = other.Name;
            this.CreationTime = other.CreationTime;
            this._lastWriteTime = other._lastWriteTime;
            if (!Object.Equals(other._userName, null))
                this._userName = other._userName;
            if (!Object.Equals(other._label, null))
                this._label = other._label;
            this._options = other._options;
        }

        protected virtual object MakeClone()
        {
            return new UnitListItem(this);
        }

        public UnitListItem Clone()
        {
            return (UnitListItem)MakeClone();
        }

        object ICloneable.Clone()
        {
            return MakeClone();
        }

    }
}
