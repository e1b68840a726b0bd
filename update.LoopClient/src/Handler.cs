/*
 * Mirrors contact records whose social communication layer is Loop into posts on the social
 * service, and forwards stage changes on idea and problem-resolution records to that service. The
 * post-create handler creates a child post under the contact's linked parent, writes the returned
 * URL back and saves the contact. That save fires the contact pre-update handler, so the contact's
 * uid is put in the shared _uids list first, and that handler skips any uid it finds there.
 * Handlers set the event's control flow to Cancel when the service returns null or false, or when
 * a Loop contact has no linked parent.
 */
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Events;
using update.Crm.Contracts.Links;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Crm.Social;
using update.Crm.Social.Communities;
using update.Lib.ComponentModel;
using update.Lib.Extensions;

namespace update.LoopClient
{
    /// <summary />
    public static class Handler
    {
        /// <summary>
        /// Link names tried in this order to find a contact's parent record; the first one that
        /// yields a linked object is used.
        /// </summary>
        private const string KnowledgeBaseLink = "$Link[KM]";
        private const string IdeaLink = "$Link[IA]";
        /// <summary>
        /// Field ids on idea and problem-resolution records: the stage field decides whether a
        /// handler acts at all, and the communication layer field decides whether the record
        /// belongs to Loop.
        /// </summary>
        private const int IdeaStageFieldId = 20;
        private const int IdeaSocCommLayerFieldId = 10;
        private const int ProblemResolutionStageFieldId = 122;
        private const int ProblemResolutionSocCommLayerFieldId = 119;

        /// <summary>
        /// Uids of contacts being saved by the post-create handler itself, one entry per pending
        /// save, so the pre-update handler can recognise and skip that save.
        /// </summary>
        private static volatile List<RecordUid> _uids = new List<RecordUid>();

        /// <summary>
        /// Guards every access to <see cref="_uids"/>.
        /// </summary>
        private static readonly object UidsLock = new object();

        /// <summary />
        public static void ContactPostCreateEventHandler(object sender, NewEventArgs eventArgs)
        {
            var service = Session.Current.Get<ISocialService>();
            var bo = eventArgs.BusinessObject;

            // With neither text nor subject set there is nothing to post, so the handler returns
            // without changing the control flow.
            if (!bo.IsSet(ContactFieldIds.Text) && !bo.IsSet(ContactFieldIds.Subject))
            {
                return;
            }

            if (bo.GetCatalog<SocialCommunicationLayer>(ContactFieldIds.SocCommLayer) != SocialCommunicationLayer.Loop)
            {
                return;
            }

            // Parent record
            var owningBo = bo.GetLinkedBusinessObject(KnowledgeBaseLink) ?? bo.GetLinkedBusinessObject(IdeaLink);

            // A Loop contact with no parent under either link is refused; Cancel stops the
            // creation.
            if (owningBo == null)
            {
                eventArgs.ControlFlow = EventControlFlow.Cancel;
                return;
            }

            var invariantCulture = CultureInfo.InvariantCulture;

            // Record ids are sent as invariant-culture decimal strings and the post type as its
            // numeric catalog value, so a record id of 1234 becomes "1234" on any server culture.
            var request = new SocialResponseRequest
            {
                RecordId = bo.Uid.RecordId.ToInt64().ToString(invariantCulture),
                LinkRecordId = owningBo.Uid.RecordId.ToInt64().ToString(invariantCulture),
                InfoAreaScope = owningBo.Uid.InfoAreaId,
                Title = bo.Get(ContactFieldIds.Subject),
                Text = bo.Get(ContactFieldIds.Text),
                PostType = ((int)bo.GetCatalog<SocialActivityType>(ContactFieldIds.SocType)).ToString(invariantCulture)
            };

            // A null response counts as failure; the URL write and the save below run only when a
            // response comes back.
            var response = service.CreateChildPost(request);

            if (response != null)
            {
                bo.Set(ContactFieldIds.Url, response.Url);

                // The mark is added before Update so the pre-update handler fired by that save
                // finds it and returns early, instead of sending an update for a post that was
                // just created.
                lock (UidsLock)
                {
                    _uids.Add(bo.Uid);
                }

                bo.Update();

                // PreUpdate normally removes the mark itself; this second Remove clears it if no
                // PreUpdate ran. The list is shared by all threads and is locked around each access.
                lock (UidsLock)
                {
                    _uids.Remove(bo.Uid);
                }
            }

            eventArgs.ControlFlow = response == null ? EventControlFlow.Cancel : EventControlFlow.Continue;
        }

