using System;

namespace update.Lib.Contracts.Annotations {
    /// <summary>The marked element may be null.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter)]
    public sealed class CanBeNullAttribute : Attribute {
    }

    /// <summary>The marked element is never null.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter)]
    public sealed class NotNullAttribute : Attribute {
    }

    /// <summary>The return value of the marked method must be used.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MustUseReturnValueAttribute : Attribute {
        public MustUseReturnValueAttribute() {
        }
        public MustUseReturnValueAttribute(string justification) {
            Justification = justification;
        }
        public string Justification { get; private set; }
    }

    /// <summary>Describes how the output of a method depends on its input, e.g. "null =&gt; halt".</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContractAnnotationAttribute : Attribute {
        public ContractAnnotationAttribute(string contract)
            : this(contract, false) {
        }
        public ContractAnnotationAttribute(string contract, bool forceFullStates) {
            Contract = contract;
            ForceFullStates = forceFullStates;
        }
        public string Contract { get; private set; }
        public bool ForceFullStates { get; private set; }
    }

    /// <summary>The condition an assertion method checks.</summary>
    public enum AssertionConditionType {
        /// <summary>The condition must be true.</summary>
        IS_TRUE = 0,
        /// <summary>The condition must be false.</summary>
        IS_FALSE = 1,
        /// <summary>The value must be null.</summary>
        IS_NULL = 2,
        /// <summary>The value must not be null.</summary>
        IS_NOT_NULL = 3
    }
}
