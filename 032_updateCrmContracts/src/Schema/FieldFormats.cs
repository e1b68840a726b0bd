using System;

namespace update.Crm.Contracts.Schema
{
    /// <summary>
    /// Combinable display formats; bits 28 and 29 are unused.
    /// </summary>
    [Flags]
    public enum FieldFormats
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
        GlobalText = 1 << 30,

        /// <summary>
        /// 1 &lt;&lt; 31 gives the sign bit, so this value is negative as an int.
        /// </summary>
        XmlSchema = 1 << 31
    }
}
