/*
 * Builds random passwords from a fixed character set, drawing the length and every character from
 * a cryptographic random source. Generate first picks a length, then draws characters one at a
 * time. A character is redrawn when the options forbid the same character twice in a row, any
 * repeat in the password, or characters listed in Exclusions. The instance owns the random
 * generator and must be disposed.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace update.Lib.Cryptography
{
    /// <summary>
    /// Random password generator.
    /// </summary>
    /// <remarks>
    /// Based on https://www.passwordgenerator.net/c-sharp-password-generator/
    /// </remarks>
    public sealed class PasswordGenerator : IDisposable
    {
        private const int DefaultMinLength = 6;
        private const int DefaultMaxLength = 10;
        private const int IndexOfFirstSymbolInCharset = 61;

        /// <summary>
        /// The order is lower-case letters, upper-case letters, digits, then symbols;
        /// ExcludeSymbols depends on this order.
        /// </summary>
        private static readonly char[] _charset = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789`~!@#$%^&*()-_=+[]{}\\|;:'\",<.>/?".ToCharArray();
        private readonly RandomNumberGenerator _rng;

        public PasswordGenerator()
        {
            MinLength = DefaultMinLength;
            MaxLength = DefaultMaxLength;
            RepeatCharacters = true;

            _rng = new RNGCryptoServiceProvider();
        }

        public string Exclusions
        {
            get;
            set;
        }

        public int MinLength
        {
            get;
            set;
        }

        public int MaxLength
        {
            get;
            set;
        }

        public bool ExcludeSymbols
        {
            get;
            set;
        }

        public bool RepeatCharacters
        {
            get;
            set;
        }

        public bool ConsecutiveCharacters
        {
            get;
            set;
        }

        public string Generate()
        {
            // The length runs from MinLength up to but not including MaxLength; when MinLength is
            // not smaller than MaxLength, it is exactly MinLength.
            int length = GetCryptographicRandomNumber(MinLength, MaxLength);
            StringBuilder builder = new StringBuilder { Capacity = MaxLength };
            // A newline is not in the character set, so the first character is never redrawn for
            // being consecutive.
            char rational = '\n';
            for(int i = 0; i < length; i++)
            {
                char ch = GetRandomCharacter();

                // The three checks run in turn, and each one redraws until its own condition holds
                // for the current character.
                if(!ConsecutiveCharacters)
                {
                    while(rational == ch)
                    {
                        ch = GetRandomCharacter();
                    }
                }

                if(!RepeatCharacters)
                {
                    string text = builder.ToString();
                    int index = text.IndexOf(ch);
                    while(-1 != index)
                    {
                        ch = GetRandomCharacter();
                        index = text.IndexOf(ch);
                    }
                }

                if(Exclusions != null)
                {
                    while(-1 != Exclusions.IndexOf(ch))
                    {
                        ch = GetRandomCharacter();
                    }
                }

                builder.Append(ch);
                rational = ch;
            }

            return builder.ToString();
        }

        public void Dispose()
        {
            if(_rng != null)
            {
                _rng.Dispose();
            }
        }

        private int GetCryptographicRandomNumber(int lowerBound, int upperBound)
        {
            if(lowerBound >= upperBound)
            {
                return lowerBound;
            }

            byte[] buffer = new byte[4];

            uint random;
            // Rejection sampling: upper is the largest multiple of the range size that fits, so
            // every remainder is equally likely. For 6 and 10 the range is 4, upper is 4294967292,
            // and the results run from 6 to 9.
            uint upper = uint.MaxValue - uint.MaxValue % (uint)(upperBound - lowerBound);

            do
            {
                _rng.GetBytes(buffer);
                random = BitConverter.ToUInt32(buffer, 0);
            }
            while(random >= upper);

            return (int)(random % (upperBound - lowerBound)) + lowerBound;
        }

        private char GetRandomCharacter()
        {
            int upperBound = _charset.GetUpperBound(0);

            if(ExcludeSymbols)
            {
                // With ExcludeSymbols the index range stops at IndexOfFirstSymbolInCharset, so
                // only letters and digits can be drawn.
                upperBound = IndexOfFirstSymbolInCharset;
            }

            int lowerBound = _charset.GetLowerBound(0);

            int index = GetCryptographicRandomNumber(lowerBound, upperBound);

            return _charset[index];
        }
    }
}
