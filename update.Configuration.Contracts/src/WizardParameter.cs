namespace update.Configuration.Contracts
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;

    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class WizardParameter : IEquatable<WizardParameter>, ICloneable
    {
        private int _nr;

        private int _parameter;

        private string _varText;

        private string _javascript;

        public WizardParameter()
        {
        }

        public WizardParameter(int nr, int parameter, string varText, string javascript)
        {
            this._nr = nr;
            this._parameter = parameter;
            this._varText = varText;
            this._javascript = javascript;
        }

        public WizardParameter(WizardParameter toClone)
        {
            this._nr = ObjectTools.Clone(toClone._nr);
            this._parameter = ObjectTools.Clone(toClone._parameter);
            this._varText = ObjectTools.Clone(toClone._varText);
            this._javascript = ObjectTools.Clone(toClone._javascript);
        }

        public override bool Equals(object obj)
        {
            WizardParameter parameter = obj as WizardParameter;
            return ((parameter != null) && this.IsEquals(parameter));
        }

        public bool Equals(WizardParameter other)
        {
            return this.Equals((object) other);
        }

        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode<int>(this._nr)
                + ObjectTools.GetHashCode<int>(this._parameter)
                + ObjectTools.GetHashCode<string>(this._varText)
                + ObjectTools.GetHashCode<string>(this._javascript);
        }

        protected bool IsEquals(WizardParameter other)
        {
            return ObjectTools.Equals<int>(this._nr, other._nr)
                && ObjectTools.Equals<int>(this._parameter, other._parameter)
                && ObjectTools.Equals<string>(this._varText, other._varText)
                && ObjectTools.Equals<string>(this._javascript, other._javascript);
        }

        public void Apply(WizardParameter other)
        {
            this._nr = other._nr;
            this._parameter = other._parameter;
            this._varText = other._varText;
            this._javascript = other._javascript;
        }

        public void ApplyNonNulls(WizardParameter other)
        {
            this._nr = other._nr;
            this._parameter = other._parameter;
            if (!object.Equals(other._varText, null))
            {
                this._varText = other._varText;
            }
            if (!object.Equals(other._javascript, null))
            {
                this._javascript = other._javascript;
            }
        }

        protected virtual object MakeClone()
        {
            return new WizardParameter(this);
        }

        public WizardParameter Clone()
        {
            return (WizardParameter) this.MakeClone();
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
        public int Parameter
        {
            get
            {
                return this._parameter;
            }
            set
            {
                this._parameter = value;
            }
        }

        [DataMember]
        public string VarText
        {
            get
            {
                return this._varText;
            }
            set
            {
                this._varText = value;
            }
        }

        [DataMember]
        public string Javascript
        {
            get
            {
                return this._javascript;
            }
            set
            {
                this._javascript = value;
            }
        }
    }
}