        /// <summary />
        public static void ContactPreUpdateEventHandler(object sender, UpdateEventArgs eventArgs)
        {
            var bo = eventArgs.BusinessObject;

            // ignore events raised by the update call above
            bool ownUpdate;
            // Remove both tests for the mark and consumes it in one step, so a later, independent
            // save of the same record is handled normally; with duplicate entries only one is
            // removed per call.
            lock (UidsLock)
            {
                ownUpdate = _uids.Remove(bo.Uid);
            }

            if (ownUpdate)
            {
                return;
            }

            if (!bo.IsSet(ContactFieldIds.Text) && !bo.IsSet(ContactFieldIds.Subject))
            {
                return;
            }

            // A field not set on the object is loaded with Read before it is checked, so the layer
            // test does not depend on which fields the caller changed.
            if (!bo.IsSet(ContactFieldIds.SocCommLayer))
            {
                bo.Read(ContactFieldIds.SocCommLayer);
            }

            if (bo.GetCatalog<SocialCommunicationLayer>(ContactFieldIds.SocCommLayer) != SocialCommunicationLayer.Loop)
            {
                return;
            }

            // Text and subject are read only after the Loop check, so non-Loop records skip these
            // reads; the request below needs both.
            if (!bo.IsSet(ContactFieldIds.Text))
            {
                bo.Read(ContactFieldIds.Text);
            }

            if (!bo.IsSet(ContactFieldIds.Subject))
            {
                bo.Read(ContactFieldIds.Subject);
            }

            var service = Session.Current.Get<ISocialService>();

            // Parent record
            var owningBo = bo.GetLinkedBusinessObject(KnowledgeBaseLink) ?? bo.GetLinkedBusinessObject(IdeaLink);

            if (owningBo == null)
            {
                eventArgs.ControlFlow = EventControlFlow.Cancel;
                return;
            }

            // Unlike the create request, no LinkRecordId is sent; the parent only supplies
            // InfoAreaScope.
            var request = new SocialResponseRequest
            {
                RecordId = bo.Uid.RecordId.ToInt64().ToString(CultureInfo.InvariantCulture),
                InfoAreaScope = owningBo.Uid.InfoAreaId,
                Title = bo.Get(ContactFieldIds.Subject),
                Text = bo.Get(ContactFieldIds.Text),
                PostType = ((int)bo.GetCatalog<SocialActivityType>(ContactFieldIds.SocType)).ToString(CultureInfo.InvariantCulture)
            };

            var response = service.UpdateChildPost(request);

            // The URL is set on the object before the update proceeds; there is no separate Update
            // call as in the create handler.
            if (response != null)
            {
                bo.Set(ContactFieldIds.Url, response.Url);
            }

            eventArgs.ControlFlow = response == null ? EventControlFlow.Cancel : EventControlFlow.Continue;
        }

        /// <summary />
        public static void IdeaPreUpdateEventHandler(object sender, UpdateEventArgs eventArgs)
        {
            var bo = eventArgs.BusinessObject;

            // Only updates that set the stage field are forwarded; the service is asked to move
            // the post, and a false result cancels the update.
            if (!bo.IsSet(IdeaStageFieldId))
            {
                return;
            }

            if (!bo.IsSet(IdeaSocCommLayerFieldId))
            {
                bo.Read(IdeaSocCommLayerFieldId);
            }

            if (bo.GetCatalog<SocialCommunicationLayer>(IdeaSocCommLayerFieldId) != SocialCommunicationLayer.Loop)
            {
                return;
            }

            ISocialService service = Session.Current.Get<ISocialService>();
            eventArgs.ControlFlow = service.MovePostToStage(bo) ? EventControlFlow.Continue : EventControlFlow.Cancel;
        }

        /// <summary />
        public static void ProblemResolutionPreUpdateEventHandler(object sender, UpdateEventArgs eventArgs)
        {
            var bo = eventArgs.BusinessObject;

            // Same flow as the idea handler, using the problem-resolution field ids.
            if (!bo.IsSet(ProblemResolutionStageFieldId))
            {
                return;
            }

            if (!bo.IsSet(ProblemResolutionSocCommLayerFieldId))
            {
                bo.Read(ProblemResolutionSocCommLayerFieldId);
            }

            if (bo.GetCatalog<SocialCommunicationLayer>(ProblemResolutionSocCommLayerFieldId) != SocialCommunicationLayer.Loop)
            {
                return;
            }

            ISocialService service = Session.Current.Get<ISocialService>();
            eventArgs.ControlFlow = service.MovePostToStage(bo) ? EventControlFlow.Continue : EventControlFlow.Cancel;
        }
    }
}
