namespace update.Configuration.Contracts
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;

    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class WizardCondition : IEquatable<WizardCondition>, ICloneable
    {
        private int _nr;

        private Action _action;

        private string _name;

        private string _description;

        private WizardConditionNode[] _node;

        public WizardCondition()
        {
        }

        public WizardCondition(int nr, Action action, string name, string description, WizardConditionNode[] node)
        {
            this._nr = nr;
            this._action = action;
            this._name = name;
            this._description = description;
            this._node = node;
        }

        public WizardCondition(WizardCondition toClone)
        {
            this._nr = ObjectTools.Clone(toClone._nr);
            this._action = ObjectTools.Clone<Action>(toClone._action);
            this._name = ObjectTools.Clone(toClone._name);
            this._description = ObjectTools.Clone(toClone._description);
            this._node = ObjectTools.Clone<WizardConditionNode>(toClone._node, new update.Lib.Contracts.CloneMethod<WizardConditionNode>(ObjectTools.Clone<WizardConditionNode>));
        }

        public override bool Equals(object obj)
        {
            WizardCondition condition = obj as WizardCondition;
            return ((condition != null) && this.IsEquals(condition));
        }

        public bool Equals(WizardCondition other)
        {
            return this.Equals((object) other);
        }

        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode<int>(this._nr)
                + ObjectTools.GetHashCode<Action>(this._action)
                + ObjectTools.GetHashCode<string>(this._name)
                + ObjectTools.GetHashCode<string>(this._description)
                + ObjectTools.GetHashCode<WizardConditionNode>(this._node, new update.Lib.Contracts.HashCoder<WizardConditionNode>(ObjectTools.GetHashCode<WizardConditionNode>));
        }

        protected bool IsEquals(WizardCondition other)
        {
            return ObjectTools.Equals<int>(this._nr, other._nr)
                && ObjectTools.Equals<Action>(this._action, other._action)
                && ObjectTools.Equals<string>(this._name, other._name)
                && ObjectTools.Equals<string>(this._description, other._description)
                && ObjectTools.Equals<WizardConditionNode>(this._node, other._node, new update.Lib.Contracts.EqualsPredicate<WizardConditionNode>(ObjectTools.Equals<WizardConditionNode>));
        }

        public void Apply(WizardCondition other)
        {
            this._nr = other._nr;
            this._action = other._action;
            this._name = other._name;
            this._description = other._description;
            this._node = other._node;
        }

        public void ApplyNonNulls(WizardCondition other)
        {
            this._nr = other._nr;
            if (!object.Equals(other._action, null))
            {
                this._action = other._action;
            }
            if (!object.Equals(other._name, null))
            {
                this._name = other._name;
            }
            if (!object.Equals(other._description, null))
            {
                this._description = other._description;
            }
            if (!object.Equals(other._node, null))
            {
                this._node = other._node;
            }
        }

        protected virtual object MakeClone()
        {
            return new WizardCondition(this);
        }

        public WizardCondition Clone()
        {
            return (WizardCondition) this.MakeClone();
        }

        object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        [DataMember]
        public int Nr
        {
            get
            {
                return this._nr;
            }
            set
            {
                this._nr = value;
            }
        }

        [DataMember]
        public Action Action
        {
            get
            {
                return this._action;
            }
            set
            {
                this._action = value;
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        [DataMember]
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

        [DataMember]
        public WizardConditionNode[] Node
        {
            get
            {
                return this._node;
            }
            set
            {
                this._node = value;
            }
        }
    }
}
