/*
 * Record saver for participant data in two phases: the meetings service prepares participants on
 * the business object before it is saved and updates them by the saved record's uid afterwards.
 */
namespace update.Mobile.Services.RecordSavers
{
    using System;

    using update.Lib.Contracts;
    using update.Mobile.Extensions;
    using update.Mobile.Models;
    using update.Mobile.Models.Expand;

    [Export(Name = "Mobile/RecordSaver/Participants")]
    internal class ParticipantsRecordSaver : IRecordSaver
    {
        public Type ModelType
        {
            get { return typeof(ParticipantsSave); }
        }

        /// <summary>
        /// Runs before the save and works on the business object itself, so the prepared
        /// participants can be written with it.
        /// </summary>
        public void PreSave(IRecordSaverContext context, ISaveModel model)
        {
            context.Get<IMeetingsService>().PrepareRepParticipants(context.BusinessObject, (ParticipantsSave)model);
        }

        /// <summary>
        /// Runs after the save because it needs the saved record's uid.
        /// </summary>
        public void PostSave(IRecordSaverContext context, ISaveModel model)
        {
            context.Get<IMeetingsService>().UpdateRepParticipants(context.BusinessObject.Uid, (ParticipantsSave)model);
        }
    }
}
