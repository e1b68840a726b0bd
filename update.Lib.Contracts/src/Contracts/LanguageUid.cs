using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace update.Lib.Contracts {
    /// <summary>
    /// Identifies a language by code and language number. The string form is the code name, followed by ":no" when a number is set.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schema.vendor.example/services")]
    public struct LanguageUid : IEquatable<LanguageUid>, IComparable<LanguageUid> {
        /// <summary>The invalid language.</summary>
        public static readonly LanguageUid Invalid = new LanguageUid(LanguageCode.Invalid, 0);

        [DataMember(Name = "Code")]
        private LanguageCode _code;
        [DataMember(Name = "No")]
        private int _no;

        public LanguageUid(LanguageCode code)
            : this(code, 0) {
        }
        public LanguageUid(LanguageUid language)
            : this(language._code, language._no) {
        }
        public LanguageUid(LanguageCode code, int no) {
            _code = code;
            _no = no;
        }
        /// <summary>Gets the language code.</summary>
        public LanguageCode Code {
            get { return _code; }
        }
        /// <summary>Gets the language number.</summary>
        public int No {
            get { return _no; }
        }
        /// <summary>Gets a value indicating whether a code or a number is set.</summary>
        public bool IsValid {
            get { return _code != LanguageCode.Invalid || _no > 0; }
        }
        /// <summary>Parses the string form ("English", "English:3", "1:3").</summary>
        public static LanguageUid Parse(string value) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }
            var index = value.IndexOf(':');
            var code = (LanguageCode)Enum.Parse(typeof(LanguageCode), index < 0 ? value : value.Substring(0, index), true);
            return new LanguageUid(code, index < 0 ? 0 : int.Parse(value.Substring(index + 1), NumberStyles.Integer, CultureInfo.InvariantCulture));
        }
        /// <summary>Orders by code, then by number.</summary>
        public int CompareTo(LanguageUid other) {
            var result = ((int)_code).CompareTo((int)other._code);
            return result != 0 ? result : _no.CompareTo(other._no);
        }
        public override string ToString() {
            return _no == 0 ? _code.ToString() : string.Format(CultureInfo.InvariantCulture, "{0}:{1}", _code, _no);
        }
        public bool Equals(LanguageUid other) {
            return _code == other._code && _no == other._no;
        }
        public override bool Equals(object obj) {
            return obj is LanguageUid && Equals((LanguageUid)obj);
        }
        public override int GetHashCode() {
            return ((int)_code << 16) ^ _no;
        }
        public static bool operator ==(LanguageUid left, LanguageUid right) {
            return left.Equals(right);
        }
        public static bool operator !=(LanguageUid left, LanguageUid right) {
            return !left.Equals(right);
        }
    }

    /// <summary>
    /// Language codes.
    /// </summary>
    public enum LanguageCode {
        Invalid = -1,
        Undefined = Invalid,
        /// <summary>No code; the language is given by its number.</summary>
        Default = Invalid,
        German = 0,
        English = 1,
        Czech = 2,
        Hungarian = 3,
        Polish = 4,
        CroatianSerbianLatin = 5,
        Romanian = 6,
        CzechSlovak = 7,
        Slovenian = 8,
        Greek = 9,
        Bulgarian = 10,
        Russian = 11,
        Ukranian = 12,
        Turkish = 13,
        Thai = 14,
        Japanese = 15,
        SimplifiedChinese = 16,
        Korean = 17,
        ChineseTraditional = 18,
        /// <summary>The language-neutral texts.</summary>
        NeutralLanguageCode = 99
    }
}

namespace update.Lib.Contracts {
    /// <summary>
    /// Well-known languages.
    /// </summary>
    public static class LanguageUids {
        /// <summary>English.</summary>
        public static readonly LanguageUid Eng = new LanguageUid(LanguageCode.English);
    }
}
