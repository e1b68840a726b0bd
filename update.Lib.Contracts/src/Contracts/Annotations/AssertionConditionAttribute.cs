using System;

namespace update.Lib.Contracts.Annotations {
    /// <summary>
    /// Marks the condition parameter of an assertion method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class AssertionConditionAttribute : Attribute {
        private readonly AssertionConditionType _myConditionType;

        /// <summary>
        /// Initializes a new <see cref="AssertionConditionAttribute"/> instance.
        /// </summary>
        /// <param name="conditionType">Condition type.</param>
        public AssertionConditionAttribute(AssertionConditionType conditionType) {
            // The value is fixed at construction; the attribute exposes it read-only to tools that
            // inspect the parameter.
            _myConditionType = conditionType;
        }
        /// <summary>
        /// Gets the condition type.
        /// </summary>
        public AssertionConditionType ConditionType {
            get { return _myConditionType; }
        }
    }
}
