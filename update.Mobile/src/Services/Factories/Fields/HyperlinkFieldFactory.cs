/*
 * Handles fields that render as links: fields read through a non-root alias, and blob or char
 * fields marked as external paths or carrying the external-hyperlink attribute. Editing and
 * display use text templates, with a telephone template when the field function starts with
 * "Telephone". As a selector factory it adds no editor action. Its display action navigates to a
 * linked record when one applies, and otherwise opens the field text as a URL in a blank target.
 */
using System.Collections.Generic;
using System.Linq;

using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Mobile.Lib;
using update.Mobile.Models;
using Field = update.Mobile.Models.Field;

namespace update.Mobile.Services.Factories.Fields
{
    internal class HyperlinkFieldFactory : IFieldFactory, ISelectorFactory
    {
        public bool UseFor(IFieldFactoryContext context, FieldDescriptor descriptor)
        {
            // Any field from a non-root alias qualifies regardless of data type, matching the
            // record link built in CreateDisplaySelector.
            if (descriptor.FieldInfo != null && descriptor.FieldInfo.Alias != AliasNames.RootAlias)
                return true;

            if (descriptor.Field.DataType == FieldDataType.Blob || descriptor.Field.DataType == FieldDataType.Char)
            {
                // Without the schema Externalpath flag, the field qualifies only if its field info
                // lists the ExternalHyperlink attribute; with no attribute list it is rejected.
                if (!descriptor.Field.Attributes.HasFlag(Crm.Contracts.Schema.FieldAttributes.Externalpath))
                {
                    if (descriptor.FieldInfo?.Attributes != null)
                        return descriptor.FieldInfo.Attributes.Any(a => a.AttributeId == FieldAttributeId.ExternalHyperlink);
                    return false;
                }

                return true;
            }
            return false;
        }

        public object CreateEditorValue(IFieldFactoryContext context, FieldDescriptor descriptor)
        {
            return descriptor.Value;
        }

        public Field CreateEditor(IFieldFactoryContext context, FieldDescriptor descriptor, bool isNewMode, bool isLinked = false)
        {
            return FieldsFactory.CreateField((string)CreateEditorValue(context, descriptor), !descriptor.IsSet || !isNewMode, descriptor, FieldTemplateNames.TextField, isLinked: isLinked);
        }

        public Field CreateDisplay(IFieldFactoryContext context, FieldDescriptor descriptor, bool isLinked = false)
        {
            if (descriptor.FieldInfo != null && descriptor.FieldInfo.Function.StartsWith("Telephone"))
            {
                return FieldsFactory.CreateField((string)CreateEditorValue(context, descriptor), descriptor, FieldTemplateNames.TelephoneField, isLinked: isLinked);
            }

            return FieldsFactory.CreateField((string)CreateEditorValue(context, descriptor), descriptor, FieldTemplateNames.TextField, isLinked: isLinked);
        }

        public Field CreateHidden(IFieldFactoryContext context, FieldDescriptor descriptor)
        {
            object value = CreateEditorValue(context, descriptor);
            return FieldsFactory.CreateField(value?.ToString(), descriptor, FieldTemplateNames.HiddenField);
        }

        public ActionItem CreateEditorSelector(IFieldFactoryContext context, FieldDescriptor descriptor)
        {
            return null;
        }

        public ActionItem CreateDisplaySelector(IFieldFactoryContext context, FieldDescriptor descriptor)
        {
            // Order matters. A non-root alias field links to the business object it was read from,
            // and a field with a schema link links to the record it references. Only otherwise is
            // the text treated as a URL.
            if (descriptor.FieldInfo != null && descriptor.FieldInfo.Alias != AliasNames.RootAlias)
            {
                // A missing business object gives RecordUid.Invalid, for which CreateRecordLink
                // returns null.
                var recordUid = descriptor.BusinessObject?.Uid ?? RecordUid.Invalid;
                return CreateRecordLink(context, recordUid);
            }

            if (descriptor.Field.Link != null)
            {
                RecordUid recordUid = descriptor.BusinessObject.GetLinkRecordUid(descriptor.Field.FieldId);
                return CreateRecordLink(context, recordUid);
            }

            return CreateHyperlink(descriptor.Value);
        }

        private static ActionItem CreateRecordLink(IFieldFactoryContext context, RecordUid uid)
        {
            // Builds an arrow action using the record's default select action; invalid uids yield
            // null instead.
            if (!uid.IsValid) return null;
            UrlAction selectAction = BusinessObjects.GetDefaultSelectAction(context.Services, uid);
            return new ActionItem()
            {
                Image = "circle-arrow-right",
                Action = selectAction
            };
        }

        private static ActionItem CreateHyperlink(string url)
        {
            // Blank or whitespace text yields null, so the field gets no globe action. Otherwise
            // the text is passed unchanged as the URL, together with a blank target.
            if (string.IsNullOrWhiteSpace(url))
                return null;

            return new ActionItem
            {
                Image = "globe",
                Action = new UrlAction
                {
                    Url = UrlActions.OpenUrl,
                    Arguments = new List<UrlActionArgument>
                    {
                        new UrlActionArgument(UrlActionArgumentNames.Url, url),
                        new UrlActionArgument(UrlActionArgumentNames.Target, UrlActionArgumentValues.Blank)
                    }
                }
            };
        }
    }
}
