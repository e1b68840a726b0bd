/*
 * Wraps another IUrlBuilderService and returns its record URL unchanged, except that when the
 * current session offers an IWebSession, the HOST property of that URL is set to the application
 * URI of the current web request.
 */
namespace update.Web.Services
{
	using update.Crm.Contracts;
	using update.Crm.Contracts.Services;
	using update.Lib;
	using update.Lib.ComponentModel;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;

	public class WebUrlBuilderService : IUrlBuilderService
	{
		private readonly IUrlBuilderService _underlying;

		public WebUrlBuilderService(IUrlBuilderService underlying)
		{
			_underlying = underlying;
		}

		public IRecordUrl BuildUrl(IServiceLocator services, RecordUid uid, string tableCaptionName)
		{
			IRecordUrl links = _underlying.BuildUrl(services, uid, tableCaptionName);
			OnCreatedLinks(links);
			return links;
		}

		private static void OnCreatedLinks(IRecordUrl links)
		{
			if (Session.Current.TryGet<Contracts.IWebSession>() != null)
			{
				links.Properties["HOST"] = WebRequest.Current.ApplicationUri;
			}
		}
	}
}
