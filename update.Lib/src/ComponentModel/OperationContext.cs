/*
 * Holds one operation's named values in a case-sensitive dictionary: a missing name reads as null,
 * and writes are dropped while IsReadOnly is set.
 */
using System.Collections;
using System.Collections.Generic;
using update.Lib.Contracts;

namespace update.Lib.ComponentModel
{
	/// <summary>
	/// The named values of one operation; a read-only context ignores <see cref="Set"/>.
	/// </summary>
	[Export(typeof(IOperationContext), Scope = "update/Operation")]
	public class OperationContext : IOperationContext
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public bool IsReadOnly { get; set; }

		public object this[string name]
		{
			get
			{
				object value;
				// A stored null and an absent name both give null here; TryGetValue tells them
				// apart.
				return _values.TryGetValue(name, out value) ? value : null;
			}
		}

		public bool TryGetValue(string name, out object value)
		{
			return _values.TryGetValue(name, out value);
		}

		public IOperationContext Set(string name, object value)
		{
			// An existing name is overwritten, and returning this lets calls chain, e.g. Set("a",
			// 1).Set("b", 2).
			if (!IsReadOnly) _values[name] = value;
			return this;
		}

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			return _values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
