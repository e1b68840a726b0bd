using update.Lib.Contracts;

namespace update.Lib.Extensions
{
	/// <summary>
	/// A set of convenience extension methods for <see cref="IFactory{SpecificationT}"/> instances.
	/// </summary>
	public static class FactoryExtensions
	{
		/// <summary>
		/// This is a direct cast, so a factory result of another type throws InvalidCastException.
		/// </summary>
		public static T CreateInstance<T>(this IFactory<System.Type> factory) where T : class
		{
			return (T) factory.CreateInstance(typeof (T));
		}

		/// <summary>
		/// args are forwarded to the factory unchanged, with no check of count or types here.
		/// </summary>
		public static T CreateInstance<T>(this IFactory<System.Type> factory, params object[] args) where T : class
		{
			return (T) factory.CreateInstance(typeof (T), args);
		}
	}
}
