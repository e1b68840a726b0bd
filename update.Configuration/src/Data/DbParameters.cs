/*
 * Describes positional query parameters as a value with an optional explicit type. Until Type is
 * assigned, it reports the value's runtime type, or object when the value is null.
 * DbParameters.Create wraps each argument this way, so their types are always inferred.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace @update.Configuration.Data {
	public class DbParameter {
		private object _value;
		private Type _type;
		private bool _typeIsSet;

		public Type Type {
			get {
				if(_typeIsSet)
					return _type;
				else if(_value == null)
					return typeof(object);
				else
					return _value.GetType();
			}
			set
			{
				_type = value;
				_typeIsSet = true;
			}
		}

		public object Value {
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Text form of the value: null shows as (Int32)&lt;null&gt; when a type other than object
		/// is known, strings are quoted as 'abc', and any other value uses its own ToString.
		/// </summary>
		public override string ToString() {
			if(Value == null)
				if(Type != typeof(object))
					return "(" + Type.Name + ")<null>";
				else
					return "<null>";
			if(Value.GetType() == typeof(string))
				return string.Format(CultureInfo.CurrentCulture, "'{0}'", Value);
			return Value.ToString();
		}
	}

	public static class DbParameters {
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
		public static DbParameter[] Create(params object[] values) {
			return values.Select(v => new DbParameter { Value = v }).ToArray();
		}
	}
}
