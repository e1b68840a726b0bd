/*
 * A name-to-object store backed by a dictionary. Put overwrites any earlier value, TryGet reads a
 * value raw or cast to a type, and Invalidate removes one entry or clears all of them when given
 * null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Lib;

namespace update.Configuration.Designer.Lib
{
	public class DesignerCache
	{
		private readonly IDictionary<string, object> _items = new Dictionary<string, object>();

		public void Put(string name, object value)
		{
			_items[name] = value;
		}

		[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
		public bool TryGet(string name, out object value)
		{
			return _items.TryGetValue(name, out value);
		}

		public bool TryGet<T>(string name, out T value)
		{
			object box;

			if (!_items.TryGetValue(name, out box))
			{
				value = default(T);
				return false;
			}

			// A stored value of another type throws InvalidCastException here. It is not reported
			// as false.
			value = (T) box;
			return true;
		}

		public void Invalidate(string name)
		{
			if (name == null)
			{
				_items.Clear();
				return;
			}

			_items.Remove(name);
		}
	}
}
