using update.Mobile.Models;

namespace update.Mobile.Services.Factories.Fields
{
    /// <summary>
    /// Builds the editor, display and hidden fields for one kind of field descriptor; UseFor
    /// chooses the factory.
    /// </summary>
    interface IFieldFactory
    {
        /// <summary>
        /// Determines whether this factory handles the specified field descriptor.
        /// </summary>
        bool UseFor(IFieldFactoryContext context, FieldDescriptor descriptor);

        /// <summary>
        /// Creates a value for an editor of the specified field descriptor.
        /// </summary>
        object CreateEditorValue(IFieldFactoryContext context, FieldDescriptor descriptor);

        /// <summary>
        /// Creates an editor for a specified field descriptor.
        /// </summary>
        /// <param name="descriptor">A descriptor for which an editor is created.</param>
        /// <param name="isNewMode">Describes whether the form is shown in adding mode.</param>
        /// <param name="isLinked">Indicates whether the record is linked to a parent record which is currently being shown.</param>
        /// <returns>An instance of <see cref="Field"/> class or <c>null</c> if the descriptor cannot be represented with a valid field.</returns>
        Field CreateEditor(IFieldFactoryContext context, FieldDescriptor descriptor, bool isNewMode, bool isLinked = false);
        
        /// <summary>
        /// Creates a display for a specified field descriptor.
        /// </summary>
        /// <param name="descriptor">A descriptor for which a display is created.</param>
        /// <param name="isLinked">Indicates whether the record is linked to a parent record which is currently being shown.</param>
        /// <returns>An instance of <see cref="Field"/> class or <c>null</c> if the descriptor cannot be represented with a valid field.</returns>
        Field CreateDisplay(IFieldFactoryContext context, FieldDescriptor descriptor, bool isLinked = false);

        /// <summary>
        /// Creates a hidden for a specified field descriptor.
        /// </summary>
        /// <param name="descriptor">A descriptor for which a hidden is created.</param>
        /// <returns>An instance of <see cref="Field"/> class or <c>null</c> if the descriptor cannot be represented with a valid field.</returns>
        Field CreateHidden(IFieldFactoryContext context, FieldDescriptor descriptor);
    }
}
