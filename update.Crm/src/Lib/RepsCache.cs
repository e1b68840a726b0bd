using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Lib
{
	/// <summary>
	/// Cache for resolving repIds to rep names
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class RepsCache : IRepsCache
	{
		private readonly IRepsService _repsService;
		private readonly string _requiredText;
		private readonly string _optionalText;
		private readonly string _informationalText;
		/// <summary>
		/// Rep descriptors keyed by rep id. A null descriptor is stored too, so an unknown id is
		/// looked up in the service only once.
		/// </summary>
		private readonly IDictionary<int, IRepDescriptorBase> _repsById = new Dictionary<int, IRepDescriptorBase>();

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public RepsCache([NotNull] IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}
			var localizer = services.Get<ILocalizer>();
			// Each participation label is translated once here; the enum name is passed as the
			// fallback text.
			_requiredText = localizer.Translate("TXT_RepUtils_text_12", ParticipationType.Required.ToString());
			_optionalText = localizer.Translate("TXT_RepUtils_text_13", ParticipationType.Optional.ToString());
			_informationalText = localizer.Translate("TXT_RepUtils_text_14", ParticipationType.Informational.ToString());
			_repsService = services.Get<IRepsService>();
		}

		/// <summary>
		/// Given a <paramref name="repId" />, return the rep name for the rep from the CRM database
		/// or return null if the id is not a valid rep id or not in the database.
		/// </summary>
		public string TryGetName(int repId)
		{
			// Zero and negative ids are never valid rep ids, so they return null without a service
			// call.
			if (repId <= 0)
			{
				return null;
			}

			IRepDescriptorBase descriptor;
			if (!_repsById.TryGetValue(repId, out descriptor))
			{
				descriptor = OnCacheMiss(repId);
			}

			// A cached null means the rep was not found; it reads as "no name" rather than
			// triggering another lookup.
			return descriptor == null ? null : descriptor.Name;
		}

		/// <summary>
		/// Unpacks a multi rep, and gets descriptions of the participants
		/// </summary>
		/// <remarks>
		/// This requires that the rep exists on the server which not always is the case during
		/// eg. an import.
		/// </remarks>
		/// <returns>The input if participantIds is null or empty, otherwise a description of the partipants</returns>
		public string TryGetParticipantNames(string participantIds)
		{
			if (string.IsNullOrEmpty(participantIds))
			{
				return participantIds;
			}

			// Each entry is formatted as "name[, group]:participation" with entries joined by ";".
			// Example: "Smith, Sales:Required;Jones:Optional".
			var participants = ParticipantTools.Parse(participantIds);

			var result = new StringBuilder();
			bool first = true;
			foreach (var participant in participants)
			{
				string repName = TryGetName(participant.RepId);
				// Participants whose rep cannot be resolved are dropped, so the separator is only
				// written between names that appear.
				if (string.IsNullOrEmpty(repName))
				{
					continue;
				}
				if (!first)
				{
					result.Append(";");
				}
				result.Append(repName);
				// A group id of -1 means there is no group. The group name is resolved through the
				// same rep cache.
				if (participant.GroupId != -1)
				{
					string groupName = TryGetName(participant.GroupId);
					if (!string.IsNullOrEmpty(groupName))
					{
						result.Append(", ");
						result.Append(groupName);
					}
				}
				result.Append(":");
				// For a participation value with no case here, the text after ":" is left empty.
				switch (participant.Participation)
				{
					case ParticipationType.Required:
						result.Append(_requiredText);
						break;
					case ParticipationType.Optional:
						result.Append(_optionalText);
						break;
					case ParticipationType.Informational:
						result.Append(_informationalText);
						break;
				}
				first = false;
			}
			return result.ToString();
		}

		private IRepDescriptorBase OnCacheMiss(int repId)
		{
			var descriptor = _repsService.Read(repId);
			// The result is cached even when it is null; see the field comment.
			_repsById[repId] = descriptor;
			return descriptor;
		}
	}
}
