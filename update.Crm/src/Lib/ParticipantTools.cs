/*
 * Converts participant lists between text and Participant objects, and adds a participation state
 * read from open to-do records (TD) linked to a parent record. Format writes each participant as
 * the rep id, a comma, an optional group and an optional ":type", ended by ";", and Parse reads
 * those segments back. Both status readers go through FindTodosIncludingMaster. It queries to-dos
 * linked to the parent, and if none are found for a contact (MA) it retries against that contact's
 * master contact. An access-denied error during the query yields null, which both readers treat as
 * "no status known".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Links;
using update.Crm.Schema;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Lib
{
    public static class ParticipantTools
    {
        private const string TodoInfoAreaId = "TD";
        private const string ContactInfoAreaId = "MA";
        /// <summary>
        /// Field numbers inside the TD info area, used by the FindTodos filter and select list and
        /// when reading result values.
        /// </summary>
        private const int RepIdFieldId = 0;
        private const int BoilerplateFieldId = 3;
        private const int IsFinishedFieldId = 4;
        private const int StatusFieldId = 17;

        /// <summary>
        /// Values of the TD field IsFinished (fixed catalog): Default is an open to-do.
        /// </summary>
        private enum IsFinishedCatalog
        {
            Default = 0
        }

        /// <summary>
        /// Link ids used below: the hierarchy link of a record to its parent (as
        /// InstalledBaseLinkBuilder.HierarchyParentLinkId), which for a serial contact (MA) leads
        /// to its master contact.
        /// </summary>
        private enum SpecialLinkId
        {
            Parent = 2,
            MasterContact = Parent
        }

        /// <summary>
        /// Orders participants by ascending ParticipationType value. Participants with equal types
        /// compare as 0, so their relative order after a sort is not fixed.
        /// </summary>
        public static readonly IComparer<Participant> CompareByParticipationType = new ParticipationTypeComparer();

        private sealed class ParticipationTypeComparer : IComparer<Participant>
        {
            public int Compare(Participant x, Participant y)
            {
                if (x.Participation < y.Participation)
                    return -1;
                if (x.Participation > y.Participation)
                    return 1;
                return 0;
            }
        }

        /// <summary>
        /// Returns the first participant with the given rep id, or null when none matches.
        /// Enumeration stops at the first hit.
        /// </summary>
        public static Participant FindByRepId(this IEnumerable<Participant> participants, int repId)
        {
            return participants.FirstOrDefault(participant => participant.RepId == repId);
        }

        /// <summary>
        /// Participants whose RepId is zero or negative are left out entirely. The comma is always
        /// written, even without a group, so the participation type, when present, is always
        /// Parse's third segment. For example, rep 7 with group 0 and a non-default type 2 gives
        /// the formatted id of 7 followed by ",:2;".
        /// </summary>
        public static string Format(this IEnumerable<Participant> participants)
        {
            var text = new StringBuilder();
            foreach (var participant in participants)
            {
                if (participant.RepId <= 0)
                    continue;
                text.AppendFormat(FormatParticipantRepId(participant.RepId), CultureInfo.CurrentCulture);
                text.Append(',');
                if (participant.GroupId > 0)
                    text.Append(FormatParticipantRepId(participant.GroupId));
                if (participant.Participation != ParticipationType.Default)
                {
                    text.Append(':');
                    // The type is written as its invariant integer value, which Parse reads back
                    // with TryParseInt32.
                    text.Append(((int)participant.Participation).ToString(CultureInfo.InvariantCulture));
                }
                text.Append(";");
            }
            return text.ToString();
        }

        /// <summary>
        /// Both rep id helpers delegate to RepTools, so Format and Parse share one id text format.
        /// </summary>
        public static string FormatParticipantRepId(int repId)
        {
            return RepTools.FormatParticipantId(repId);
        }

        public static int ParseParticipantRepIdOrDefault(string repId)
        {
            return RepTools.ParseParticipantIdOrDefault(repId);
        }

        #region ParticipantStatus

        /// <summary>
        /// Because this is an iterator, the parent check and the to-do query run only when
        /// enumeration starts, not when the method is called, and they run again on each
        /// enumeration. Each participant is matched to the first to-do with its RepId. Participants
        /// without a match, or all of them when the query was denied, are yielded unchanged.
        /// </summary>
        [NotNull]
        public static IEnumerable<Participant> ReadParticipantStatus(this IEnumerable<Participant> participants, IServiceLocator services, RecordUid parent)
        {
            if (!parent.IsValid)
                throw new ArgumentException("Invalid record uid.", "parent");

            var todos = FindTodosIncludingMaster(services, parent);
            
            foreach (var participant in participants)
            {
                var todo = todos == null ? null : todos.FirstOrDefault(bo => bo.GetInt32(RepIdFieldId) == participant.RepId);
                if (todo == null)
                {
                    yield return participant;
                    continue;
                }

                // A new Participant is built rather than the old one changed; it keeps rep, group
                // and type and adds the state cast from the TD status field.
                yield return new Participant(participant.RepId, participant.GroupId, participant.Participation, (ParticipationState)todo.GetInt32(StatusFieldId));
            }
        }

        /// <summary>
        /// Not an iterator, so an invalid parent throws at once. The rep filter is sent to the
        /// query, and null is returned when no open to-do matches or access was denied.
        /// </summary>
        [CanBeNull]
        public static ParticipationState? ReadParticipantStatus(IServiceLocator services, int repId, RecordUid parent)
        {
            if (!parent.IsValid)
                throw new ArgumentException("Invalid record uid.", "parent");

            var filter = Filter.Equals(RepIdFieldId, repId);
            var todos = FindTodosIncludingMaster(services, parent, filter);
            var todo = todos == null ? null : todos.FirstOrDefault();
            if (todo != null)
                return (ParticipationState)todo.GetInt32(StatusFieldId);
            return null;
        }

        /// <summary>
        /// Lazy parser: empty segments between semicolons are skipped. Each segment is split on
        /// both ',' and ':', so "12,34:2" yields rep "12", group "34" and type 2. A type that does
        /// not parse as an integer becomes 0.
        /// </summary>
        public static IEnumerable<Participant> Parse(string participantIdsText)
        {
            if (string.IsNullOrEmpty(participantIdsText))
                yield break;

            var participantSegments = participantIdsText.Split(';');
            foreach (var participant in participantSegments)
            {
                if (string.IsNullOrEmpty(participant))
                    continue;

                var segments = participant.Split(',', ':');
                var repId = ParseParticipantRepIdOrDefault(segments[0]);
                switch (segments.Length)
                {
                    case 1:
                        yield return new Participant(repId, 0, ParticipationType.Default);
                        break;
                    // Two pieces mean rep and group. A Formatted participant without a group
                    // arrives here as "rep," with an empty second piece.
                    case 2:
                        yield return new Participant(repId, ParseParticipantRepIdOrDefault(segments[1]), ParticipationType.Default);
                        break;
                    default:
                        var participationValue = segments[1];
                        var participationType = participationValue == null ? ParticipationType.Default : (ParticipationType)segments[2].TryParseInt32(0);
                        yield return new Participant(repId, ParseParticipantRepIdOrDefault(participationValue), participationType);
                        break;
                }
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Searches TD for to-dos whose IsFinished field holds the Default catalog value and whose
        /// boilerplate field is empty, plus any caller filter. They must be linked to the parent
        /// through link id 2, and at most 200 are returned. The catalog condition uses internal
        /// catalog values because of the encoding set on the command. DatabaseAccessDeniedException
        /// is swallowed and turns into a null result.
        /// </summary>
        public static IFindResultsCollection FindTodos(IServiceLocator services, RecordUid parent, IFilterNode filter = null)
        {
            var findCommand = services.GetInfoAreaService(TodoInfoAreaId).CreateCommand<IFindCommand>();
            findCommand.CatalogValueEncoding = CatalogValueEncoding.InternalValue;
            try
            {
                filter = Filter.And(new[]
                {
                    Filter.Equals(IsFinishedFieldId, Filter.CatalogValue((int) IsFinishedCatalog.Default)),
                    Filter.Equals(BoilerplateFieldId, string.Empty), 
                    filter
                });
                // The parent's uid becomes a link with the Parent id, so only to-dos attached to
                // that record are found.
                var parentLink = parent.AsLink((int) SpecialLinkId.Parent);
                findCommand
                    .Select(new[] { RepIdFieldId, StatusFieldId, BoilerplateFieldId })
                    .Where(filter)
                    .LinkedTo(parentLink)
                    .LimitTo(200)
                    .Execute();

                return findCommand.Results;
            }
            catch (DatabaseAccessDeniedException)
            {
            }
            return null;
        }

        /// <summary>
        /// The first query's result is kept whenever it has rows, or when the parent is not a
        /// contact. Only an empty or null result for an MA parent leads to the master-contact
        /// lookup.
        /// </summary>
        private static IFindResultsCollection FindTodosIncludingMaster(IServiceLocator services, RecordUid parent, IFilterNode filter = null)
        {
            var todos = FindTodos(services, parent, filter);
            if (todos != null && todos.Count > 0)
                return todos;

            if (parent.InfoAreaId != ContactInfoAreaId)
                return todos;

            var masterContactUid = ReadMasterContact(services, parent);
            // Comparing the uids skips the second query when the contact is its own master, which
            // ReadMasterContact returns for master contacts. In that case the empty first result
            // is returned.
            if (masterContactUid != null && masterContactUid.Uid != parent)
            {
                todos = FindTodos(services, masterContactUid.Uid, filter);
            }
            return todos;
        }

        /// <summary>
        /// Reads the contact's master and serial flags where they are not yet loaded. A master
        /// contact is returned as itself, a contact that is neither master nor serial gives null,
        /// and a serial contact follows its MA link with id 2 to the linked master.
        /// </summary>
        private static Contact ReadMasterContact(IServiceLocator services, RecordUid uid)
        {
            var contact = new Contact(services, (RecordId)uid);
            contact.ReadNotSet(new[] { ContactFieldIds.IsMasterContact, ContactFieldIds.IsSerialContact });
            if (contact.IsMasterContact)
                return contact;
            if (!contact.IsSerialContact)
                return null;

            return
                contact.GetLinkedBusinessObject(LinkTools.FormatLinkName(ContactInfoAreaId, (int)SpecialLinkId.MasterContact))
                       .As<Contact>();
        }

        #endregion
    }
}
