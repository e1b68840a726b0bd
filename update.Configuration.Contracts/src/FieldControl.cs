namespace update.Configuration.Contracts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    public class FieldControl : UnitBase, System.IEquatable<FieldControl>
    {
        public FieldControl()
        {
        }

        public FieldControl(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, FieldPanel[] panels, SortField[] sortFields, FieldControlType controlType, int groupId, FieldControlAttribute[] attributes, string infoAreaId, bool extendsParent, string description)
            :
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._panels = panels;
            this._sortFields = sortFields;
            this._controlType = controlType;
            this._groupId = groupId;
            this._attributes = attributes;
            this._infoAreaId = infoAreaId;
            this._extendsParent = extendsParent;
            this._description = description;
        }

        public FieldControl(FieldControl toClone)
            :
                base(toClone)
        {
            this._panels = update.Lib.Contracts.ObjectTools.Clone<FieldPanel>(toClone._panels, update.Lib.Contracts.ObjectTools.Clone<FieldPanel>);
            this._sortFields = update.Lib.Contracts.ObjectTools.Clone<SortField>(toClone._sortFields, update.Lib.Contracts.ObjectTools.Clone<SortField>);
            this._controlType = update.Lib.Contracts.ObjectTools.Clone<FieldControlType>(toClone._controlType);
            this._groupId = update.Lib.Contracts.ObjectTools.Clone(toClone._groupId);
            this._attributes = update.Lib.Contracts.ObjectTools.Clone<FieldControlAttribute>(toClone._attributes, update.Lib.Contracts.ObjectTools.Clone<FieldControlAttribute>);
            this._infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
            this._extendsParent = update.Lib.Contracts.ObjectTools.Clone(toClone._extendsParent);
            this._description = update.Lib.Contracts.ObjectTools.Clone(toClone._description);
        }

        private FieldPanel[] _panels;

        private SortField[] _sortFields;

        private FieldControlType _controlType;

        private int _groupId;

        private FieldControlAttribute[] _attributes;

        private string _infoAreaId;

        private bool _extendsParent;

        private string _description;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldPanel[] Panels
        {
            get
            {
                return this._panels;
            }
            set
            {
                this._panels = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SortField[] SortFields
        {
            get
            {
                return this._sortFields;
            }
            set
            {
                this._sortFields = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldControlType ControlType
        {
            get
            {
                return this._controlType;
            }
            set
            {
                this._controlType = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int GroupId
        {
            get
            {
                return this._groupId;
            }
            set
            {
                this._groupId = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldControlAttribute[] Attributes
        {
            get
            {
                return this._attributes;
            }
            set
            {
                this._attributes = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InfoAreaId
        {
            get
            {
                return this._infoAreaId;
            }
            set
            {
                this._infoAreaId = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ExtendsParent
        {
            get
            {
                return this._extendsParent;
            }
            set
            {
                this._extendsParent = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        public bool Equals(FieldControl other)
        {
            return this.Equals(((object)(other)));
        }

        protected bool IsEquals(FieldControl other)
        {
            return ((((((((base.IsEquals(other) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._panels, other._panels, update.Lib.Contracts.ObjectTools.Equals<FieldPanel>)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._sortFields, other._sortFields, update.Lib.Contracts.ObjectTools.Equals<SortField>)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._controlType, other._controlType)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._groupId, other._groupId)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._attributes, other._attributes, update.Lib.Contracts.ObjectTools.Equals<FieldControlAttribute>)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._infoAreaId, other._infoAreaId)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._extendsParent, other._extendsParent)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._description, other._description));
        }

        public override bool Equals(object obj)
        {
            FieldControl rhs = (obj as FieldControl);
            if ((rhs == null))
            {
                return false;
            }

            return this.IsEquals(rhs);
        }

        public override int GetHashCode()
        {
            return ((((((((base.GetHashCode() 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._panels, update.Lib.Contracts.ObjectTools.GetHashCode<FieldPanel>)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._sortFields, update.Lib.Contracts.ObjectTools.GetHashCode<SortField>)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._controlType)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._groupId)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._attributes, update.Lib.Contracts.ObjectTools.GetHashCode<FieldControlAttribute>)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._infoAreaId)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._extendsParent)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._description));
        }

        public void Apply(FieldControl other)
        {
            base.Apply(((UnitBase)(other)));
            this._panels = other._panels;
            this._sortFields = other._sortFields;
            this._controlType = other._controlType;
            this._groupId = other._groupId;
            this._attributes = other._attributes;
            this._infoAreaId = other._infoAreaId;
            this._extendsParent = other._extendsParent;
            this._description = other._description;
        }

        public void ApplyNonNulls(FieldControl other)
        {
            base.ApplyNonNulls(((UnitBase)(other)));
            if ((object.Equals(((object)(other._panels)), null) != true))
            {
                this._panels = other._panels;
            }
            if ((object.Equals(((object)(other._sortFields)), null) != true))
            {
                this._sortFields = other._sortFields;
            }
            if ((object.Equals(((object)(other._controlType)), null) != true))
            {
                this._controlType = other._controlType;
            }
            this._groupId = other._groupId;
            if ((object.Equals(((object)(other._attributes)), null) != true))
            {
                this._attributes = other._attributes;
            }
            if ((object.Equals(((object)(other._infoAreaId)), null) != true))
            {
                this._infoAreaId = other._infoAreaId;
            }
            this._extendsParent = other._extendsParent;
            if ((object.Equals(((object)(other._description)), null) != true))
            {
                this._description = other._description;
            }
        }

        protected override object MakeClone()
        {
            return new FieldControl(this);
        }

        public FieldControl Clone()
        {
            return ((FieldControl)(this.MakeClone()));
        }

        public FieldControlType FieldControlType
        {
            get
            {
                return ToFieldControlType(this.UnitSubName);
            }
        }

        public static FieldControlType ToFieldControlType(string fieldControlType)
        {
            switch (fieldControlType)
            {
                case "List":
                    return FieldControlType.List;
                case "Details":
                    return FieldControlType.Details;
                case "Edit":
                    return FieldControlType.Edit;
                case "Search":
                    return FieldControlType.Search;
                case "MatchUp":
                case "Matchup":
                    return FieldControlType.Matchup;
                case "MatchUpList":
                case "MatchupList":
                    return FieldControlType.MatchupList;
                case "MiniDetails":
                    return FieldControlType.MiniDetails;
                case "Default":
                    return FieldControlType.Default;
                case "AllFields":
                    return FieldControlType.AllFields;
                default:
                    if ((fieldControlType != null) && fieldControlType.StartsWith("#"))
                    {
                        return (FieldControlType) int.Parse(fieldControlType.Substring(1));
                    }
                    return FieldControlType.Undefined;
            }
        }
    }
}
