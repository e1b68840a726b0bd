/*
 * Writes languages as a languages array of elements, each holding its uid (code and number)
 * followed by only those flags, texts and parent number that are set. A null language writes
 * nothing, so null items in a sequence are skipped without leaving an empty element.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
    public static class LanguageExtensions
    {
        public static void Feed(this IEnumerable<Language> languages, IChannelWriter writer, string languageElementName = null)
        {
            writer.WriteArrayStart("languages");
            // The element name is passed on to each language; null falls back to "language".
            languages.ForEach(language => Feed(language, writer, languageElementName));
            writer.WriteArrayEnd();
        }

        public static void Feed(this Language language, IChannelWriter writer, string elementName = null)
        {
            if (language == null)
                return;

            writer.WriteElementStart(elementName ?? "language");
            Feed(language.Uid, writer, "uid");
            // False flags are left out, and so are null texts and a zero parentLanguageNo.
            writer.WriteIfTrue("isCatalogBaseLanguage", language.IsCatalogBaseLanguage);
            writer.WriteIfTrue("isCatalogLanguage", language.IsCatalogLanguage);
            writer.WriteIfNotNull("catalogText", language.CatalogText);
            writer.WriteIfNotNull("text", language.Text);
            writer.WriteIfNotZero("parentLanguageNo", language.ParentLanguageNo);
            writer.WriteElementEnd();
        }
        
        public static void Feed(this LanguageUid language, IChannelWriter writer, string elementName = null)
        {
            writer.WriteElementStart(elementName ?? "languageUid");
            // Code is written as its string form, while No is written as is.
            writer.Write("code", language.Code.ToString());
            writer.Write("no",   language.No);
            writer.WriteElementEnd();
        }
    }
}
