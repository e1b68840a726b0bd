/*
 * Builds the email subject for AK records as "field-2 text (field-9 text) | field 5", where fields
 * 2 and 9 are catalog codes converted to text. A web config switch, or a record that cannot be
 * read, makes it use the default builder's subject instead.
 */
namespace update.Crm.Services
{
	using update.Configuration.Contracts;
	using Contracts;
	using Contracts.BusinessObjects;
	using Contracts.Services;
	using Extensions;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;

	[Export(Name = "EmailMessageBuilders/AK", Scope = "$transient")]
	public class MarketingActivityMessageBuilder : DefaultEmailMessageBuilder
	{
		public MarketingActivityMessageBuilder(IServiceLocator services, RecordUid uid) : base(services, uid){}

		protected override string BuildSubject()
		{
			bool useDefaultBuilder;
			// Only a value that parses as true selects the default builder. A missing setting
			// reads as "false", and unparsable text such as "yes" keeps the custom subject.
			if (bool.TryParse(
				this.Services.Get<IConfigurationSession>().Configuration.GetWebConfigValue("MarketingActivityMessageBuilder.UseDefaultEmailMessageBuilder", "false"), out useDefaultBuilder) && useDefaultBuilder)
			{
				return base.BuildSubject();
			}
			IBusinessObject marketingActivity = InfoArea.Read(Uid, new[] { 2, 5, 9 });
			if (marketingActivity == null)
				return base.BuildSubject();
			ICatalogsService catalogService = this.Services.Get<ICatalogsService>();
			string activityNameCatalogText = GetActivityNameCatalogText(catalogService, marketingActivity);
			string activityStatusCatalogText = GetActivityStatusCatalogText(catalogService, marketingActivity);
			return string.Format("{0} ({1}) | {2}", activityNameCatalogText, activityStatusCatalogText, marketingActivity.Get(5));
		}

		private static string GetActivityStatusCatalogText(ICatalogsService catalogService, IBusinessObject marketingActivity)
		{
			// A missing code is read as 0 before the catalog lookup.
			return catalogService.CodeToText(FieldUid.From("AK", 9), marketingActivity.GetInt32(9, 0));
		}

		private static string GetActivityNameCatalogText(ICatalogsService catalogService, IBusinessObject marketingActivity)
		{
			return catalogService.CodeToText(FieldUid.From("AK", 2), marketingActivity.GetInt32(2, 0));
		}
	}
}
