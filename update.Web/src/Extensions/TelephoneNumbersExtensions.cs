/*
 * Writes a telephone-number collection as one element ("telephoneNumbers" unless a name is given).
 * The element holds the owner uid if valid, an optional table caption and an items array with one
 * entry per number. Each number writes only its non-null parts.
 */
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Channels;
namespace update.Web.Extensions
{
    static class TelephoneNumbersExtensions
    {
        public static  void Feed(this TelephoneNumbersCollection telephoneNumbers, IChannelWriter writer, string elementName)
        {
            // A null name falls back to "telephoneNumbers", so callers can pass null for the
            // default.
            writer.WriteElementStart(elementName ?? "telephoneNumbers");
            telephoneNumbers.Uid.FeedIfValid(writer);
            if (telephoneNumbers.TableCaption != null)
                telephoneNumbers.TableCaption.Feed(writer);
            writer.WriteArrayStart("items");
            // An empty collection still writes an empty items array.
            foreach (var telephoneNumber in telephoneNumbers)
                telephoneNumber.Feed(writer);
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }

        public static void Feed(this TelephoneNumber telephoneNumber, IChannelWriter writer)
        {
            writer.WriteElementStart("telephoneNumber");
            // Each part is optional; a number with every part null writes an empty
            // "telephoneNumber" element.
            if (telephoneNumber.CountryCode != null)
                writer.Write("countryCode", telephoneNumber.CountryCode);
            if (telephoneNumber.AreaCode != null)
                writer.Write("areaCode", telephoneNumber.AreaCode);
            if (telephoneNumber.Number != null)
                writer.Write("number", telephoneNumber.Number);
            if (telephoneNumber.FieldId != null)
                writer.Write("fieldId", telephoneNumber.FieldId);
            if (telephoneNumber.FieldInfoAreaId != null)
                writer.Write("fieldInfoAreaId", telephoneNumber.FieldInfoAreaId);
            writer.WriteElementEnd();
        }
    }
}
