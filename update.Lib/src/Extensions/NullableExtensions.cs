/*
 * Unwraps nullable structs, falling back to a supplied value or to default(T), such as 0 for int.
 */
namespace update.Lib.Extensions
{
	public static class NullableExtensions
	{
		public static T ValueOrDefault<T>(this T? value, T defaultValue)
			where T : struct
		{
			return value.HasValue ? value.Value : defaultValue;
		}
		public static T ValueOrDefault<T>(this T? value)
			where T : struct
		{
			return value.HasValue ? value.Value : default(T);
		}
	}
}
