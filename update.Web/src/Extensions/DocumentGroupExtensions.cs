/*
 * Writes document groups and their documents to a channel writer as nested elements and arrays.
 * The collection overload opens one array and feeds each group. Each group feeds its documents,
 * and each document feeds its per-language format names and field ids. Element names fall back to
 * fixed strings when no namespace is passed.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Web.Extensions;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
    public static class DocumentGroupExtensions
    {
        public static void Feed(this IEnumerable<DocumentGroup> documentGroups, IChannelWriter writer)
        {
            // Passing null makes the array name fall back to "documentGroups".
            Feed(documentGroups, writer, null);
        }

        public static void Feed(this IEnumerable<DocumentGroup> documentGroups, IChannelWriter writer, string @namespace)
        {
            writer.WriteArrayStart(@namespace ?? "documentGroups");
            // A null collection still produces an empty array rather than leaving the array out.
            if (documentGroups != null)
            {
                foreach (DocumentGroup documentGroup in documentGroups)
                {
                    // Passing null gives each group the default element name "documentGroup".
                    documentGroup.Feed(writer, null);
                }
            }
            writer.WriteArrayEnd();
        }

        public static void Feed(this DocumentGroup documentGroup, IChannelWriter writer, string @namespace)
        {
            writer.WriteElementStart(@namespace ?? "documentGroup");

            writer.Write("unitId", documentGroup.UnitId);
            writer.Write("name", documentGroup.Name);
            writer.Write("infoAreaId", documentGroup.InfoAreaId);

            // The documents array is left out when Documents is null, whereas fieldIds below is
            // always written.
            if (documentGroup.Documents != null)
            {
                writer.WriteArrayStart("documents");

                foreach (Document document in documentGroup.Documents)
                {
                    document.Feed(writer);
                }
                
                writer.WriteArrayEnd();
            }
            

            writer.WriteElementEnd();
        }

        public static void Feed(this DocumentLanguageFormatNames format, IChannelWriter writer)
        {
            writer.WriteElementStart("format");

            // The language is written as the text from ToString, not as a number.
            writer.Write("crmLanguage", format.CrmLanguage.ToString());
            writer.Write("crmFormatName", format.CrmFormatName);

            writer.WriteElementEnd();
        }

        public static void Feed(this Document document, IChannelWriter writer)
        {
            writer.WriteElementStart("document");

            writer.Write("nr", document.Nr);
            writer.WriteIfNotNull("label", document.Label);
            writer.Write("name", document.Name);

            // Per-language format names take precedence. The single CrmFormatName is written only
            // when that array is null or empty, with warning 618 for the obsolete member
            // suppressed around it.
            if (document.LanguageFormatNames != null && document.LanguageFormatNames.Length > 0)
            {
                writer.WriteArrayStart("languageFormatNames");
                
                foreach (DocumentLanguageFormatNames format in document.LanguageFormatNames)
                {
                    format.Feed(writer);
                }

                writer.WriteArrayEnd();
            }
            else
            {
                #pragma warning disable 618
                writer.Write("crmFormatName", document.CrmFormatName);
                #pragma warning restore 618
            }

            // fieldIds is always present and is empty when FieldIds is null.
            writer.WriteArrayStart("fieldIds");
            
            if (document.FieldIds != null)
            {
                foreach (int fieldId in document.FieldIds)
                {
                    writer.Write(fieldId);
                }
            }
            
            writer.WriteArrayEnd();

            writer.WriteElementEnd();
        }
    }
}
