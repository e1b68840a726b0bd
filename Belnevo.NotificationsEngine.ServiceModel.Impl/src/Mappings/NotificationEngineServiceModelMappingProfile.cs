/*
 * Defines the AutoMapper conversions between this service layer's request/response DTOs and the
 * engine's domain and entity types, in both directions where the channel needs them. The two enum
 * conversions are written by hand so that values are matched case by case, and anything else
 * throws. The remaining maps use AutoMapper's default matching of members by name.
 */
namespace Belnevo.NotificationsEngine.ServiceModel.Impl.Mappings
{
    using global::AutoMapper;

    using Belnevo.NotificationsEngine.EntityModel;
    using Belnevo.NotificationsEngine.DomainModel;

    public class NotificationEngineServiceModelMappingProfile : Profile
    {
        public NotificationEngineServiceModelMappingProfile()
        {
            // Maps each known option to the entity value with the same name and throws
            // NotifyOnOptionEnumerationException for any other value. The map is not done by
            // numeric cast, so a value outside the two cases can never pass through silently.
            base.CreateMap<NotifyOnOptions, NotifyOnOptionEnumeration>().ConvertUsing((source, destination) =>
            {
                if (source == NotifyOnOptions.EveryChange) return NotifyOnOptionEnumeration.EveryChange;
                else if (source == NotifyOnOptions.ChangeOnSpecificField) return NotifyOnOptionEnumeration.ChangeOnSpecificField;
                else throw new NotifyOnOptionEnumerationException(source, $"NotifyOnOption is not recognized : {source}.");
            });
            
            // This is the reverse conversion, with the same two cases and the same exception for
            // any other value.
            base.CreateMap<NotifyOnOptionEnumeration, NotifyOnOptions>().ConvertUsing((source, destination) => {
                if (source == NotifyOnOptionEnumeration.EveryChange) return NotifyOnOptions.EveryChange;
                else if (source == NotifyOnOptionEnumeration.ChangeOnSpecificField) return NotifyOnOptions.ChangeOnSpecificField;
                else throw new NotifyOnOptionEnumerationException(source, $"NotifyOnOption is not recognized : {source}.");
            });

            // These are one-way maps. Entity and domain interfaces map out to DTOs, and only
            // FieldDefinitionDto and FieldChangeDto map back in.
            base.CreateMap<IWatchlistSubscription, WatchlistSubscriptionDto>();
            base.CreateMap<IFieldDefinition, FieldDefinitionDto>();
            base.CreateMap<FieldDefinitionDto, FieldDefinition>();
            base.CreateMap<FieldChangeDto, FieldChange>();
            base.CreateMap<IChangeNotification, ChangeNotificationDto>();
            base.CreateMap<IFieldChange, FieldChangeDto>();
            base.CreateMap<IEmailMessage, EmailMessageDto>();
                    
        }
    }
}
