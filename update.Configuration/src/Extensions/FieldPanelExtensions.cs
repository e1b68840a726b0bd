using System.Linq;
using update.Configuration.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Extensions
{
    /// <summary>Defines extension methods to simplify handling of <see cref="FieldPanel" /> object instances.</summary>
    public static class FieldPanelExtensions
    {
        /// <summary>Sets the value with the specified key.</summary>
        /// <param name="panel">The panel.</param>
        /// <param name="key">The attribute key.</param>
        /// <param name="value">The attribute value.</param>
        /// <returns>The attribute containing the updated value.</returns>
        [NotNull]
        public static FieldPanelAttribute SetAttribute(this FieldPanel panel, string key, string value)
        {
            // create attribute instance
            var attribute = new FieldPanelAttribute
            {
                Key = key,
                Value = value
            };

            // determine whether array is initialized
            if (panel.Attributes == null)
            {
                // initialize array with single item
                panel.Attributes = new[] { attribute };
            }
            else
            {
                // check whether the existing attribute exists
                var existingAttribute = panel.Attributes.FirstOrDefault(a => string.CompareOrdinal(a.Key, key) == 0);
                // Keys match ordinally and case-sensitively, so "Width" and "width" are kept as
                // two separate attributes.
                if (existingAttribute != null)
                {
                    // The existing instance is updated in place, so callers holding a reference to
                    // it see the new value.
                    existingAttribute.Value = value;

                    // return existing attribute
                    attribute = existingAttribute;
                }
                else
                {
                    // The array is rebuilt rather than resized, so a new key always appends at the
                    // end and keeps the existing order.
                    panel.Attributes = panel.Attributes.Concat(new[] { attribute }).ToArray();
                }
            }

            // The result is never null; it is either the updated existing attribute or the newly
            // added one.
            return attribute;
        }

        /// <summary>Gets the value with the specified key, if found.</summary>
        /// <param name="panel">The panel.</param>
        /// <param name="key">The attribute key.</param>
        /// <returns>The attribute, if found; otherwise, <see langword="null" />.</returns>
        [CanBeNull]
        public static FieldPanelAttribute GetAttributeOrDefault(this FieldPanel panel, string key)
        {
            // Null is tolerated here, unlike SetAttribute, which dereferences the panel directly.
            if (panel == null || panel.Attributes == null)
                return null;

            return panel.Attributes.FirstOrDefault(a => string.CompareOrdinal(a.Key, key) == 0);
        }
    }
}
