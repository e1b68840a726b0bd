/*
 * Builds form fields for date-typed fields. Editing uses the date template, while display and the
 * hidden field use the text and hidden templates. Each builder is fed the descriptor's stored
 * text.
 */
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Mobile.Models;
using Field = update.Mobile.Models.Field;

namespace update.Mobile.Services.Factories.Fields
{
	internal class DateFieldFactory : IFieldFactory
	{
		public bool UseFor(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			return descriptor.Field.DataType == FieldDataType.Date;
		}

		public object CreateEditorValue(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			// Returns the typed date read from the business object, whereas the builders here pass
			// descriptor.Value.
			return descriptor.BusinessObject.GetDate(descriptor.Field.FieldId);
		}

		public Field CreateEditor(IFieldFactoryContext context, FieldDescriptor descriptor, bool isNewMode, bool isLinked = false)
		{
			// The flag is false only when in new mode and a value is already set.
			return FieldsFactory.CreateField(descriptor.Value, !descriptor.IsSet || !isNewMode, descriptor, FieldTemplateNames.DateField, isLinked: isLinked);
		}

		public Field CreateDisplay(IFieldFactoryContext context, FieldDescriptor descriptor, bool isLinked = false)
		{
			return FieldsFactory.CreateField(descriptor.Value, descriptor, FieldTemplateNames.TextField, isLinked: isLinked);
		}

		public Field CreateHidden(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			return FieldsFactory.CreateField(descriptor.Value, descriptor, FieldTemplateNames.HiddenField);
		}
	}
}
