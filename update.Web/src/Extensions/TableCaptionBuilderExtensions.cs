/*
 * Writes table caption results to a channel writer. The collection Feed opens an element named
 * tableCaptions or the given name, writes a moreRowsExist flag when set, then writes an items
 * array. Each item in that array goes through the item overloads, which all end in the
 * option-driven Feed. That method picks which parts of an item to write from
 * TableCaptionWriteOptions, falling back to default options and the element name tableCaption.
 */
using update.Configuration.Contracts;
using update.Configuration.Web.Extensions;
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Channels.DataContracts;

namespace update.Web.Extensions
{
    internal static class TableCaptionBuilderExtensions
    {
        public static void Feed(this ITableCaptionBuilderResultCollection builderResult, IChannelWriter writer)
        {
            // A null namespace falls back to tableCaptions below.
            Feed(builderResult, writer, null);
        }

        public static void Feed(this ITableCaptionBuilderResultCollection builderResult, IChannelWriter writer, string @namespace)
        {
            writer.WriteElementStart(@namespace ?? "tableCaptions");
            // Written only when true, so a missing key means no more rows.
            if (builderResult.MoreRowsExist)
            {
                writer.Write("moreRowsExist", builderResult.MoreRowsExist);
            }

            writer.WriteArrayStart("items");

            foreach (var item in builderResult)
            {
                // Each item goes through the overload that uses default options and the
                // tableCaption element name.
                Feed(item, writer);
            }

            writer.WriteArrayEnd();

            writer.WriteElementEnd();
        }

        public static void Feed(this TableCaptionResultItem item, IChannelWriter writer)
        {
            // The cast selects the overload taking an element name rather than the one taking
            // write options.
            Feed(item, writer, (string)null);
        }

        public static void Feed(this TableCaptionResultItem item, IChannelWriter writer, string elementName)
        {
            Feed(item, writer, null, elementName, ChannelWriteEmpty.Object);
        }

        public static void Feed(this TableCaptionResultItem item, IChannelWriter writer,
            TableCaptionWriteOptions writeOptions, string elementName = null,
            ChannelWriteEmpty feedOptions = ChannelWriteEmpty.Object)
        {
            // Null options and a null name fall back to the defaults, so callers may pass null for
            // either.
            writeOptions = writeOptions ?? TableCaptionWriteOptions.Default;
            elementName = elementName ?? "tableCaption";

            // A null item, or options that switch every part off, produce an empty object written
            // according to feedOptions instead of an element.
            if (item == null || !writeOptions.Text && !writeOptions.Uid &&
                !writeOptions.AdditionalTexts && !writeOptions.Image &&
                !writeOptions.Prefix && !writeOptions.Name &&
                !writeOptions.Values)
            {
                writer.WriteEmptyObject(elementName, feedOptions);
                return;
            }

            writer.WriteElementStart(elementName);
            if (writeOptions.Text)
            {
                writer.WriteIfNotNull("text", item.Text);
            }
            if (writeOptions.Uid)
            {
                item.Uid.FeedIfValid(writer);
            }
            // Additional texts, like values below, need both a non-null collection and the
            // matching option.
            if (item.AdditionalTexts != null && writeOptions.AdditionalTexts)
            {
                writer.WriteArray("additionalTexts", item.AdditionalTexts);
            }

            // Image, prefix and name come from the caption configuration. All three are skipped
            // when the item has no configuration, whatever the options say.
            TableCaption caption = item.TableCaptionConfig;
            if (caption != null)
            {
                if (writeOptions.Image)
                {
                    writer.WriteNameIfNotNull("image", caption.Image);
                }
                if (writeOptions.Prefix)
                {
                    writer.WriteIfNotNull("prefix", caption.PrefixText);
                }
                if (writeOptions.Name)
                {
                    writer.WriteIfNotNull("name", caption.Name);
                }
            }
            if (item.Values != null && writeOptions.Values)
            {
                writer.WriteArray("values", item.Values);
            }
            writer.WriteElementEnd();
        }
    }
}
