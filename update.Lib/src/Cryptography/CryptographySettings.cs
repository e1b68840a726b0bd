/*
 * Holds the key material and lifetime that TicketBuilder uses to sign and encrypt tickets.
 * CreateDefault fills every value from built-in hex constants and sets a one-hour lifetime. Create
 * instead reads the keys and an optional lifetime from the attributes of an XML element. Both fall
 * back to a fixed initialization vector, and Clone returns a copy whose byte arrays are
 * independent of this instance's.
 */
using System;
using System.Xml.XPath;
using update.Lib.Contracts.Cryptography;
using update.Lib.Parse;

namespace update.Lib.Cryptography
{
    public class CryptographySettings : ICryptographySettings, ICloneable
    {
        /// <summary>
        /// TicketBuilder appends these bytes after the payload before hashing, so creating and
        /// checking a ticket must use the same value.
        /// </summary>
        public byte[] ValidationKey
        {
            get;
            set;
        }

        // NOTE: 192 bits
        public byte[] DecryptionKey192Bits
        {
            get;
            set;
        }

        // NOTE: 128 bits
        public byte[] InitializationVector
        {
            get;
            set;
        }

        /// <summary>
        /// Stays TimeSpan.Zero on a new instance unless CreateDefault or an expiration attribute
        /// sets it; TicketBuilder treats zero as no expiry.
        /// </summary>
        public TimeSpan Expiration
        {
            get;
            set;
        }

        /// <summary>
        /// All three arrays must be set, because their lengths are read here; each is copied byte
        /// for byte into a new array of the same size.
        /// </summary>
        public object Clone()
        {
            CryptographySettings settings = new CryptographySettings
                                                {
                                                    ValidationKey = new byte[ValidationKey.Length], 
                                                    DecryptionKey192Bits = new byte[DecryptionKey192Bits.Length], 
                                                    InitializationVector = new byte[InitializationVector.Length],
                                                    Expiration = Expiration
                                                };

            Buffer.BlockCopy(ValidationKey, 0, settings.ValidationKey, 0, ValidationKey.Length);
            Buffer.BlockCopy(DecryptionKey192Bits, 0, settings.DecryptionKey192Bits, 0, DecryptionKey192Bits.Length);
            Buffer.BlockCopy(InitializationVector, 0, settings.InitializationVector, 0, InitializationVector.Length);

            return settings;
        }

        public void CreateDefault()
        {
            ValidationKey = ParserTools.FromHexString("VALIDATION_KEY_HEX");
            DecryptionKey192Bits = ParserTools.FromHexString("DECRYPTION_KEY_192_BITS_HEX");
            Expiration = TimeSpan.FromHours(1);
            CreateDefaultInitialVector();
        }

        public void Create(XPathNavigator navigator)
        {
            if(navigator == null)
            {
                throw new ArgumentNullException("navigator");
            }

            // XPathNavigator.GetAttribute returns an empty string for a missing attribute, so
            // FromHexString never receives null from here.
            string validationKey = navigator.GetAttribute("validationKey", string.Empty);
            ValidationKey = ParserTools.FromHexString(validationKey);

            string decryptionKey = navigator.GetAttribute("decryptionKey", string.Empty);
            DecryptionKey192Bits = ParserTools.FromHexString(decryptionKey);

            string expiration = navigator.GetAttribute("expiration", string.Empty);
            // The attribute uses TimeSpan.Parse format, so "01:30:00" gives 90 minutes; when the
            // attribute is absent, the current Expiration is kept.
            if(!string.IsNullOrEmpty(expiration))
            {
                Expiration = TimeSpan.Parse(expiration);
            }

            // An IV already set on this instance is kept, so only an instance without one receives
            // the fixed default.
            if(InitializationVector == null)
            {
                CreateDefaultInitialVector();
            }
        }

        private void CreateDefaultInitialVector()
        {
            // The ASCII string has 22 characters, so all 16 IV bytes are filled from it and the
            // break is never reached.
            var rgbIV = System.Text.Encoding.ASCII.GetBytes("mmAuthenticationTicket");
            InitializationVector = new byte[16];
            for(int i = 0; i < InitializationVector.Length; i++)
            {
                if(i >= rgbIV.Length)
                {
                    break;
                }

                InitializationVector[i] = rgbIV[i];
            }
        }
    }
}
