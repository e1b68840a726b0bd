/*
 * Maps a format name to a delegate that renders a business object's field as text. Three built-in
 * formatters sit in a case-insensitive dictionary. Any other name is looked up once through the
 * service locator as "FieldValueFormatters/<name>". A found service's Format method is then cached
 * in the same dictionary, so later calls skip the locator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Collections;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;

namespace update.Crm.Extensions {
    public static class FieldValueFormatters {
        [CanBeNull]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "services", Justification = "Someday we might use the service locator to discover the formatters.")]
        public static FieldValueFormatter Get(IServiceLocator services, string format) {
            FieldValueFormatter fieldValueFormatter;
            // Lookup ignores case, so "Kilo" finds the "kilo" formatter.
            if (_formatters.TryGetValue(format, out fieldValueFormatter)) {
                return fieldValueFormatter;
            }
            var serviceId = (ServiceId)("FieldValueFormatters/" + format);
            var formatterService = services.TryCreate<IFieldValueFormatter>(serviceId);
            // An unknown name is not cached, so every later call with it asks the service locator
            // again.
            if (formatterService == null) {
                return null;
            }
            // The formatter is stored under the name exactly as the caller passed it.
            fieldValueFormatter = _formatters[format] = new FieldValueFormatter(formatterService.Format);
            return fieldValueFormatter;
        }

        private static string LabelFormatter(IBusinessObject bo, int fieldId) {
            return bo.InfoArea.Schema[fieldId].Label;
        }

        /// <summary>
        /// Yields the field's label when the value is true, otherwise an empty string.
        /// </summary>
        private static string BoolFormatter(IBusinessObject bo, int fieldId) {
            var value = bo.GetBoolean(fieldId);
            if (value) {
                return bo.InfoArea.Schema[fieldId].Label;
            }
            return String.Empty;
        }

        /// <summary>
        /// Returns null for non-numeric fields and values below 1000. Other values are rounded to
        /// whole thousands with Math.Round's default to-even rule: 1499 gives "1k", 2500 gives
        /// "2k", 3500 gives "4k".
        /// </summary>
        private static string KiloFormatter(IBusinessObject bo, int fieldId) {
            if (!bo.InfoArea.Schema[fieldId].IsNumeric()) {
                return null;
            }
            var value = bo.GetDouble(fieldId);
            if (value < 1000) {
                return null;
            }
            var kilo = (long)Math.Round(value / 1000);
            return System.String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0}k", kilo);
        }
        /// <summary>
        /// The keys are compared case-insensitively, and each value is a method group converted to
        /// FieldValueFormatter.
        /// </summary>
        private static readonly IDictionary<string, FieldValueFormatter> _formatters = new LockedDictionary<string, FieldValueFormatter>(
            new Dictionary<string, FieldValueFormatter>(StringComparer.OrdinalIgnoreCase) {
                { "kilo", KiloFormatter },
                { "label", LabelFormatter },
                { "bool", BoolFormatter }
            });
    }
}
