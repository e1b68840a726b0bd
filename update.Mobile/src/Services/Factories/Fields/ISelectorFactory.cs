/*
 * Creates selector action items for a field descriptor, with separate variants for editor and
 * display forms.
 */
using update.Mobile.Models;

namespace update.Mobile.Services.Factories.Fields
{
    interface ISelectorFactory
    {
        ActionItem CreateEditorSelector(IFieldFactoryContext context, FieldDescriptor descriptor);

        ActionItem CreateDisplaySelector(IFieldFactoryContext context, FieldDescriptor descriptor);
    }
}
