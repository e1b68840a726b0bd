namespace update.Configuration.Contracts
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;

    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class WizardConditionNode : IEquatable<WizardConditionNode>, ICloneable
    {
        private int _nodeId;

        private string _type;

        private string _variable;

        private string _value;

        private int _leftChildId;

        private int _rightChildId;

        private string _compareOperator;

        public WizardConditionNode()
        {
        }

        public WizardConditionNode(int nodeId, string type, string variable, string value, int leftChildId, int rightChildId, string compareOperator)
        {
            this._nodeId = nodeId;
            this._type = type;
            this._variable = variable;
            this._value = value;
            this._leftChildId = leftChildId;
            this._rightChildId = rightChildId;
            this._compareOperator = compareOperator;
        }

        public WizardConditionNode(WizardConditionNode toClone)
        {
            this._nodeId = ObjectTools.Clone(toClone._nodeId);
            this._type = ObjectTools.Clone(toClone._type);
            this._variable = ObjectTools.Clone(toClone._variable);
            this._value = ObjectTools.Clone(toClone._value);
            this._leftChildId = ObjectTools.Clone(toClone._leftChildId);
            this._rightChildId = ObjectTools.Clone(toClone._rightChildId);
            this._compareOperator = ObjectTools.Clone(toClone._compareOperator);
        }

        public override bool Equals(object obj)
        {
            WizardConditionNode node = obj as WizardConditionNode;
            return ((node != null) && this.IsEquals(node));
        }

        public bool Equals(WizardConditionNode other)
        {
            return this.Equals((object) other);
        }

        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode<int>(this._nodeId)
                + ObjectTools.GetHashCode<string>(this._type)
                + ObjectTools.GetHashCode<string>(this._variable)
                + ObjectTools.GetHashCode<string>(this._value)
                + ObjectTools.GetHashCode<int>(this._leftChildId)
                + ObjectTools.GetHashCode<int>(this._rightChildId)
                + ObjectTools.GetHashCode<string>(this._compareOperator);
        }

        protected bool IsEquals(WizardConditionNode other)
        {
            return ObjectTools.Equals<int>(this._nodeId, other._nodeId)
                && ObjectTools.Equals<string>(this._type, other._type)
                && ObjectTools.Equals<string>(this._variable, other._variable)
                && ObjectTools.Equals<string>(this._value, other._value)
                && ObjectTools.Equals<int>(this._leftChildId, other._leftChildId)
                && ObjectTools.Equals<int>(this._rightChildId, other._rightChildId)
                && ObjectTools.Equals<string>(this._compareOperator, other._compareOperator);
        }

        public void Apply(WizardConditionNode other)
        {
            this._nodeId = other._nodeId;
            this._type = other._type;
            this._variable = other._variable;
            this._value = other._value;
            this._leftChildId = other._leftChildId;
            this._rightChildId = other._rightChildId;
            this._compareOperator = other._compareOperator;
        }

        public void ApplyNonNulls(WizardConditionNode other)
        {
            this._nodeId = other._nodeId;
            if (!object.Equals(other._type, null))
            {
                this._type = other._type;
            }
            if (!object.Equals(other._variable, null))
            {
                this._variable = other._variable;
            }
            if (!object.Equals(other._value, null))
            {
                this._value = other._value;
            }
            this._leftChildId = other._leftChildId;
            this._rightChildId = other._rightChildId;
            if (!object.Equals(other._compareOperator, null))
            {
                this._compareOperator = other._compareOperator;
            }
        }

        protected virtual object MakeClone()
        {
            return new WizardConditionNode(this);
        }

        public WizardConditionNode Clone()
        {
            return (WizardConditionNode) this.MakeClone();
        }

        object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        [DataMember]
        public int NodeId
        {
            get
            {
                return this._nodeId;
            }
            set
            {
                this._nodeId = value;
            }
        }

        [DataMember]
        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        [DataMember]
        public string Variable
        {
            get
            {
                return this._variable;
            }
            set
            {
                this._variable = value;
            }
        }

        [DataMember]
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        [DataMember]
        public int LeftChildId
        {
            get
            {
                return this._leftChildId;
            }
            set
            {
                this._leftChildId = value;
            }
        }

        [DataMember]
        public int RightChildId
        {
            get
            {
                return this._rightChildId;
            }
            set
            {
                this._rightChildId = value;
            }
        }

        [DataMember]
        public string CompareOperator
        {
            get
            {
                return this._compareOperator;
            }
            set
            {
                this._compareOperator = value;
            }
        }
    }
}
