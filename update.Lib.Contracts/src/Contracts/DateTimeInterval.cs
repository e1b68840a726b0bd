using System;
using System.Runtime.Serialization;

namespace update.Lib.Contracts {
    /// <summary>
    /// A period from <see cref="Start"/> to <see cref="End"/>.
    /// </summary>
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    public class DateTimeInterval {
        [DataMember]
        public DateTime Start { get; set; }
        [DataMember]
        public DateTime End { get; set; }

        /// <summary>Returns 1 when <paramref name="other"/> starts where this ends, -1 when it ends where this starts, else 0.</summary>
        public int IsConsecutive(DateTimeInterval other) {
            return End == other.Start ? 1 : other.End == Start ? -1 : 0;
        }
        /// <summary>Returns the interval that spans both.</summary>
        public DateTimeInterval Union(DateTimeInterval other) {
            return new DateTimeInterval { Start = Start < other.Start ? Start : other.Start, End = End > other.End ? End : other.End };
        }
        /// <summary>Returns true when this interval lies within <paramref name="other"/>.</summary>
        public bool IsInside(DateTimeInterval other) {
            return Start >= other.Start && End <= other.End;
        }
    }

    /// <summary>
    /// Marks a member that is neither persisted nor compared.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class VolatileAttribute : Attribute {
    }

    /// <summary>
    /// A text in one CRM language.
    /// </summary>
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    public class LanguageText : IEquatable<LanguageText>, ICloneable {
        [DataMember]
        public LanguageUid CrmLanguage { get; set; }
        [DataMember]
        public string Text { get; set; }

        public bool Equals(LanguageText other) {
            return other != null && CrmLanguage.Equals(other.CrmLanguage) && string.Equals(Text, other.Text, StringComparison.Ordinal);
        }
        public override bool Equals(object obj) {
            return Equals(obj as LanguageText);
        }
        public override int GetHashCode() {
            return CrmLanguage.GetHashCode() + ObjectTools.GetHashCode(Text);
        }
        public object Clone() {
            return MemberwiseClone();
        }
    }
}
