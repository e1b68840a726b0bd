/*
 * Writes an exception to a channel as one element: the message, an optional localized message, the
 * type name, stack details gated by a global setting, and Data entries. For a
 * BusinessLogicException it also writes its error uid, context, properties and parse position.
 * Inner exceptions recurse as nested "innerError" elements written before the parent element
 * closes.
 */
using System;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using update.Lib.Settings;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Channels;

namespace update.Web.Base.Extensions
{
    public static class ExceptionExtensions
    {
        public static void Feed(this Exception ex, IChannelWriter writer, string localizeMessage = null, string elementName = null)
        {
            var businessException = ex as BusinessLogicException;
            // Defaults to an "error" element, so only nested calls use another name.
            writer.WriteElementStart(elementName ?? "error");
            writer.Write("message", ex.Message);
            // An explicit localizeMessage wins; otherwise a business exception supplies its own,
            // if it has one.
            if (localizeMessage == null && businessException != null)
            {
                localizeMessage = businessException.LocalizedMessage;
            }
            writer.WriteIfNotNull("localizedMessage", localizeMessage);
            if (businessException != null)
            {
                writer.Write("errorUid", businessException.ErrorUid.ToString());
            }
            writer.Write("type", ex.GetType().Name);
            // Stack trace, source and target site are written only when this global setting is on.
            if (GlobalSettings.ExceptionSettings.EnableStackTrace)
            {
                writer.Write("stackTrace", ex.StackTrace);
                writer.WriteIfNotEmpty("source", ex.Source);
                if (ex.TargetSite != null)
                {
                    writer.WriteIfNotEmpty("targetSite", ex.TargetSite.ToString());
                }
            }
            var exData = ex.Data;
            // Data is serialized only when it has entries, so no empty "data" element appears.
            if (exData.Count > 0)
            {
                ChannelTools.Serialize(writer, "data", exData);
            }
            if (businessException != null)
            {
                if (businessException.Context != null)
                {
                    ChannelTools.Serialize(writer, "context", businessException.Context);
                }
                if (businessException.HasProperties)
                {
                    ChannelTools.Serialize(writer, "properties", businessException.Properties);
                }
                // Checked only inside the business branch, so linePos and charPos appear only when
                // the exception is also a BusinessLogicException.
                var parseException = ex as ParseException;
                if (parseException != null)
                {
                    writer.Write("linePos", parseException.LinePos);
                    writer.Write("charPos", parseException.CharPos);
                }
            }
            if (ex.InnerException != null)
            {
                // No localizeMessage is passed down, so each inner exception resolves its own. A
                // chain A→B→C gives error > innerError > innerError.
                ex.InnerException.Feed(writer, elementName: "innerError");
            }
            writer.WriteElementEnd();
        }
    }
}
