/*
 * A Lazy<T> whose ToString returns the text of the underlying value, so it can stand in for that
 * value inside string formatting.
 */
namespace update.Lib {
	using System;
	using System.Threading;
	using Contracts.Annotations;

	public class LazyWithToString<T> : Lazy<T> {
		public LazyWithToString() { }
		public LazyWithToString([NotNull] Func<T> valueFactory) : base(valueFactory) { }
		public LazyWithToString(bool isThreadSafe) : base(isThreadSafe) { }
		public LazyWithToString(LazyThreadSafetyMode mode) : base(mode) { }
		public LazyWithToString([NotNull] Func<T> valueFactory, bool isThreadSafe) : base(valueFactory, isThreadSafe) { }
		public LazyWithToString([NotNull] Func<T> valueFactory, LazyThreadSafetyMode mode) : base(valueFactory, mode) { }
		public override string ToString() {
			// Reading Value runs the factory if it has not run yet, so ToString itself triggers
			// initialization. A null value gives an empty string instead of throwing.
			T value = Value;
			if (value == null) {
				return string.Empty;
			}
			return value.ToString();
		}
	}
}
