namespace update.Configuration.Contracts
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;

    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class WizardArgument : IEquatable<WizardArgument>, ICloneable
    {
        private int _nr;

        private string _text;

        public WizardArgument()
        {
        }

        public WizardArgument(int nr, string text)
        {
            this._nr = nr;
            this._text = text;
        }

        public WizardArgument(WizardArgument toClone)
        {
            this._nr = ObjectTools.Clone(toClone._nr);
            this._text = ObjectTools.Clone(toClone._text);
        }

        public override bool Equals(object obj)
        {
            WizardArgument argument = obj as WizardArgument;
            return ((argument != null) && this.IsEquals(argument));
        }

        public bool Equals(WizardArgument other)
        {
            return this.Equals((object) other);
        }

        public override int GetHashCode()
        {
            return (ObjectTools.GetHashCode<int>(this._nr) + ObjectTools.GetHashCode<string>(this._text));
        }

        protected bool IsEquals(WizardArgument other)
        {
            return (ObjectTools.Equals<int>(this._nr, other._nr) && ObjectTools.Equals<string>(this._text, other._text));
        }

        public void Apply(WizardArgument other)
        {
            this._nr = other._nr;
            this._text = other._text;
        }

        public void ApplyNonNulls(WizardArgument other)
        {
            this._nr = other._nr;
            if (!object.Equals(other._text, null))
            {
                this._text = other._text;
            }
        }

        protected virtual object MakeClone()
        {
            return new WizardArgument(this);
        }

        public WizardArgument Clone()
        {
            return (WizardArgument) this.MakeClone();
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
    }
}
