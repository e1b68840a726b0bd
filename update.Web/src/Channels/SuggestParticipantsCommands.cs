using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Web.Channels
{
	/// <summary>
	/// Suggests buying center participants (Y2) for a record: the records of the suggested info areas that the
	/// named queries find when they run linked to the record.
	/// </summary>
	public abstract class SuggestParticipantsCommandBase
	{
		protected SuggestParticipantsCommandBase(IServiceLocator services)
		{
			Services = services;
			SuggestInfoAreaIds = new[] { "FI", "KP", "PE" };
		}

		protected IServiceLocator Services { get; }

		public RecordUid Uid { get; set; }

		public string[] SuggestInfoAreaIds { get; set; }

		public ParticipantSuggestions Execute()
		{
			return new ParticipantSuggestions
			{
				Suggestions = FindParticipants()
					.Where(uid => SuggestInfoAreaIds.Contains(uid.InfoAreaId))
					.Distinct()
					.Select(uid => new ParticipantSuggestion { Uid = uid })
					.ToList()
			};
		}

		protected abstract IEnumerable<RecordUid> FindParticipants();

		/// <summary>
		/// The records that the named query finds, linked to <paramref name="linkUid"/>; none when no query is named.
		/// </summary>
		protected IEnumerable<RecordUid> RunQuery(string queryName, RecordUid linkUid)
		{
			if (string.IsNullOrEmpty(queryName))
				return Enumerable.Empty<RecordUid>();
			var query = Services.Get<IQueryService>().Read(queryName);
			query.Links = new List<IBusinessObjectLink> { LinkTools.CreateLink(linkUid.InfoAreaId, linkUid.RecordId) };
			return query.Execute(Services).Rows.SelectMany(row => row.Uids);
		}
	}

	/// <summary>Participants from the company, person and contact person queries (keyed FI, PE, KP) run on the record.</summary>
	public class SuggestY2FromOtherY1Command : SuggestParticipantsCommandBase
	{
		public SuggestY2FromOtherY1Command(IServiceLocator services) : base(services) { }

		public IDictionary<string, string> Queries { get; set; }

		protected override IEnumerable<RecordUid> FindParticipants() => Queries.Values.SelectMany(query => RunQuery(query, Uid));
	}

	/// <summary>Participants of the appointments (MA) that the query finds for the record.</summary>
	public class SuggestY2FromMACommand : SuggestParticipantsCommandBase
	{
		public SuggestY2FromMACommand(IServiceLocator services) : base(services) { }

		public string Query { get; set; }

		protected override IEnumerable<RecordUid> FindParticipants() => RunQuery(Query, Uid);
	}

	/// <summary>Participants of the opportunities in the company hierarchy: the participant query runs on each opportunity that the opportunity query finds.</summary>
	public class SuggestY2FromFIHierarchyCommand : SuggestParticipantsCommandBase
	{
		public SuggestY2FromFIHierarchyCommand(IServiceLocator services) : base(services) { }

		public string OpportunityQuery { get; set; }

		public string ParticipantQuery { get; set; }

		protected override IEnumerable<RecordUid> FindParticipants() =>
			RunQuery(OpportunityQuery, Uid).Distinct().SelectMany(opportunity => RunQuery(ParticipantQuery, opportunity));
	}

	/// <summary>Participants that the query finds for the record's company.</summary>
	public class SuggestY2FromFICommand : SuggestParticipantsCommandBase
	{
		public SuggestY2FromFICommand(IServiceLocator services) : base(services) { }

		public string Query { get; set; }

		protected override IEnumerable<RecordUid> FindParticipants() => RunQuery(Query, Uid);
	}
}
