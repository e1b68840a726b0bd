/*
 * Builds mobile form fields for boolean CRM fields. The editor gets a true/false value, found by
 * comparing the stored text with the session type converter's true marker. Display shows the
 * stored text unchanged, and the hidden field carries the derived boolean as text.
 */
using System;

using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Extensions;
using update.Mobile.Models;
using Field = update.Mobile.Models.Field;

namespace update.Mobile.Services.Factories.Fields
{
    internal class BooleanFieldFactory : IFieldFactory
	{
		public bool UseFor(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			return descriptor.Field.DataType == FieldDataType.Boolean;
		}

		public object CreateEditorValue(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			var typeConverter = context.Services.Get<ICrmBaseSession>().TypeConverter;
			// An exact string match with the converter's true marker yields true; any other text,
			// including null or empty, yields false.
			return descriptor.Value == typeConverter.BooleanTrue.ToString();
		}

		public Field CreateEditor(IFieldFactoryContext context, FieldDescriptor descriptor, bool isNewMode, bool isLinked = false)
		{
			return FieldsFactory.CreateField((bool)CreateEditorValue(context, descriptor), !descriptor.IsSet || !isNewMode, descriptor, FieldTemplateNames.BooleanField, isLinked: isLinked);
        }

		public Field CreateDisplay(IFieldFactoryContext context, FieldDescriptor descriptor, bool isLinked = false)
		{
			return FieldsFactory.CreateField(descriptor.Value, descriptor, FieldTemplateNames.TextField, isLinked: isLinked);
        }

		public Field CreateHidden(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			// The hidden value is the bool's own ToString, so it is "True" or "False" rather than
			// the stored text.
			return FieldsFactory.CreateField(CreateEditorValue(context, descriptor).ToString(), descriptor, FieldTemplateNames.HiddenField);
        }
	}
}
