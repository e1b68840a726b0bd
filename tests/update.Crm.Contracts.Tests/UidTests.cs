/*
 * Pins the text, numeric and comparison rules of RecordId, RecordUid, FieldUid and LinkRecordUid,
 * and the TypeConverters registered for them. The parse and format checks feed each format's
 * output back into its parser, so the round-trip cases fail if either side changes.
 */
using System;
using System.ComponentModel;
using update.Crm.Contracts;
using Xunit;

namespace update.Crm.Contracts.Tests
{
    public class RecordIdTests
    {
        [Fact]
        public void ParsesAndFormatsHexAndDecimalText()
        {
            // An "x" prefix means hex and plain digits mean decimal, so "xff" and "255" are both
            // 255.
            Assert.Equal(255L, RecordId.FromString("xff").ToInt64());
            Assert.Equal(255L, RecordId.FromString("255").ToInt64());
            // Formatting always writes "x" and sixteen zero-padded hex digits.
            Assert.Equal("x00000000000000ff", RecordId.FromInt64(255).ToString());
            // Empty text gives Invalid, and Invalid prints as the empty string.
            Assert.Equal(RecordId.Invalid, RecordId.FromString(""));
            Assert.Equal(string.Empty, RecordId.Invalid.ToString());
            // The second argument is returned when the text does not parse.
            Assert.Equal(RecordId.Max, RecordId.FromString("junk", RecordId.Max));
        }

        [Fact]
        public void ComparesByValue()
        {
            Assert.True(RecordId.FromInt64(7) == RecordId.FromString("x7"));
            Assert.True(RecordId.FromInt64(7) < RecordId.FromInt64(8));
            // Equals(object) is false for a boxed long with the same value; only RecordId
            // instances compare equal.
            Assert.False(RecordId.FromInt64(7).Equals((object)7L));
            // Zero is invalid, and any positive value is valid.
            Assert.True(RecordId.FromInt64(1).IsValid && RecordId.FromInt64(0).IsInvalid);
        }

        [Fact]
        public void StatNoAndSeqNoMakeTheHighAndLowHalves()
        {
            var id = RecordId.FromStatNoSeqNo(3, 5);
            // StatNo fills the high 32 bits and SeqNo the low 32 bits: (3 << 32) | 5 =
            // 12884901893.
            Assert.Equal((3L << 32) | 5, id.ToInt64());
            Assert.Equal(3, id.ToStatNoSeqNo().StatNo);
            Assert.Equal(5, id.ToStatNoSeqNo().SeqNo);
            // All 32 bits of SeqNo survive the round trip; the cast reads them back as unsigned.
            Assert.Equal(uint.MaxValue, (uint)RecordId.FromStatNoSeqNo(1, uint.MaxValue).ToStatNoSeqNo().SeqNo);
        }
    }

    public class RecordUidTests
    {
        [Fact]
        public void ParsesEverySeparatorAndFormatsWithSemicolon()
        {
            var uid = RecordUid.From("FI", RecordId.FromInt64(255));
            // The separators '/', ';', ',' and '.' all split info area from record id, and each
            // part uses RecordId's hex or decimal rules.
            foreach (var text in new[] { "FI/xff", "FI;xff", "FI,255", "FI.xff" })
                Assert.Equal(uid, RecordUid.Parse(text));
            // Formatting always uses ';' and the padded hex record id, and that text parses back
            // to the same uid.
            Assert.Equal("FI;x00000000000000ff", uid.ToString());
            Assert.Equal(uid, RecordUid.Parse(uid.ToString()));
        }

        [Fact]
        public void InfoAreaAloneIsNewAndTooManyPartsFail()
        {
            // An info area without a record id is "new" but not valid, and prints as the bare info
            // area.
            var uid = RecordUid.Parse("KP");
            Assert.True(uid.IsNew);
            Assert.False(uid.IsValid);
            Assert.Equal("KP", uid.ToString());
            // Null parses to Invalid without throwing, while three parts throw FormatException.
            Assert.Equal(RecordUid.Invalid, RecordUid.Parse(null));
            Assert.Throws<FormatException>(() => RecordUid.Parse("FI/1/2"));
            // The info area takes part in equality, so the same record id under FI and KP differs.
            Assert.NotEqual(RecordUid.From("FI", RecordId.FromInt64(1)), RecordUid.From("KP", RecordId.FromInt64(1)));
        }
    }

    public class FieldUidTests
    {
        [Fact]
        public void ParsesItsOwnFormat()
        {
            var uid = FieldUid.From("FI", 4);
            // A field uid formats as info area, '/' and the decimal field id.
            Assert.Equal("FI/4", uid.ToString());
            Assert.Equal(uid, FieldUid.Parse("FI/4"));
            Assert.Equal(FieldUid.Invalid, FieldUid.Parse(""));
            // With the two-argument Parse, an empty field part gives an invalid uid.
            Assert.False(FieldUid.Parse("FI", "").IsValid);
            // Unlike RecordId, field id 0 is valid.
            Assert.True(FieldUid.From("FI", 0).IsValid);
        }

        [Fact]
        public void OrdersByInfoAreaThenFieldAndSelectsFieldIds()
        {
            // Ordering compares the info area first, so FI/9 sorts before KP/1.
            Assert.True(FieldUid.From("FI", 9) < FieldUid.From("KP", 1));
            Assert.True(FieldUid.From("FI", 1) < FieldUid.From("FI", 2));
            Assert.True(FieldUid.From("FI", 1) == new FieldUid("FI", 1));
            // ToFieldIds keeps only the given info area's field ids, in input order, and returns
            // an empty sequence when none match.
            Assert.Equal(new[] { 1, 3 }, FieldUid.ToFieldIds(new[] { FieldUid.From("FI", 1), FieldUid.From("KP", 2), FieldUid.From("FI", 3) }, "FI"));
            Assert.Empty(FieldUid.ToFieldIds(new[] { FieldUid.From("KP", 2) }, "FI"));
        }
    }

    public class TypeConverterTests
    {
        [Fact]
        public void ConvertersRoundTripTheTextForms()
        {
            var recordId = RecordId.FromInt64(42);
            var recordUid = RecordUid.From("MA", recordId);
            // A link uid has three parts: info area, record id and link id (3 here).
            var link = LinkRecordUid.Parse("MA/x2a/3");
            Assert.Equal(recordId, Convert(typeof(RecordId), recordId));
            Assert.Equal(recordUid, Convert(typeof(RecordUid), recordUid));
            Assert.Equal(link, Convert(typeof(LinkRecordUid), link));
            // The link converter also accepts ';' between the parts.
            Assert.Equal(3, ((LinkRecordUid)TypeDescriptor.GetConverter(typeof(LinkRecordUid)).ConvertFromInvariantString("MA;x2a;3")).LinkId);
            // Only text is convertible, so an int throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => TypeDescriptor.GetConverter(typeof(RecordUid)).ConvertFrom(42));
        }

        /// <summary>
        /// Formats value with the type's converter using the invariant culture, then parses that
        /// text back. The result equals the input only if both directions agree.
        /// </summary>
        private static object Convert(Type type, object value)
        {
            var converter = TypeDescriptor.GetConverter(type);
            Assert.True(converter.CanConvertFrom(typeof(string)));
            return converter.ConvertFromInvariantString(converter.ConvertToInvariantString(value));
        }
    }
}
