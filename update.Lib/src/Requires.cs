namespace update.Lib
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    #if !SILVERLIGHT
    using System.Runtime.Serialization;
    #endif
    #if CODE_ANALYSIS
    using System.Diagnostics.CodeAnalysis;
    #endif
    using update.Lib.Contracts.Annotations;

    public static class Requires
    {
        [DebuggerStepThrough]
        [AssertionMethod]
        public static void NotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)]object value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        [DebuggerStepThrough]
        [AssertionMethod]
        public static void NotNullOrEmpty([AssertionCondition(AssertionConditionType.IS_NOT_NULL)]string value, string parameterName)
        {
            Requires.NotNull(value, parameterName);
            if (value.Length == 0) 
			{
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "'{0}' cannot be an empty string (\"\")", parameterName), parameterName);
            }
        }

        [DebuggerStepThrough]
        [AssertionMethod]
        public static void NotNullOrEmpty([AssertionCondition(AssertionConditionType.IS_NOT_NULL)]string value, string parameterName, string message)
        {
            Requires.NotNull(value, parameterName);
            if (value.Length == 0) 
			{
                throw new ArgumentException(message, parameterName);
            }
        }

        [DebuggerStepThrough]
        [AssertionMethod]
        public static void IsTrue([AssertionCondition(AssertionConditionType.IS_TRUE)] bool value)
        {
            if (!value)
            {
                throw new InternalErrorException("A value was required to be true, but was false.");
            }
        }

		[DebuggerStepThrough]
		[AssertionMethod]
		public static void IsTrue([AssertionCondition(AssertionConditionType.IS_TRUE)]bool value, string message)
		{
			if (!value) 
			{
				throw new InternalErrorException(message);
			}
		}

		[DebuggerStepThrough]
		[AssertionMethod]
		public static void IsFalse([AssertionCondition(AssertionConditionType.IS_FALSE)]bool value)
		{
			if (value) 
			{
				throw new InternalErrorException("A value was required to be false, but was true.");
			}
		}

		[DebuggerStepThrough]
		[AssertionMethod]
		public static void IsFalse([AssertionCondition(AssertionConditionType.IS_FALSE)]bool value, string message)
		{
			if (value) 
			{
				throw new InternalErrorException(message);
			}
		}

		[Serializable]
        #if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
        #endif
        private class InternalErrorException : Exception
        {
            public InternalErrorException(string message)
                : base(string.Format(CultureInfo.CurrentCulture, "Internal error occurred. Additional information: '{0}'", message))
            {
            }

            #if !SILVERLIGHT
			protected InternalErrorException(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
            }
            #endif
		}
	}
}
