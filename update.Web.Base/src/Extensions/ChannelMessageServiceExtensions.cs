/*
 * Turns a severity and text, or an exception, into a ChannelMessage and hands it to the message
 * service. The exception overload first looks for a text from the current session's error-message
 * service, falls back to the exception's own message, and then goes through the text overload, so
 * both paths use the default target.
 */
using System;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Extensions
{

    public static class ChannelMessageServiceExtensions
    {
        /// <summary>
        /// Subject defaults to null and Show to ShowMessageType.All, so a plain Write(severity,
        /// text) is shown everywhere with no subject.
        /// </summary>
        public static void Write(this IChannelMessageService messageService, Severity severity, string text, string subject = null, ShowMessageType show = ShowMessageType.All)
        {
            messageService.Write(new ChannelMessage
            {
                Severity = severity,
                Target = DefaultMessageTarget,
                Text = text,
                Show = show,
                Subject = subject
            });
        }

        /// <summary>
        /// Null, so messages written through these helpers carry no target.
        /// </summary>
        public const string DefaultMessageTarget = null;

        public static void Write(this IChannelMessageService messageService, Severity severity, Exception ex)
        {
            string text = null;
            // Session.Current may be null, for example outside a request, in which case the error
            // service lookup is skipped.
            var sc = Session.Current;
            var errService = sc == null ? null : sc.TryGet<IErrorMessagesService>();
            if (errService != null)
            {
                text = errService.Get(ex);
            }
            // Reached when there is no session, no IErrorMessagesService is registered, or the
            // service has no text for this exception.
            if (text == null)
            {
                text = ex.Message;
            }
            messageService.Write(severity, text);
        }
    }
}
