using update.Lib.Contracts.Collections;

namespace update.Lib.Extensions
{
	public static class NamedValuesExtensions
	{
		/// <summary>
		/// The named value as <typeparamref name="T"/>; default when it is absent or of another type.
		/// </summary>
		public static T Get<T>(this INamedValues<object> values, string name)
		{
			object value;
			return values.TryGetValue(name, out value) && value is T ? (T)value : default(T);
		}
	}
}
