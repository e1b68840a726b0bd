namespace update.Configuration.Contracts
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;

    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class WizardEvent : IEquatable<WizardEvent>, ICloneable
    {
        private int _nr;

        private string _returnedType;

        private int _flag;

        private TextEntry _resultText;

        private string _nextStep;

        private WizardParameter[] _parameter;

        public WizardEvent()
        {
        }

        public WizardEvent(int nr, string returnedType, int flag, TextEntry resultText, string nextStep, WizardParameter[] parameter)
        {
            this._nr = nr;
            this._returnedType = returnedType;
            this._flag = flag;
            this._resultText = resultText;
            this._nextStep = nextStep;
            this._parameter = parameter;
        }

        public WizardEvent(WizardEvent toClone)
        {
            this._nr = ObjectTools.Clone(toClone._nr);
            this._returnedType = ObjectTools.Clone(toClone._returnedType);
            this._flag = ObjectTools.Clone(toClone._flag);
            this._resultText = ObjectTools.Clone<TextEntry>(toClone._resultText);
            this._nextStep = ObjectTools.Clone(toClone._nextStep);
            this._parameter = ObjectTools.Clone<WizardParameter>(toClone._parameter, new update.Lib.Contracts.CloneMethod<WizardParameter>(ObjectTools.Clone<WizardParameter>));
        }

        public override bool Equals(object obj)
        {
            WizardEvent @event = obj as WizardEvent;
            return ((@event != null) && this.IsEquals(@event));
        }

        public bool Equals(WizardEvent other)
        {
            return this.Equals((object) other);
        }

        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode<int>(this._nr)
                + ObjectTools.GetHashCode<string>(this._returnedType)
                + ObjectTools.GetHashCode<int>(this._flag)
                + ObjectTools.GetHashCode<TextEntry>(this._resultText)
                + ObjectTools.GetHashCode<string>(this._nextStep)
                + ObjectTools.GetHashCode<WizardParameter>(this._parameter, new update.Lib.Contracts.HashCoder<WizardParameter>(ObjectTools.GetHashCode<WizardParameter>));
        }

        protected bool IsEquals(WizardEvent other)
        {
            return ObjectTools.Equals<int>(this._nr, other._nr)
                && ObjectTools.Equals<string>(this._returnedType, other._returnedType)
                && ObjectTools.Equals<int>(this._flag, other._flag)
                && ObjectTools.Equals<TextEntry>(this._resultText, other._resultText)
                && ObjectTools.Equals<string>(this._nextStep, other._nextStep)
                && ObjectTools.Equals<WizardParameter>(this._parameter, other._parameter, new update.Lib.Contracts.EqualsPredicate<WizardParameter>(ObjectTools.Equals<WizardParameter>));
        }

        public void Apply(WizardEvent other)
        {
            this._nr = other._nr;
            this._returnedType = other._returnedType;
            this._flag = other._flag;
            this._resultText = other._resultText;
            this._nextStep = other._nextStep;
            this._parameter = other._parameter;
        }

        public void ApplyNonNulls(WizardEvent other)
        {
            this._nr = other._nr;
            if (!object.Equals(other._returnedType, null))
            {
                this._returnedType = other._returnedType;
            }
            this._flag = other._flag;
            if (!object.Equals(other._resultText, null))
            {
                this._resultText = other._resultText;
            }
            if (!object.Equals(other._nextStep, null))
            {
                this._nextStep = other._nextStep;
            }
            if (!object.Equals(other._parameter, null))
            {
                this._parameter = other._parameter;
            }
        }

        protected virtual object MakeClone()
        {
            return new WizardEvent(this);
        }

        public WizardEvent Clone()
        {
            return (WizardEvent) this.MakeClone();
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
        public string ReturnedType
        {
            get
            {
                return this._returnedType;
            }
            set
            {
                this._returnedType = value;
            }
        }

        [DataMember]
        public int Flag
        {
            get
            {
                return this._flag;
            }
            set
            {
                this._flag = value;
            }
        }

        [DataMember]
        public TextEntry ResultText
        {
            get
            {
                return this._resultText;
            }
            set
            {
                this._resultText = value;
            }
        }

        [DataMember]
        public string NextStep
        {
            get
            {
                return this._nextStep;
            }
            set
            {
                this._nextStep = value;
            }
        }

        [DataMember]
        public WizardParameter[] Parameter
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
    }
}
