/*
 * Writes document metadata to a channel writer as a document element, in a short form for the base
 * type and a longer form for the full type. Both forms write the uid only when valid, the string
 * properties only when not null, and sizeInBytes always. The full form adds keyword, optional
 * flags, a usages block with the uid of each usage, and a lock entry fed through the
 * process-tracking serializer under the name "lock".
 */
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using ProcessTrackingEntry = update.Crm.Core.Contracts.ProcessTrackingEntry;

namespace update.Web.Extensions
{
    /// <summary>
    /// This class provides extension methods on <see cref="DocumentInfo"/> and <see cref="DocumentInfoBase"/>.
    /// </summary>
    internal static class DocumentInfoExtensions
    {
        /// <summary>
        /// Serializes the top level properties of a given <c>DocumentInfoBase</c> into a channel writer.
        /// </summary>
        public static void Feed(this DocumentInfoBase documentInfo, IChannelWriter writer)
        {
            writer.WriteElementStart("document");
            // An invalid Uid is left out entirely rather than written as a default value.
            if (documentInfo.Uid.IsValid)
            {
                documentInfo.Uid.Feed(writer);
            }
            if (documentInfo.DocumentKey != null)
            {
                writer.Write("documentKey", documentInfo.DocumentKey);
            }
            if (documentInfo.DocumentName != null)
            {
                writer.Write("documentName", documentInfo.DocumentName);
            }
            if (documentInfo.ContentType != null)
            {
                writer.Write("contentType", documentInfo.ContentType);
            }
            // sizeInBytes is the one property this form writes unconditionally.
            writer.Write("sizeInBytes", documentInfo.SizeInBytes);
            writer.WriteElementEnd();
        }

        /// <summary>
        /// Serializes the top level properties of a given <c>DocumentInfo</c> into a channel writer.
        /// </summary>
        public static void Feed(this DocumentInfo documentInfo, IChannelWriter writer)
        {
            writer.WriteElementStart("document");
            if (documentInfo.Uid.IsValid)
            {
                documentInfo.Uid.Feed(writer);
            }
            if (documentInfo.DocumentKey != null)
            {
                writer.Write("documentKey", documentInfo.DocumentKey);
            }
            if (documentInfo.DocumentName != null)
            {
                writer.Write("documentName", documentInfo.DocumentName);
            }
            if (documentInfo.ContentType != null)
            {
                writer.Write("contentType", documentInfo.ContentType);
            }
            if (documentInfo.Keyword != null)
            {
                writer.Write("keyword", documentInfo.Keyword);
            }
            writer.Write("sizeInBytes", documentInfo.SizeInBytes);
            // Nullable flags are written only when they have a value, so a missing key stands for
            // null while an explicit false is still written.
            if (documentInfo.IsReadOnly != null)
            {
                writer.Write("isReadOnly", documentInfo.IsReadOnly.Value);
            }
            // isLocalFile appears only when true, so to a reader false and absent look the same.
            if (documentInfo.IsLocalFile)
            {
                writer.Write("isLocalFile", true);
            }
            if (documentInfo.IsMergeDataAvailable != null)
            {
                writer.Write("isMergeDataAvailable", documentInfo.IsMergeDataAvailable.Value);
            }
            DocumentUsageCollection usages = documentInfo.Usages;
            if (usages != null)
            {
                writer.WriteElementStart("usages");
                writer.Write("moreUsagesMayExist", usages.MoreUsagesMayExist);
                writer.WriteArrayStart("items");

                // Null entries are written as null rather than skipped, so the items array keeps
                // one slot per usage.
                foreach (DocumentUsage item in usages)
                {
                    if (item == null)
                        writer.WriteNull();
                    else
                    {
                        writer.WriteElementStart("documentUsage");
                        // Each non-null usage contributes only its Uid, wrapped in a documentUsage
                        // element.
                        item.Uid.Feed(writer);
                        writer.WriteElementEnd();
                    }
                }
                writer.WriteArrayEnd();
                writer.WriteElementEnd();
            }

            ProcessTrackingEntry entry = documentInfo.Lock;
            if (entry != null)
            {
                // Passing "lock" overrides the default processTrackingEntry element name.
                entry.Feed(writer, "lock");
            }
            
            writer.WriteElementEnd();
        }
    }
}
