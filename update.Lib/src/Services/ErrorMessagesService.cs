/*
 * Turns error codes and exceptions into display text. Messages live in a LocalizedStringDictionary
 * keyed by the ErrorUid string and language. They are loaded from the "ErrorMessages" settings
 * section by the first instance and are then shared by all instances, as is the exception-type
 * handler map. Get(ErrorUid) falls back from the code's own entry to a catch-all entry, then to
 * ILocalizer, then to the caller's default. Get(Exception) walks the exception's type chain to
 * find a handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Lib.Services
{
    /// <summary>
    /// The error message service.
    /// </summary>
    [Export(typeof(IErrorMessagesService), Scope = "$local")]
    public sealed class ErrorMessagesService : IErrorMessagesService
    {
        /// <summary>
        /// Key of a catch-all entry, used when an error code has no message of its own.
        /// </summary>
        private const string DefaultCode = "XXXX0000";

        /// <summary>
        /// Get replaces "{0}" with the error key, so a miss yields "Error " followed by the key.
        /// </summary>
        private const string DefaultErrorMessage = "Error {0}";

        private readonly IServiceLocator _services;

        /// <summary>
        /// Static, so a message added through any instance is visible to every instance.
        /// </summary>
        private static LocalizedStringDictionary _messages;

        private static Dictionary<Type, ExceptionMessageHandler> _exceptionHandlers;

        #region Constructor

        public ErrorMessagesService(IServiceLocator services)
        {
            _services = services;

            var lua = _services.TryGet<ILanguageUidProvider>();
            if (lua != null)
            {
                // Keeps Language in step with the provider, which also keeps a reference to this
                // instance through the event.
                lua.LanguageChanged += OnLanguageChanged;
                Language = lua.Language;
            }
            else
            {
                Language = new LanguageUid(LanguageCode.English);
            }

            // Only the first constructed instance seeds the map, and later instances reuse it.
            if (_exceptionHandlers == null)
            {
                _exceptionHandlers = new Dictionary<Type, ExceptionMessageHandler>
                {
                    { typeof(BusinessLogicException), BusinessLogicExceptionMessageHandler }
                };
            }

            if (_messages == null)
            {
                _messages = new LocalizedStringDictionary();
                // Uses Get rather than TryGet, so a missing settings provider makes this
                // constructor fail.
                Add(_services.Get<IXmlSettingsProvider>().GetLibSection("ErrorMessages"));
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// The local exception handler, registered for BusinessLogicException
        /// </summary>
        /// <param name="service">The IErrorMessageService instance what the handler is called upon.</param>
        /// <param name="services">The IServiceLocator providing Service Requestor</param>
        /// <param name="exception">The Exception bein processed</param>
        /// <returns>Retruns the generated exception message</returns>
        private static string BusinessLogicExceptionMessageHandler(IErrorMessagesService service, Exception exception, IServiceLocator services)
        {
            // The cast holds because Get(Exception) calls this only for BusinessLogicException or
            // a subclass.
            var bex = (BusinessLogicException)exception;
            string messageText;

            var errorUid = bex.ErrorUid;

            if (bex.LocalizedMessage != null)
            {
                messageText = bex.LocalizedMessage;
            }
            else
            {
                // With a null default, a miss can return null, and the exception's own Message is
                // then used instead.
                messageText = service.Get(errorUid, null);
                if (string.IsNullOrEmpty(messageText))
                {
                    messageText = bex.Message;
                }
            }

            if (bex.HasProperties)
            {
                // Fills placeholders from the exception's properties, whichever source the text
                // came from.
                messageText = messageText.FormatVar(bex.Properties);
            }

            return messageText;
        }
        #endregion

        /// <summary>
        /// Gets the language.
        /// </summary>
        public LanguageUid Language { get; set; }

        /// <summary>
        /// Get the error message by the error code.
        /// </summary>
        /// <param name="errorUid">
        /// The error code.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string Get(ErrorUid errorUid)
        {
            return Get(errorUid, DefaultErrorMessage);
        }

        /// <summary>
        /// The <see cref="string"/>.
        /// </summary>
        public string Get(ErrorUid errorUid, string defaultMessage)
        {
            var key = errorUid.ToString();
            var message = _messages.GetString(key, Language);
            if (message == null)
            {
                // Without its own entry, an unknown code gets the catch-all message under the
                // current Language.
                message = _messages.GetString(DefaultCode, Language);
            }
            if (message == null)
            {
                var localizer = _services.TryGet<ILocalizer>();
                if (localizer != null)
                {
                    message = localizer.Translate(key, null);

#pragma warning disable 0612
                    // This is our ONLY code that uses the old lacalizer messages!
                    if (message == null && errorUid.Facility.StartsWith("update.Crm.Core", StringComparison.CurrentCulture))
                    {
                        // Only reached for facilities starting with "update.Crm.Core". For
                        // example, Code 42 tries "CORE0042" and then "-42".
                        message = localizer.Translate(string.Format(CultureInfo.InvariantCulture, "CORE{0:0000}", errorUid.Code), null);
                        if (message == null)
                        {
                            message = localizer.Translate(string.Format(CultureInfo.InvariantCulture, "-{0}", errorUid.Code), null);
                        }
                    }
#pragma warning restore 0612
                }
                
            }

            if (message == null)
            {
                message = defaultMessage;
            }

            if (message != null)
            {
                // Every "{0}" becomes the key, including in dictionary messages; a null default
                // with no match returns null.
                message = message.Replace("{0}", key);
            }

            return message;
        }

        /// <summary>
        /// The get.
        /// </summary>
        public string Get(System.Exception ex)
        {
            return Get(ex, ex.Message);
        }

        /// <summary>
        /// The get.
        /// </summary>
        public string Get(Exception ex, string defaultMessage)
        {
            string message = null;
            // Walks from the most derived type up to just below object, and the first non-null
            // handler result wins. A subclass without a handler of its own uses the
            // BusinessLogicException handler.
            for (Type type = ex.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                ExceptionMessageHandler handler;
                if (_exceptionHandlers.TryGetValue(type, out handler))
                {
                    // A null handler, or one returning null, does not stop the walk, so base-type
                    // handlers still get a chance.
                    if (handler != null)
                    {
                        message = handler(this, ex, _services);
                        if (message != null)
                        {
                            break;
                        }
                    }
                }
            }

            return message ?? defaultMessage;
        }

        /// <summary>
        /// The add.
        /// </summary>
        public void Add(ErrorUid errorUid, string message)
        {
            // Stored under the current Language only.
            _messages.AddString(errorUid.ToString(), Language, message);
        }

        /// <summary>
        /// The add.
        /// </summary>
        public void Add(Type exceptionType, ExceptionMessageHandler handler)
        {
            // Replaces any handler already registered for that exact type.
            _exceptionHandlers[exceptionType] = handler;
        }

        /// <summary>
        /// The add.
        /// </summary>
        public void Add(XmlNode node)
        {
            if (node == null)
            {
                return;
            }

            // Each errors/error child is parsed by LocalizedString.Load and added with the
            // languages it declares.
            var nl = node.SelectNodes("errors/error");
            if (nl == null)
            {
                return;
            }

            foreach (XmlNode childNode in nl)
            {
                var ls = new LocalizedString();
                ls.Load(childNode);
                _messages.AddString(ls);
            }
        }

        #region Events members

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // Takes the new language from the sender, which must be an ILanguageUidProvider.
            Language = ((ILanguageUidProvider)sender).Language;
        }

        #endregion
    }
}
