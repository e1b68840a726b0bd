/*
 * Builds the participants field. CreateEditorValue assembles one ParticipantsFieldValue from
 * several parts: the stored participant ids, the participant views the meetings service builds
 * from them, the mandatory rep id, the current user's rep id and a field group name from the
 * panel. Editor and display both render that same value with the participants template. The editor
 * selector comes from the base rep factory, configured for multi-select including groups and
 * resources.
 */
using System.Collections.Generic;
using System.Linq;

using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Mobile.Models;
using update.Mobile.Models.Fields;
using update.Mobile.Models.Meetings;
using Field = update.Mobile.Models.Field;

namespace update.Mobile.Services.Factories.Fields
{
	internal class ParticipantsFieldFactory : RepFieldFactory
	{
		public override bool UseFor(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			return descriptor.Field.IsParticipantsField();
		}

		public override object CreateEditorValue(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			IBusinessObject contact = descriptor.BusinessObject;
			// The field holds the participant ids as one string, which is handed unchanged to the
			// meetings service and to the returned value.
			string participantIds = contact.Get(descriptor.Field.FieldId);

			// The mandatory rep id is resolved before the participants are built because
			// CreateRepParticipants takes it as input.
			int mandatoryRepFieldId = GetMandatoryRepFieldId(contact.InfoArea.Schema);
			int mandatoryRepId = GetMandatoryRepId(contact, mandatoryRepFieldId);

			IMeetingsService meetingsService = context.Services.Get<IMeetingsService>();
			List<MeetingParticipantView> participants =
				meetingsService.CreateRepParticipants(contact.Uid, participantIds, mandatoryRepId).ToList();

			// The group name is null when the panel has no ParticipantsFieldGroupName attribute.
			FieldPanelAttribute currentFieldGroupAttribute = descriptor.FieldPanel.GetAttributeOrDefault("ParticipantsFieldGroupName");
			string currentFieldGroupName = currentFieldGroupAttribute != null ? currentFieldGroupAttribute.Value : null;

			FieldInfo fieldInfo = descriptor.FieldInfo;
			// DependsOn names the rep field under the same alias. It is null without field info,
			// or when that field is not found in the context.
			FieldDescriptor mandatoryRepField = fieldInfo != null ? context.GetFieldOrDefault(fieldInfo.Alias, mandatoryRepFieldId) : null;
			string parentFieldName = mandatoryRepField != null ? mandatoryRepField.Name : null;

			ICrmBaseSession session = context.Services.Get<ICrmBaseSession>();
			int currentRepId = session.User.RepId;

			return new ParticipantsFieldValue
			{
				ParentUid = contact.Uid,
				ParticipantIds = participantIds,
				Participants = participants,
				DependsOn = parentFieldName,
				MandatoryRepId = mandatoryRepId,
				CurrentRepId = currentRepId,
				FieldGroupName = currentFieldGroupName
			};
		}

		public override Field CreateEditor(IFieldFactoryContext context, FieldDescriptor descriptor, bool isNewMode, bool isLinked = false)
		{
			return FieldsFactory.CreateField((ParticipantsFieldValue)CreateEditorValue(context, descriptor), !descriptor.IsSet || !isNewMode, descriptor, FieldTemplateNames.ParticipantsField, isLinked: isLinked);
		}

		public override Field CreateDisplay(IFieldFactoryContext context, FieldDescriptor descriptor, bool isLinked = false)
		{
			return FieldsFactory.CreateField((ParticipantsFieldValue)CreateEditorValue(context, descriptor), descriptor, FieldTemplateNames.ParticipantsField, isLinked: isLinked);
		}

		public override ActionItem CreateEditorSelector(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
            var actionOptions = new ActionOptions
            {
                Image = Images.Plus,
                MultiSelect = true,
                CanSelectGroups = true,
                CanSelectResources = true
            };
            return ConstructActionItem(context.Services, actionOptions);
		}

		private static int GetMandatoryRepFieldId(IInfoAreaSchema infoAreaSchema)
		{
			string baseInfoAreaId = infoAreaSchema.BaseInfoAreaId();
			// Only info areas whose base id is MA or A1 have a mandatory rep field. For any other
			// info area, or when the RepId field is missing, the result is -1.
			if (baseInfoAreaId != "MA" && baseInfoAreaId != "A1") return -1;
			IFieldSchema repIdFieldSchema = infoAreaSchema.GetFieldOrDefault(FieldIds.RepId);
			return repIdFieldSchema?.FieldId ?? -1;
		}

		private static int GetMandatoryRepId(IBusinessObject bo, int fieldId)
		{
			// The field is requested through ReadNotSet before GetInt32 reads it, with 0 as the
			// fallback.
			bo.ReadNotSet(new[] { fieldId });
			return bo.GetInt32(fieldId, 0);
		}
	}
}
