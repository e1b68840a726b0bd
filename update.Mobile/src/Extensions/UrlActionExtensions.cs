/*
 * Fluent helpers over a list of URL action arguments: add, add conditionally, set by name, merge
 * another list, and read values back with conversion. Every setter and getter finds arguments
 * through GetOrDefault, which returns the first argument whose name matches by exact ordinal
 * comparison. Each mutator returns the same list so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Mobile.Models;

namespace update.Mobile.Extensions
{
	public static class UrlActionExtensions
	{
		/// <summary>
		/// Tags the argument with the Record type, which Set(RecordUid) later uses to locate the
		/// uid argument.
		/// </summary>
		public static IList<UrlActionArgument> Add(this IList<UrlActionArgument> arguments, [NotNull] string name, RecordUid value)
		{
			if (name == null) throw new ArgumentNullException("name");
			arguments.Add(new UrlActionArgument(name, value, UrlActionArgumentType.Record));
			return arguments;
		}

		public static IList<UrlActionArgument> Add(this IList<UrlActionArgument> arguments, [NotNull] string name, object value)
		{
			if (name == null) throw new ArgumentNullException("name");
			arguments.Add(new UrlActionArgument(name, value));
			return arguments;
		}

		/// <summary>
		/// Null values are dropped without error. The name check happens in Add, so a null name
		/// throws only when the value is non-null.
		/// </summary>
		public static IList<UrlActionArgument> AddIfNotNull(this IList<UrlActionArgument> arguments, [NotNull] string name, object value)
		{
			if (value == null) return arguments;

			arguments.Add(name, value);
			return arguments;
		}

		public static IList<UrlActionArgument> AddIfNotNullOrEmpty(this IList<UrlActionArgument> arguments, string name, string value)
		{
			if (string.IsNullOrEmpty(value)) return arguments;

			arguments.Add(name, value);
			return arguments;
		}

		/// <summary>
		/// Updates only the first argument with this name, and only its Value, so its type stays
		/// the same; later duplicates keep their old values.
		/// </summary>
		public static IList<UrlActionArgument> Set(this IList<UrlActionArgument> arguments, [NotNull] string name, object value)
		{
			if (name == null) throw new ArgumentNullException("name");

			var argument = arguments.GetOrDefault(name);
			if (argument != null)
			{
				argument.Value = value;
			}
			else
			{
				arguments.Add(name, value);
			}
			return arguments;
		}

		public static IList<UrlActionArgument> Set(this IList<UrlActionArgument> arguments, [NotNull] string name, RecordUid value)
		{
			if (name == null) throw new ArgumentNullException("name");

			var argument = arguments.GetOrDefault(name);
			if (argument != null)
			{
				argument.Value = value;
			}
			else
			{
				arguments.Add(name, value);
			}
			return arguments;
		}

		/// <summary>
		/// Copies each source argument's name and value, but not its type, into the target. Returns
		/// null for a null target and the unchanged target for a null or empty source.
		/// </summary>
		public static IList<UrlActionArgument> Set(this IList<UrlActionArgument> targetArguments, IList<UrlActionArgument> arguments)
		{
			if (targetArguments == null) return null;
			if (arguments == null || arguments.Count <= 0) return targetArguments;

			foreach (var argument in arguments)
			{
				targetArguments.Set(argument.Name, argument.Value);
			}
			return targetArguments;
		}

		public static IList<UrlActionArgument> Set(this IList<UrlActionArgument> arguments, RecordUid uid)
		{
			if (arguments != null)
			{
				// SingleOrDefault throws InvalidOperationException when more than one Record-typed
				// argument exists. An existing record argument receives the uid as a string,
				// whereas the fallback below sets "uid" to the RecordUid itself.
				var uidArgument = arguments.SingleOrDefault(a => a.Type == UrlActionArgumentType.Record);
				if (uidArgument != null)
				{
					uidArgument.Value = uid.ToString();
					return arguments;
				}
			}
			return arguments == null ? null : arguments.Set("uid", uid);
		}

		public static object GetValueOrDefault(this IList<UrlActionArgument> arguments, string name)
		{
			var argument = arguments.GetOrDefault(name);
			return argument == null ? null : argument.Value;
		}

		/// <summary>
		/// String values go through TryParseInt32 with the default. Other values go through
		/// Convert.ChangeType, which throws for values that cannot become an int.
		/// </summary>
		public static int GetValueOrDefault(this IList<UrlActionArgument> arguments, string name, int defaultValue)
		{
			var argument = arguments.GetOrDefault(name);
			if (argument == null || argument.Value == null) return defaultValue;
			var stringValue = argument.Value as string;
			if (stringValue != null)
				return stringValue.TryParseInt32(defaultValue);
			return (int) Convert.ChangeType(argument.Value, typeof(int));
		}

		/// <summary>
		/// A missing argument or null value gives defaultValue. A value already of type T is cast,
		/// a string T uses ToString, and anything else is converted with the invariant culture.
		/// </summary>
		public static T GetValueOrDefault<T>(this IList<UrlActionArgument> arguments, string name, T defaultValue = default(T))
		{
			var argument = arguments.GetOrDefault(name);

			if (argument == null || argument.Value == null)
				return defaultValue;

			if (argument.Value is T)
				return (T) argument.Value;

			if (argument.Value == null)
				return defaultValue;

			if (typeof (T) == typeof (string))
				return (T) (object) argument.Value.ToString();

            return argument.Value.ConvertTo<T>(CultureInfo.InvariantCulture);
		}

		public static UrlActionArgument GetOrDefault(this IList<UrlActionArgument> arguments, string name)
		{
			// A null list or a null or empty name returns null instead of throwing.
			if (arguments == null || String.IsNullOrEmpty(name))
				return null;
			return arguments.FirstOrDefault(a => String.CompareOrdinal(a.Name, name) == 0);
		}
	}
}
