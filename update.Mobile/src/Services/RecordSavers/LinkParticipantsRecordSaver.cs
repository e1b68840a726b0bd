/*
 * Record saver for participant data that writes links only after the record itself is saved, using
 * the saved record's uid.
 */
namespace update.Mobile.Services.RecordSavers
{
    using System;

    using update.Lib.Contracts;
    using update.Mobile.Extensions;
    using update.Mobile.Models;
    using update.Mobile.Models.Expand;

    [Export(Name = "Mobile/RecordSaver/LinkParticipants")]
    internal class LinkParticipantsRecordSaver : IRecordSaver
    {
        public Type ModelType
        {
            get { return typeof(ParticipantsSave); }
        }

        /// <summary>
        /// Nothing needs preparing before the record is written.
        /// </summary>
        public void PreSave(IRecordSaverContext context, ISaveModel model)
        {
        }

        /// <summary>
        /// Runs after the save so that the business object's uid is available for the participant
        /// links.
        /// </summary>
        public void PostSave(IRecordSaverContext context, ISaveModel model)
        {
            context.Get<IMeetingsService>().SaveLinkParticipants(context.BusinessObject.Uid, (ParticipantsSave)model);
        }
    }
}
