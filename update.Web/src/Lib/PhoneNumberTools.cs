/*
 * Wraps libphonenumber for one default region, turning free-form numbers into E.164 or cleaned
 * national form. A leading "00" is rewritten to "+" before parsing. Parse failures give null
 * rather than an exception, and Normalize then falls back to stripping the number to digits and
 * "+".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PhoneNumbers;
using update.Crm.Extensions;

namespace update.Web.Lib
{
    public class PhoneNumberTools
    {
        private static readonly PhoneNumberUtil PhoneUtil = PhoneNumberUtil.GetInstance();
        private readonly string _country;

        public PhoneNumberTools(string country)
        {
            _country = country;
        }

        /// <summary>
        /// An unknown calling code leaves the region null, so only numbers carrying their own "+"
        /// prefix can be parsed.
        /// </summary>
        public PhoneNumberTools(int countryCode)
        {
            if (CountryCodes.ContainsKey(countryCode))
            {
                _country = CountryCodes[countryCode];
            }
        }

        public string Clean(string number)
        {
            // Keeps only digits and "+"; for example "(030) 12-34" becomes "0301234".
            return new Regex(@"[^\d\+]+").Replace(number, String.Empty);
        }

        public static Dictionary<int, string> CountryCodes
        {
            get
            {
                // Regions that share a calling code are collapsed, so each code maps to exactly
                // one region and ToDictionary gets no duplicate keys. The map is rebuilt on every
                // access.
                return PhoneUtil.GetSupportedRegions()
                    .Select(x => new {
                        Country = x,
                        Code = PhoneUtil.GetCountryCodeForRegion(x)
                    })
                .DistinctBy(x => x.Code)
                .ToDictionary(x => x.Code, x => x.Country);
            }
        }

        public string Normalize(string number)
        {
            return ToInternational(number) ?? Clean(number);
        }
        
        public string ToInternational(string number)
        {
            var n = number;
            // For example "0049 30 1234" becomes "+49 30 1234", which then parses regardless of
            // the default region.
            if (n.StartsWith("00"))
            {
                n = string.Format("+{0}", n.Substring(2));
            }
            try
            {
                var parsed = PhoneUtil.Parse(n, _country);
                return PhoneUtil.Format(parsed, PhoneNumberFormat.E164);
            }
            catch (NumberParseException)
            {
            }
            return null;
        }
        
        /// <summary>
        /// Formats a number in a national way and cleans it
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public string ToNational(string number)
        {
            var n = number;
            if (n.StartsWith("00"))
            {
                n = string.Format("+{0}", n.Substring(2));
            }
            try
            {
                var parsed = PhoneUtil.Parse(n, _country);
                var national = PhoneUtil.Format(parsed, PhoneNumberFormat.NATIONAL);
                // The national format contains spaces and punctuation, which Clean strips, leaving
                // digits only.
                return Clean(national);
            }
            catch (NumberParseException)
            {
            }
            return null;
        }
    }
}
