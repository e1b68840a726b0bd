/*
 * Handles rep fields that are not participants fields. The editor value pairs the stored numeric
 * rep id, 0 when missing, with the display text; the display field is plain text and the hidden
 * field holds the raw stored value. The editor selector opens a "reps/search" popup that reads
 * from the schema attribute bits whether reps, groups or resources are selectable, and takes its
 * row limit from web configuration.
 */
using update.Crm;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Configuration.Extensions;
using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Models.Fields;
using update.Mobile.Models.Reps;

namespace update.Mobile.Services.Factories.Fields {
    internal class RepFieldFactory : IFieldFactory, ISelectorFactory {
        /// <summary>
        /// Bit flags in the schema field's Attributes; each enables one kind of selectable entry.
        /// </summary>
        const int SelectableRepFieldAttribute = 0x2000000;
        const int SelectableGroupFieldAttribute = 0x4000000;
        const int SelectableResourceFieldAttribute = 0x8000000;

        /// <summary>
        /// Defaults allow reps only, single selection; CreateEditorSelector overwrites all three
        /// kind flags from the attribute bits.
        /// </summary>
        protected class ActionOptions {
            public string Image { get; set; }
            public string Text { get; set; }
            public bool MultiSelect { get; set; }

            public bool CanSelectReps { get; set; }
            public bool CanSelectGroups { get; set; }
            public bool CanSelectResources { get; set; }

            public ActionOptions() {
                MultiSelect = false;
                CanSelectReps = true;
                CanSelectGroups = false;
                CanSelectResources = false;
            }

        }
        /// <summary>
        /// RepFieldFactory comes before ParticipantsFieldFactory in the FieldsFactory list, so
        /// excluding participants fields here is what lets them reach that factory.
        /// </summary>
        public virtual bool UseFor(IFieldFactoryContext context, Models.FieldDescriptor descriptor) {
            return descriptor.Field.IsRepField() && !descriptor.Field.IsParticipantsField();
        }

        /// <summary>
        /// Dereferences BusinessObject, so it needs a descriptor built with a business object.
        /// </summary>
        public virtual object CreateEditorValue(IFieldFactoryContext context, Models.FieldDescriptor descriptor) {
            return new RepValue {
                RepId = descriptor.BusinessObject.GetInt32(descriptor.Field.FieldId, 0),
                Text = descriptor.Value,
            };
        }

        /// <summary>
        /// EmitAsOriginalValue is false only for a new record whose field already has a value;
        /// isNewMode true with IsSet true gives false, while editing an existing record always
        /// gives true.
        /// </summary>
        public virtual Models.Field CreateEditor(IFieldFactoryContext context, Models.FieldDescriptor descriptor, bool isNewMode, bool isLinked = false) {
            return FieldsFactory.CreateField(
                (RepValue)CreateEditorValue(context, descriptor),
                !descriptor.IsSet || !isNewMode,
                descriptor,
                "RepField",
                isLinked: isLinked
            );
        }

        public virtual Models.Field CreateDisplay(IFieldFactoryContext context, Models.FieldDescriptor descriptor, bool isLinked = false) {
            return FieldsFactory.CreateField(
                descriptor.Value,
                descriptor,
                "TextField",
                isLinked: isLinked
            );
        }

        public virtual Models.Field CreateHidden(IFieldFactoryContext context, Models.FieldDescriptor descriptor) {
            return FieldsFactory.CreateField(
                descriptor.BusinessObject.Get(descriptor.Field.FieldId),
                descriptor,
                "HiddenField",
                isLinked: false
            );
        }

        /// <summary>
        /// With no flag bits set, all three kinds are off, including reps; Attributes of 0x6000000
        /// allow groups and resources.
        /// </summary>
        public virtual Models.ActionItem CreateEditorSelector(IFieldFactoryContext context, Models.FieldDescriptor descriptor) {
            var options = new ActionOptions {
                Image = "search",
                Text = "Select Rep (TODO! Localize)",
                CanSelectReps = ((int)descriptor.Field.Attributes & SelectableRepFieldAttribute) != 0,
                CanSelectGroups = ((int)descriptor.Field.Attributes & SelectableGroupFieldAttribute) != 0,
                CanSelectResources = ((int)descriptor.Field.Attributes & SelectableResourceFieldAttribute) != 0
            };

            return ConstructActionItem(context.Services, options);
        }

        /// <summary>
        /// Returns null, so for display only a button configured on the field can provide a
        /// selector.
        /// </summary>
        public virtual Models.ActionItem CreateDisplaySelector(IFieldFactoryContext context, Models.FieldDescriptor descriptor) {
            return null;
        }

        protected static Models.ActionItem ConstructActionItem(IServiceLocator services, ActionOptions options) {
            // The result limit comes from the "Rep.MaxResultsMobile" web config value, 5 when it
            // is not set.
            var rows = services.Get<update.Configuration.Contracts.IConfigurationSession>().Configuration.GetWebConfigValue("Rep.MaxResultsMobile", 5);

            var repsOptions = new RepsOptions {
                MaxRows = rows,
                CanSelectReps = options.CanSelectReps,
                CanSelectResources = options.CanSelectResources,
                CanSelectGroups = options.CanSelectGroups,
                MultiSelect = options.MultiSelect,
            };

            var action = repsOptions.ToAction(@"reps/search");
            // Opens the search as a popup instead of navigating away from the editor.
            action.Target = "_popup";
            return new Models.ActionItem {
                Image = options.Image,
                Text = options.Text,
                Action = action,
            };
        }
    }
}
