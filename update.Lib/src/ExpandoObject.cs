/*
 * A dynamic object whose named members and indexed entries all live in one private dictionary, so
 * writing obj.Name and then reading obj["Name"] returns the same entry. A string index is treated
 * as a key and an int index as a position. Enumeration also goes through that dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using update.Lib.Collections;


namespace update.Lib
{
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "This class represent a JSON object. To emphasis this we suffix it with object and not with dictionary.")]
	public class ExpandoObject : DynamicObject, IEnumerable<KeyValuePair<string, object>>
	{
		/// <summary>
		/// This is the only store. The dynamic hooks, both indexers and both enumerators read and
		/// write it.
		/// </summary>
		readonly OrderedDictionary<string, object> _properties = new OrderedDictionary<string, object>();
		
				
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _properties.GetEnumerator();
		}

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			return _properties.GetEnumerator();
		}

		public object this[string key]
		{
			get { return _properties[key]; }
			set { _properties[key] = value; }
		}

		public object this[int index]
		{
			get { return _properties[index]; }
			set { _properties[index] = value; }
		}		
		
		[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
		public bool TryGetValue(string key, out object value)
		{
			return _properties.TryGetValue(key, out value);
		}

		public bool Contains(string key)
		{
			return _properties.ContainsKey(key);
		}
	
		
		/// <summary>
		/// Only the first index is used. An out-of-range position is turned into a false result, so
		/// the runtime binder reports the failure instead of the exception. Any index that is not
		/// an int is cast to string.
		/// </summary>
		public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
		{
			var arg = indexes[0];
			if (arg is int)
			{
				try
				{
					result = _properties[(int)arg];
					return true;
				}
				catch (ArgumentOutOfRangeException)
				{
					result = null;
					return false;
				}
			}
			return _properties.TryGetValue((string)arg, out result);
		}

		/// <summary>
		/// A bad position returns false, like the get path. A string key is assigned through the
		/// string indexer and reports success.
		/// </summary>
		public override bool TrySetIndex(SetIndexBinder binder, object[] indexes, object value)
		{
			var arg = indexes[0];
			if (arg is int)
			{
				try
				{
					_properties[(int)arg] = value;
					return true;
				}
				catch (ArgumentOutOfRangeException)
				{
					return false;
				}
			}
			this._properties[(string)arg] = value;
			return true;
		}

		/// <summary>
		/// Returning false for a missing name lets the runtime binder raise its own missing-member
		/// error.
		/// </summary>
		public override bool TryGetMember(GetMemberBinder binder, out object result)
		{
			var name = binder.Name;
			if (!this._properties.TryGetValue(name, out result))
				return false;

			return true;
		}

		public override bool TrySetMember(SetMemberBinder binder, object value)
		{
			var name = binder.Name;
			_properties[name] = value;
			return true;
		}
	}
}
