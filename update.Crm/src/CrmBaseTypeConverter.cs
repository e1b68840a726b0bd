/*
 * Turns a session's locale settings into the number, date and time formats and yes/no characters
 * used to convert values, and exposes them as read-only overrides of TypeConverter. Init must run
 * first: it stores the service locator and session, then calls Update with the session's locale
 * settings. Update rebuilds the formats. It copies the yes/no characters from the session only
 * when a service locator is present. Every property setter throws ReadOnlyException, so these
 * settings change only through Update. Dispose drops the stored references.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Performance",
        "CA1812:AvoidUninstantiatedInternalClasses",
        Justification = "Instantiated by the factory using reflection.")]
    [Export(typeof(ITypeConverter), Scope = "update/Session/CrmBase")]
    internal class CrmBaseTypeConverter : TypeConverter, IInitAndDisposableService
    {
        /// <summary>
        /// Filled by Update from the session's yes/no characters; stays '\0' if Update runs before
        /// Init has supplied a service locator.
        /// </summary>
        private char _booleanFalse;
        private char _booleanTrue;
        private bool _isDisposed;
        private IServiceLocator _services;
        private ICrmBaseSession _session;

        public override char BooleanTrue
        {
            get { return _booleanTrue; }
            set { throw new ReadOnlyException("Property 'BooleanTrue' cannot be set. It is read only"); }
        }

        public override char BooleanFalse
        {
            get { return _booleanFalse; }
            set { throw new ReadOnlyException("Property 'BooleanFalse' cannot be set. It is read only"); }
        }

        public override NumberFormatInfo NumberFormatInfo
        {
            get { return base.NumberFormatInfo; }
            set { throw new ReadOnlyException("Property 'NumberFormatInfo' cannot be set. It is read only"); }
        }

        public override IDateTimeFormat DateTimeFormat
        {
            get { return base.DateTimeFormat; }
            set { throw new ReadOnlyException("Property 'DateTimeFormat' cannot be set. It is read only"); }
        }

        /// <summary>
        /// Lenient, ZeroIsEmpty and AmountPostfix are fixed values, not derived from the locale
        /// settings.
        /// </summary>
        public override bool Lenient
        {
            get { return true; }
            set { throw new ReadOnlyException("Property 'Lenient' cannot be set on the core type convert. It is read only!"); }
        }

        public override bool ZeroIsEmpty
        {
            get { return true; }
            set { throw new ReadOnlyException("Property 'ZeroIsEmpty' cannot be set on the core type convert. It is read only!"); }
        }

        public override string AmountPostfix
        {
            get { return ".-"; }
            set { throw new ReadOnlyException("Property 'AmountPostfix' cannot be set on the core type convert. It is read only!"); }
        }

        /// <summary>
        /// Throws ArgumentNullException on null services. _services must be assigned before Update
        /// runs, or Update would return before reading the yes/no characters.
        /// </summary>
        public virtual void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            _services = services;
            _session = services.Get<ICrmBaseSession>();
            
            Update(_session.BuildLocaleSettings());
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Update(LocaleSettings localeSettings)
        {
            if (localeSettings == null)
            {
                throw new ArgumentNullException("localeSettings");
            }

            // Builds new format objects on each call, so calling Update again replaces the earlier
            // number and date formats.
            base.NumberFormatInfo = CreateNumberFormatInfo(
                localeSettings.ThousandSeparator.ToString(),
                localeSettings.DecimalSeparator.ToString(),
                2);

            // Hour24 is tested as a single bit; other bits in TimeFormatFlags don't affect the
            // 12/24-hour choice.
            var hour24 = (localeSettings.TimeFormatFlags & TimeFormatFlags.Hour24) != 0;
            base.DateTimeFormat = update.Lib.DateTimeFormat.Create(
                CreateDateFormatString(localeSettings),
                localeSettings.TimeSeparator,
                hour24,
                ',',
                '.');

            // Update may be called directly before Init; then only the formats are set and the
            // yes/no characters keep their earlier values.
            if (_services == null)
            {
                return;
            }

            var session = _services.Get<ISession>();
            _booleanTrue = session.YesCharacter;
            _booleanFalse = session.NoCharacter;
        }

        protected virtual void Dispose(bool isDisposing)
        {
            // A second Dispose, or a call with isDisposing false, changes nothing.
            if (_isDisposed || !isDisposing)
            {
                return;
            }

            _services = null;
            _session = null;

            _isDisposed = true;
        }

        private static string CreateDateFormatString(LocaleSettings localeSettings)
        {
            if (localeSettings == null)
            {
                throw new ArgumentNullException("localeSettings");
            }

            // Each character of the upper-cased DateFormat text is one date part, in display
            // order. Example: "dmy" with separator '.' becomes "%D.%M." followed by the year
            // token. Any character other than Y, M or D throws ArgumentException naming the whole
            // format, and an empty format yields an empty string.
            var unnormalizedDateFormat = localeSettings.DateFormat.ToString().ToUpperInvariant();
            var dateSeparator = localeSettings.DateSeparator.ToString();

            // Falls back to the current culture's date separator when the settings give none.
            if (string.IsNullOrEmpty(dateSeparator))
            {
                dateSeparator = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator;
            }

            var dateFormatBuilder = new StringBuilder();
            foreach (var unnormalizedDateToken in unnormalizedDateFormat)
            {
                string normalizedDateToken;
                if (unnormalizedDateToken == 'Y')
                {
                    // The YearFourDigit flag picks the year token: when the flag is set it gives
                    // "%y", and when it is clear it gives "%Y".
                    normalizedDateToken = (localeSettings.DateFormatFlags & DateFormatFlags.YearFourDigit) != 0 ? "%y" : "%Y";
                }
                else if (unnormalizedDateToken == 'M')
                {
                    normalizedDateToken = "%M";
                }
                else if (unnormalizedDateToken == 'D')
                {
                    normalizedDateToken = "%D";
                }
                else
                {
                    throw new ArgumentException(
                        string.Format(CultureInfo.InvariantCulture, "Unsupported date format '{0}'.", unnormalizedDateFormat));
                }

                // The separator goes only between tokens, never before the first or after the
                // last.
                if (dateFormatBuilder.Length > 0)
                {
                    dateFormatBuilder.Append(dateSeparator);
                }

                dateFormatBuilder.Append(normalizedDateToken);
            }

            return dateFormatBuilder.ToString();
        }
    }
}
