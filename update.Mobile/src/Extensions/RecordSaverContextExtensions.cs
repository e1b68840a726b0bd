/*
 * Resolves a service of type T from the service locator of the session that owns the context's
 * business object.
 */
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Mobile.Services;

namespace update.Mobile.Extensions
{
	public static class RecordSaverContextExtensions
	{
		[NotNull]
		public static T Get<T>(this IRecordSaverContext context) where T : class
		{
			return context.BusinessObject.Session.Services.Get<T>();
		}
	}
}
