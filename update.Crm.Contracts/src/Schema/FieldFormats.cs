/*
 * Defines a 64-bit flag set of field display formats in which each named format owns one bit.
 * Formats therefore combine with bitwise OR and are tested with bitwise AND. Bits 0 to 27 and bit
 * 30 come from int shifts. XmlSchema needs the long shift 1L << 31, and Upper, UniversalLogin and
 * WToken sit above the int range, so the underlying type is long. The second block adds alias
 * names whose values equal existing bits, so it widens the vocabulary without adding formats.
 */
using System;

namespace update.Crm.Contracts.Schema
{
    /// <summary>
    /// Combinable display formats.
    /// </summary>
    [Flags]
    public enum FieldFormats : long
    {
        None = 0,
        DigitGrouping = 1 << 0,
        OneDecimalDigit = 1 << 1,
        NoDecimalDigits = 1 << 2,
        Percent = 1 << 3,
        Signed = 1 << 4,
        DisplayZero = 1 << 5,
        ThreeDecimalDigits = 1 << 6,
        LeadingZeros = 1 << 7,
        Amount = 1 << 8,
        FourDecimalDigits = 1 << 9,
        FiveDecimalDigits = 1 << 10,
        Selection = 1 << 11,
        SevenDecimalDigits = 1 << 12,
        DateDDMMYY = 1 << 13,
        DateDDMM = 1 << 14,
        DateMMYYYY = 1 << 15,
        DateMMYY = 1 << 16,
        AlignRight = 1 << 17,
        AlignCenter = 1 << 18,
        AlignLeft = 1 << 19,
        SixDecimalDigits = 1 << 20,
        DigitString = 1 << 21,
        TimeSeconds = 1 << 22,
        TimeMilliseconds = 1 << 23,
        GeoX = 1 << 24,
        GeoY = 1 << 25,
        InfoAreaId = 1 << 26,
        FieldId = 1 << 27,
        /// <summary>
        /// Bits 28 and 29 are not given by a shift here; HideZero and NoDigitGrouping below take
        /// them as the hex values 0x10000000 and 0x20000000.
        /// </summary>
        GlobalText = 1 << 30,

        /// <summary>
        /// Bit 31.
        /// </summary>
        XmlSchema = 1L << 31,
        /// <summary>
        /// From here on the aliases reuse existing bits, so NumberWith3Decimals and
        /// ThreeDecimalDigits are the same value, 64, and cannot be told apart once stored.
        /// </summary>
        ThousandSeparators = DigitGrouping,
        NumberWith1Decimals = OneDecimalDigit,
        NumberWith3Decimals = ThreeDecimalDigits,
        NumberWith4Decimals = FourDecimalDigits,
        NumberWith5Decimals = FiveDecimalDigits,
        NumberWith6Decimals = SixDecimalDigits,
        NumberWith7Decimals = SevenDecimalDigits,
        NumberWithoutDecimals = NoDecimalDigits,
        Percentage = Percent,
        MonthDay = DateDDMM,
        MonthYear = DateMMYYYY,
        MonthYear2Digit = DateMMYY,
        Year2Digit = DateDDMMYY,
        HideZero = 0x10000000,
        NoDigitGrouping = 0x20000000,
        /// <summary>
        /// These three lie at bits 32, 33 and 34, beyond any int value, which is why the enum's
        /// underlying type must be long.
        /// </summary>
        Upper = 0x100000000,
        UniversalLogin = 0x200000000,
        WToken = 0x400000000,
    }
}
