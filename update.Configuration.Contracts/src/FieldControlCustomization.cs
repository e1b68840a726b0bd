/*
 * Holds one customization for a field control: a panel name, a customization type and an untyped
 * value, set through the constructor or the properties.
 */
namespace update.Configuration.Contracts
{
    using System;

    public class FieldControlCustomization
    {
        public FieldControlCustomization()
        { }

        public FieldControlCustomization(string panelName, FieldControlCustomizationType type, object value)
        {
            this.PanelName = panelName;
            this.Type = type;
            this.Value = value;
        }

        public string PanelName { get; set; }
        
        public FieldControlCustomizationType Type { get; set; }
        
        /// <summary>
        /// Typed as object, so any value can be stored; nothing here checks it against Type.
        /// </summary>
        public object Value { get; set; }
    }
}
