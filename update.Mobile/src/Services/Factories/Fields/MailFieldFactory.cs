/*
 * Fields are claimed through the schema flag or the configured Mail attribute, and are edited and
 * shown as plain text. The mail behaviour comes only from CreateDisplaySelector, which wraps a
 * non-blank value in a mailto URL for the OpenUrl action. CreateEditorSelector returns nothing, so
 * the envelope appears only on display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
    /// <summary>
    /// Claims single-line text fields that hold e-mail addresses, and on display turns the value
    /// into a mailto action.
    /// </summary>
    internal class MailFieldFactory : IFieldFactory, ISelectorFactory
    {
        public bool UseFor(IFieldFactoryContext context, FieldDescriptor descriptor)
        {
            if (descriptor.Field.DataType == FieldDataType.Char)
            {
                // A Char field qualifies through the MaskSingleLine schema flag or a Mail
                // attribute in the field configuration; other data types never qualify.
                if (!descriptor.Field.Attributes.HasFlag(Crm.Contracts.Schema.FieldAttributes.MaskSingleLine))
                {
                    if (descriptor.FieldInfo?.Attributes != null)
                        return descriptor.FieldInfo.Attributes.Any(a => a.AttributeId == FieldAttributeId.Mail);
                    // If there is no field configuration or it has no attributes, nothing else can
                    // qualify the field, so later factories get to handle it.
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
            // The second argument is false only for an unset field on a new record; for example,
            // IsSet false with isNewMode true gives false, while any set field gives true.
            return FieldsFactory.CreateField((string)CreateEditorValue(context, descriptor), !descriptor.IsSet || !isNewMode, descriptor, FieldTemplateNames.TextField, isLinked: isLinked);
        }

        public Field CreateDisplay(IFieldFactoryContext context, FieldDescriptor descriptor, bool isLinked = false)
        {
            // The display keeps the plain text template because the tap action is attached
            // separately by CreateDisplaySelector.
            return FieldsFactory.CreateField((string)CreateEditorValue(context, descriptor), descriptor, FieldTemplateNames.TextField, isLinked: isLinked);
        }

        public Field CreateHidden(IFieldFactoryContext context, FieldDescriptor descriptor)
        {
            // A null value is passed on as null rather than converted with ToString.
            return FieldsFactory.CreateField(CreateEditorValue(context, descriptor)?.ToString(), descriptor, FieldTemplateNames.HiddenField);
        }

        public ActionItem CreateEditorSelector(IFieldFactoryContext context, FieldDescriptor descriptor)
        {
            // Editing offers no selector, so there is no envelope action while the value is being
            // changed.
            return null;
        }

        public ActionItem CreateDisplaySelector(IFieldFactoryContext context, FieldDescriptor descriptor)
        {
            // Blank addresses get no envelope action.
            if (string.IsNullOrWhiteSpace(descriptor.Value)) return null;

            // The stored value is placed unchanged after the mailto: scheme, and the invariant
            // culture keeps the formatting independent of the device locale.
            string mailUrl = string.Format(CultureInfo.InvariantCulture, "mailto:{0}", descriptor.Value);

            // This action passes only the URL argument, with no Target argument.
            return new ActionItem()
            {
                Image = "envelope",
                Action = new UrlAction()
                {
                    Url = UrlActions.OpenUrl,
                    Arguments = new List<UrlActionArgument>
                    {
						new UrlActionArgument(UrlActionArgumentNames.Url, mailUrl)
                    },
                }
            };
        }
    }
}
