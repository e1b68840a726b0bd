/*
 * Writes a LocaleSettings element built from a locale's date format, separators, optional date and
 * time flags, timezone name and number separators, and throws on a null locale.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;

namespace update.Crm.Xml
{
    public static class XmlWriterExtensions
    {
        public static void Write(this System.Xml.XmlWriter writer, LocaleSettings localeSettings)
        {
            if (localeSettings == null)
                throw new ArgumentNullException("localeSettings");

            writer.WriteStartElement("LocaleSettings");

            var format = string.Empty;
            // The year token is "YY" when SingleDigitYear is set and "YYYY" otherwise, and it is
            // placed by the date order. For example, Dmy with that flag gives "DD.MM.YY" and Ymd
            // without it gives "YYYY.MM.DD". Any other date format value leaves an empty
            // DateFormat element.
            var y = ((localeSettings.DateFormatFlags & DateFormatFlagsType.SingleDigitYear) != 0) ? "YY" : "YYYY";
            switch (localeSettings.DateFormat)
            {
                case DateFormatType.Dmy:
                    format = "DD.MM." + y;
                    break;
                case DateFormatType.Mdy:
                    format = "MM.DD." + y;
                    break;
                case DateFormatType.Ymd:
                    format = y + ".MM.DD";
                    break;
                case DateFormatType.Ydm:
                    format = y + ".DD.MM";
                    break;
            }
            writer.WriteElementString("DateFormat", format);
            writer.WriteElementString("DateSeparator", localeSettings.DateSeparator.ToString());
            // Flag elements are written only when some flag is set, using the enum's ToString
            // text.
            if (localeSettings.DateFormatFlags != DateFormatFlagsType.None)
            {
                writer.WriteElementString("DateFormatFlags", localeSettings.DateFormatFlags.ToString());
            }
            writer.WriteElementString("TimeSeparator", localeSettings.TimeSeparator.ToString());
            if (localeSettings.TimeFormatFlags != TimeFormatFlagsType.None)
            {
                writer.WriteElementString("TimeFormatFlags", localeSettings.TimeFormatFlags.ToString());
            }
            // The standard timezone name is written as it is, and the separators are written
            // through their own ToString.
            writer.WriteElementString("Timezone", localeSettings.TimezoneStandardName);
            writer.WriteElementString("ThousandSeparator", localeSettings.ThousandSeparator.ToString());
            writer.WriteElementString("DecimalSeparator", localeSettings.DecimalSeparator.ToString());
            writer.WriteEndElement();
        }
    }
}
