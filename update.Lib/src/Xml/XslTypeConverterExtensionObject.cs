using System;
using System.Text;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using static update.Lib.TypeConverter;

namespace update.Lib.Xml
{
  /// <summary>
  /// Xsl type converter extension object.
  /// </summary>
  [Export(Name = "ReportExtensions/TypeConverter", Scope = "$transient")]
  public class XslTypeConverterExtensionObject
  {
    /// <summary>
    /// The converter is held for the whole life of this object and is used for every output string,
    /// so its culture decides separators, symbols and digit counts.
    /// </summary>
    private readonly ITypeConverter _typeConverter;

    /// <summary>
    /// Initializes a new instance of the <see cref="XslTypeConverterExtensionObject"/> class.
    /// </summary>
    /// <param name="typeConverter">The type converter.</param>
    /// <exception cref="T:System.ArgumentNullException"/>
    public XslTypeConverterExtensionObject([NotNull] ITypeConverter typeConverter)
    {
      if (typeConverter == null)
      {
        throw new ArgumentNullException("typeConverter");
      }

      _typeConverter = typeConverter;
    }

    /// <summary>
    /// Gets the type converter.
    /// </summary>
    /// <value>The type converter.</value>
    public ITypeConverter TypeConverter
    {
      get { return _typeConverter; }
    }

    /// <summary>
    /// Formats the date.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>A invariant date string.</returns>
    public string FormatDate(string value)
    {
      // A null format selects the invariant date string.
      return FormatDate(value, null);
    }

    /// <summary>
    /// Formats the date.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="format">The format.</param>
    /// <returns>
    /// A formatted date string.
    /// </returns>
    public string FormatDate(string value, string format)
    {
      TypeConverterDateStringType dateStringType = TypeConverterDateStringType.Invariant;

      if (!string.IsNullOrEmpty(format))
      {
        // The format name is matched against the enum names without regard to case, so "invariant"
        // and "Invariant" select the same value.
        dateStringType = Enum<TypeConverterDateStringType>.Parse(format, true);
      }

      DateTime date = _typeConverter.ToDate(value);

      return _typeConverter.ToString(date, dateStringType);
    }

    /// <summary>
    /// Formats the number.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>A invariant number string.</returns>
    public string FormatNumber(string value)
    {
      return FormatNumber(value, null);
    }

    /// <summary>
    /// Formats the number.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="format">The format.</param>
    /// <returns>A formatted number string.</returns>
    public string FormatNumber(string value, string format)
    {
      TypeConverterNumberValueType numberValueType = TypeConverterNumberValueType.Invariant;

      if (!string.IsNullOrEmpty(format))
      {
        numberValueType = Enum<TypeConverterNumberValueType>.Parse(format, true);
      }

      // The input is always read as an invariant number, with 0 as the fallback, and only the
      // output side uses the requested format. "1234.5" is therefore read the same way under every
      // culture.
      double number = InvariantTypeConverter.ToDouble(value, 0, TypeConverterNumberValueType.Invariant);

      return _typeConverter.ToString(number, numberValueType);
    }

    /// <summary>
    /// Formats the boolean.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>A invariant boolean string.</returns>
    public string FormatBoolean(string value)
    {
      // Input that cannot be read as a boolean becomes false before it is formatted.
      bool number = InvariantTypeConverter.ToBoolean(value, false);

      return _typeConverter.ToString(number);
    }

    /// <summary>
    /// Builds the excel number format.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>A string containing the excel number format.</returns>
    public string BuildExcelNumberFormat(string value)
    {
      // The pattern has three sections, chosen by threshold: at least one million, at least one
      // thousand, and the rest. {T} stands for the group separator, {LD} for the decimal part and
      // {D} for the decimal digits.
      string result = "[>=1000000]#\\{T}###\\{T}##{LD};[>=1000]#\\{T}##{LD};#{LD}";

      int decimalDigits = _typeConverter.NumberFormatInfo.NumberDecimalDigits;

      // A culture with no group separator gets one plain section with no thresholds.
      if (string.IsNullOrEmpty(_typeConverter.NumberFormatInfo.NumberGroupSeparator))
      {
        result = "#{LD}";
      }

      // Only the exact, case-sensitive string "float" adds decimals, and a null value throws here.
      // With 2 decimal digits, {LD} becomes "0.00", giving "#\,###\,##0.00" for values of at least
      // one million when the separator is ",".
      if (value.Equals("float") && decimalDigits > 0)
      {
        //Add Decimals
        result = result.Replace("{LD}", "0.{D}");
        var temp = new StringBuilder();

        for (int i = 0; i < decimalDigits; i++)
        {
          temp.Append("0");
        }

        result = result.Replace("{D}", temp.ToString());
      }
      else
      {
        // Integer formats and cultures with zero decimal digits get a bare digit placeholder.
        result = result.Replace("{LD}", "#");
      }

      // The separator is substituted last and sits behind a backslash in the template, so it is
      // written as a literal character and not read as a format symbol.
      result = result.Replace("{T}", _typeConverter.NumberFormatInfo.NumberGroupSeparator);

      return result;
    }

    /// <summary>
    /// Builds the excel percent format.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>A string containing the excel percent format.</returns>
    public string BuildExcelPercentFormat(string value)
    {
      // {P} is replaced with the culture's percent symbol escaped by a backslash. The symbol is
      // then printed literally and does not make the value scale by 100 again.
      string result = "#{LD}{P}";
      int decimalDigits = _typeConverter.NumberFormatInfo.PercentDecimalDigits;
      // This uses the percent decimal digits, not the number decimal digits. With 2 digits the
      // result is "#0.00\%".
      if (value.Equals("float") && decimalDigits > 0)
      {
        //Add Decimals
        result = result.Replace("{LD}", "0.{D}");
        var temp = new StringBuilder();

        for (int i = 0; i < decimalDigits; i++)
        {
          temp.Append("0");
        }

        result = result.Replace("{D}", temp.ToString());
      }
      else
      {
        result = result.Replace("{LD}", "#");
      }

      result = result.Replace("{P}", @"\" + _typeConverter.NumberFormatInfo.PercentSymbol);
      return result;
    }

    /// <summary>
    /// Converts to excel time.
    /// </summary>
    /// <param name="time">The time.</param>
    /// <returns>
    /// The excel date and time.
    /// </returns>
    public DateTime ToExcelTime(string time)
    {
      DateTime result;

      // The date 1899-12-31 is fixed and only the time is taken from the input, so "08:30" parses
      // as 1899-12-31 08:30. The invariant culture is used, so the colon is always the separator.
      bool succeeded = DateTime.TryParseExact("1899-12-31T" + time, "yyyy-MM-dTHH:mm", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result);

      // The second format is tried only on long enough input, for example "08:30:15.250", which is
      // 12 characters.
      if (!succeeded && time.Length >= 12)
      {
        succeeded = DateTime.TryParseExact("1899-12-31T" + time, "yyyy-MM-dTHH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result);
      }

      if (!succeeded)
      {
        // Input that matches neither format falls back to midnight of the fixed date instead of
        // throwing.
        result = new DateTime(1899, 12, 31);
      }

      return result;
    }
  }
}
