/*
 * Resolves a record saver by prefixing "Mobile/RecordSaver/" to the type, so "Participants"
 * returns the ParticipantsRecordSaver export.
 */
namespace update.Mobile.Services.RecordSavers
{
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;

    public static class RecordSaver
    {
        [NotNull]
        public static IRecordSaver Get(IServiceLocator services, string type)
        {
            return services.Get<IRecordSaver>("Mobile/RecordSaver/" + type);
        }
    }
}
