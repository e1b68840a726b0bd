/*
 * Builds the email subject for CM records from fields 3, 5, 6 and 9 of the record, falling back to
 * the base subject when the record cannot be read. Field 9 is a catalog code converted to text,
 * with a missing code looked up as 0. For example, field 3 "A", status text "S", field 5 "B" and
 * field 6 "C" give "A (S) | B-C".
 */
namespace update.Crm.Services
{
	using Contracts;
	using Contracts.BusinessObjects;
	using Contracts.Services;
	using Extensions;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;

	[Export(Name = "EmailMessageBuilders/CM", Scope = "$transient")]
	public class CampaignMessageBuilder : DefaultEmailMessageBuilder
	{
		public CampaignMessageBuilder(IServiceLocator services, RecordUid uid) : base(services, uid){}

		protected override string BuildSubject()
		{
			IBusinessObject campaign = InfoArea.Read(Uid, new[] { 3, 5, 6, 9 });
			if (campaign == null)
				return base.BuildSubject();
			ICatalogsService catalogService = this.Services.Get<ICatalogsService>();
			string campaignStatus = GetCampaignStatusText(catalogService, campaign);
			return string.Format("{0} ({1}) | {2}-{3}", campaign.Get(3), campaignStatus, campaign.Get(5), campaign.Get(6));
		}

		private static string GetCampaignStatusText(ICatalogsService catalogService, IBusinessObject campaign)
		{
			return catalogService.CodeToText(FieldUid.From("CM", 9), campaign.GetInt32(9, 0));
		}
	}
}
