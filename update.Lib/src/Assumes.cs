/*
 * Runtime assertion helpers that throw a private exception type when a null check or a boolean
 * condition fails, so internal invariants can be guarded inline. The NotNull overloads return the
 * checked value, so a caller can assert and assign in one expression. The other helpers return
 * nothing. The exception's constructor wraps every failure message in an "Internal error occurred"
 * prefix, and because the type is private, callers outside this class can only catch it as
 * Exception.
 */
namespace update.Lib {
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Runtime.Serialization;
	using Contracts.Annotations;

	public static class Assumes {
		[DebuggerStepThrough]
		[AssertionMethod]
		public static T NotNull<T>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] T value) where T : class {
			if (value == null) {
				throw new InternalErrorException(string.Format(CultureInfo.InvariantCulture, "A value of type '{0}' was expected to **NOT** be null, but was null.", typeof(T).FullName));
			}
			return value;
		}

		[DebuggerStepThrough]
		[AssertionMethod]
		public static void IsNull<T>([AssertionCondition(AssertionConditionType.IS_NULL)] T value) where T : class {
			if (value != null) {
				throw new InternalErrorException(string.Format(CultureInfo.InvariantCulture, "A value of type '{0}' was expected to be null, but was not null.", typeof(T).FullName));
			}
		}

		[DebuggerStepThrough]
		[AssertionMethod]
		public static T NotNull<T>([AssertionCondition(AssertionConditionType.IS_NOT_NULL)] T value, string message) where T : class {
			if (value == null) {
				throw new InternalErrorException(message);
			}
			return value;
		}

		[DebuggerStepThrough]
		[AssertionMethod]
		public static void IsNull<T>([AssertionCondition(AssertionConditionType.IS_NULL)] T value, string message) where T : class {
			if (value != null) {
				throw new InternalErrorException(message);
			}
		}

		[DebuggerStepThrough]
		[AssertionMethod]
		public static void IsTrue([AssertionCondition(AssertionConditionType.IS_TRUE)] bool value) {
			if (!value) {
				throw new InternalErrorException("A value was expected to be true, but was false.");
			}
		}

		[DebuggerStepThrough]
		[AssertionMethod]
		public static void IsFalse([AssertionCondition(AssertionConditionType.IS_FALSE)] bool value) {
			if (value) {
				throw new InternalErrorException("A value was expected to be false, but was true.");
			}
		}

		[DebuggerStepThrough]
		[AssertionMethod]
		public static void IsTrue([AssertionCondition(AssertionConditionType.IS_TRUE)] bool value, string message) {
			if (!value) {
				throw new InternalErrorException(message);
			}
		}

		[DebuggerStepThrough]
		[AssertionMethod]
		public static void IsFalse([AssertionCondition(AssertionConditionType.IS_FALSE)] bool value, string message) {
			if (value) {
				throw new InternalErrorException(message);
			}
		}

		[Serializable]
		[SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
		private class InternalErrorException : Exception {
			public InternalErrorException(string message) : base(string.Format(CultureInfo.CurrentCulture, "Internal error occurred. Additional information: '{0}'", message)) {}
			/// <summary>
			/// Standard serialization constructor; it restores the stored message as is, without
			/// wrapping it in the prefix again.
			/// </summary>
			protected InternalErrorException(SerializationInfo info, StreamingContext context) : base(info, context) {}
		}
	}
}
