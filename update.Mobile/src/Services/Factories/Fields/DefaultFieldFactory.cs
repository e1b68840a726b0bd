/*
 * Fallback factory that renders any field as plain text. Editing, display and hidden fields all
 * take the descriptor's stored text as is.
 */
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Mobile.Models;
using Field = update.Mobile.Models.Field;

namespace update.Mobile.Services.Factories.Fields
{
	internal class DefaultFieldFactory : IFieldFactory
	{
		public bool UseFor(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			// Accepts every descriptor, including ones that more specific factories also accept.
			return true;
		}

		public object CreateEditorValue(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
			return descriptor.Value;
		}

		public Field CreateEditor(IFieldFactoryContext context, FieldDescriptor descriptor, bool isNewMode, bool isLinked = false)
        {
            // The cast relies on CreateEditorValue returning descriptor.Value unchanged. The flag
            // is false only when in new mode and the value is already set.
            return FieldsFactory.CreateField((string)CreateEditorValue(context, descriptor), !descriptor.IsSet || !isNewMode, descriptor, FieldTemplateNames.TextField, isLinked: isLinked);
        }

		public Field CreateDisplay(IFieldFactoryContext context, FieldDescriptor descriptor, bool isLinked = false)
		{
			return FieldsFactory.CreateField(descriptor.Value, descriptor, FieldTemplateNames.TextField, isLinked: isLinked);
		}

		public Field CreateHidden(IFieldFactoryContext context, FieldDescriptor descriptor)
		{
            // A null value is passed on as a null string.
            return FieldsFactory.CreateField(CreateEditorValue(context, descriptor)?.ToString(), descriptor, FieldTemplateNames.HiddenField);
		}
	}
}
