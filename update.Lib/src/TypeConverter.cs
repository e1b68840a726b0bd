using System;
using System.Globalization;
using System.Linq;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using ExportAttribute = update.Lib.Contracts.ExportAttribute;


namespace update.Lib
{
	[Export(typeof (ITypeConverter))]
	public class TypeConverter : ITypeConverter, ITypeConverterNonCLS
	{
		/// <summary>
		/// Both shared converters are built while the type is initialised, from the culture current
		/// at that moment, so later culture changes on the thread do not reach them.
		/// </summary>
		private readonly static ITypeConverter    _invariantypeConverter = CreateInvariantTypeConverter();
		private readonly static ITypeConverter    _xmlTypeConverter      = CreateXmlTypeConverter();
		/// <summary>
		/// Defaults give a culture-free converter with '1' and '0' as truth characters and ".-" and
		/// "%" as suffixes; the static factories replace all of these.
		/// </summary>
		private          string                   _amountPostfix    = ".-";
		private          char                     _booleanFalse     = '0';
		private          char                     _booleanTrue      = '1';
		private          IDateTimeFormat          _dateTimeFormat;
		private          bool                     _isLenient        = true;
		private          NumberFormatInfo         _numberFormatInfo;
		private          string                   _percentPostfix   = "%";


		/// <summary>
		/// Creates a new instance of <see cref="TypeConverter"/> class.
		/// </summary>
		public TypeConverter()
		{
			// The instance keeps this shared NumberFormatInfo and never alters it; assign a clone
			// through the property before changing separators.
			_numberFormatInfo = CultureInfo.InvariantCulture.NumberFormat;
			_dateTimeFormat   = Lib.DateTimeFormat.CreateInvariant();
		}


		/// <summary>
		/// Returns a type converter that uses a culture that is neutral to XML based on a hyphen notation with negative suffix.
		/// </summary>		
		public static ITypeConverter XmlTypeConverter
		{
			get { return _xmlTypeConverter; }
		}

		/// <summary>
		/// Returns an invariant type converter.
		/// </summary>
		public static ITypeConverter InvariantTypeConverter
		{
			get { return _invariantypeConverter; }
		}

		#region ITypeConverter Members

		public virtual bool Lenient
		{
			get { return _isLenient; }
			set { _isLenient = value; }
		}

		public virtual IDateTimeFormat DateTimeFormat
		{
			get { return _dateTimeFormat; }
			set { _dateTimeFormat = value; }
		}

		public virtual NumberFormatInfo NumberFormatInfo
		{
			get { return _numberFormatInfo; }
			set { _numberFormatInfo = value; }
		}

		public virtual char BooleanTrue
		{
			get { return _booleanTrue; }
			set { _booleanTrue = value; }
		}

		public virtual char BooleanFalse
		{
			get { return _booleanFalse; }
			set { _booleanFalse = value; }
		}

		/// <summary>
		/// When true, formatting writes an empty string for zero numbers, DateTime.MinValue and
		/// TimeSpan.Zero, while parsing turns empty input into the default value.
		/// </summary>
		public virtual bool ZeroIsEmpty { get; set; }

		public virtual string AmountPostfix
		{
			get { return _amountPostfix; }
			set
			{
				// Null is refused so the suffix can be appended and trimmed without checks; use
				// string.Empty to turn the suffix off.
				if (value == null)
					throw new ArgumentNullException("value");

				_amountPostfix = value;
			}
		}

		public virtual string PercentPostfix
		{
			get { return _percentPostfix; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				_percentPostfix = value;
			}
		}

		public virtual DateTime ToDate(string value)
		{
			return ToDate(value, DateTime.MinValue);
		}

		/// <summary>
		/// Exactly eight digits is read as the compact year-month-day form before the display
		/// format is tried, so "20240131" never reaches the display parser. Only FormatException is
		/// caught; any other exception escapes even when Lenient is set.
		/// </summary>
		public virtual DateTime ToDate(string value, DateTime defaultValue)
		{
			try
			{
				if (value != null && value.Length == 8 && value.IsDigit())
					return DateTools.FromYYYYMMDD(value);

				return DateTools.FromDisplayDate(value, DateTimeFormat);
			}
			catch (FormatException)
			{
				if (Lenient)
					return defaultValue;

				throw;
			}
		}
	
		public virtual TimeSpan ToTime(string value)
		{
			return ToTime(value, TimeSpan.Zero);
		}

		public virtual TimeSpan ToTime(string value, TimeSpan defaultValue)
		{
			try
			{
				// The digit-only compact forms are chosen by length alone: 4 is HHMM, 6 is HHMMSS,
				// 9 is HHMMSS plus milliseconds. Any other length, such as 5 digits, falls through
				// to the display parser.
				if (!string.IsNullOrEmpty(value) && value.IsDigit())
				{
					if (value.Length == 4)
						return TimeTools.FromHHMM(value);
					if (value.Length == 6)
						return TimeTools.FromHHMMSS(value);
					if (value.Length == 9)
						return TimeTools.FromHHMMSSTTT(value);
				}
				return TimeTools.FromDisplayTime(value, DateTimeFormat);
			}
			catch (FormatException)
			{
				if (Lenient)
					return defaultValue;

				throw;
			}
		}
    
		public virtual DateTime ToDateTime(string dateValue, string timeValue)
		{
			return ToDateTime(dateValue, timeValue, DateTime.MinValue);
		}

		/// <summary>
		/// Date and time are both read in display format and added, so "31.01.2024" and "13:45"
		/// give 13:45 on that day. If either part fails, the whole value becomes the default.
		/// </summary>
		public virtual DateTime ToDateTime(string dateValue, string timeValue, DateTime defaultValue)
		{
			try
			{
				var date = DateTools.FromDisplayDate(dateValue, DateTimeFormat);
				var time = TimeTools.FromDisplayTime(timeValue, DateTimeFormat);
				return date.Add(time);
			}
			catch (FormatException)
			{
				if (Lenient)
					return defaultValue;

				throw;
			}
		}

		/// <summary>
		/// This overload has no default and ignores Lenient, so a bad value always throws.
		/// </summary>
		public virtual DateTime ToDateTime(string value)
		{
			return DateTools.FromDisplayDate(value, DateTimeFormat);
		}

		public virtual DateTime ToDateTime(string value, DateTime defaultValue)
		{
			try
			{
				return DateTools.FromDisplayDate(value, DateTimeFormat);
			}
			catch (FormatException)
			{
				if (Lenient)
					return defaultValue;

				throw;
			}
		}

		/// <summary>
		/// An empty string is always false, even when Lenient is off. Only the first character is
		/// tested, so with the defaults "1xyz" is true and "0abc" is false.
		/// </summary>
		public virtual bool ToBoolean(string value, bool defaultValue)
		{
			if (value == null)
			{
				if (!Lenient)
					throw new FormatException("Cannot convert a value of null to a boolean.");

				return defaultValue;
			}

			if (0 >= value.Length)
				return false;

			if (BooleanTrue == value[0])
				return true;

			if (BooleanFalse == value[0])
				return false;

			if (!Lenient)	
				throw new FormatException(string.Format("Value '{0}' could not be converted to a boolean. Only values '{1}' and '{2}' are allowed.", value, BooleanTrue, BooleanFalse));

			return defaultValue;
		}


		/// <summary>
		/// Converts a string representation of a 16-bit signed integer value to its 16-bit signed integer equivalent value using the specified default value <see cref="defaultValue"/>.
		/// </summary>
		/// <exception cref="OverflowException">The 32-bit integer value converted from string is outside the range of a 16-bit integer value.</exception>
		/// <returns>
		/// A 16-bit signed number equivalent to the numeric value in the specified string <see cref="value"/>.
		/// </returns>
		public virtual short ToInt16(string value, short defaultValue)
		{
			// The default passes through ToInt32 and is range-checked like parsed input. Overflow
			// always throws, even when Lenient is set: "40000" fails, while a lenient parse
			// failure returns the default.
			var value32 = ToInt32(value, defaultValue);

			if (value32 < short.MinValue || value32 > short.MaxValue)
				throw new OverflowException(string.Format(CultureInfo.InvariantCulture, "Value {0} cannot be stored in a variable of type Int16.", value32));

			return (short) value32;
		}

		public virtual int ToInt32(string value, int defaultValue)
		{
			if (string.IsNullOrEmpty(value))
				return defaultValue;

			// Whitespace-only input counts as empty and returns the default without raising,
			// whatever Lenient is.
			value = value.Trim();
			if (0 >= value.Length)
				return defaultValue;

			try
			{
				// Only leading sign, surrounding white space and group separators are allowed, so
				// "1,234" parses with a comma separator but "1.5" or "1e3" fails.
				// OverflowException is not caught and always propagates.
				return Int32.Parse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite, NumberFormatInfo);
			}
			catch (FormatException)
			{
				if (Lenient)
					return defaultValue;

				throw;
			}
		}

		/// <summary>
		/// Converts a string representation of a 64-bit signed integer value to its 64-bit signed integer equivalent value.
		/// A parameter specifies the default value for the operation if value cannot be parsed.
		/// </summary>
		/// <param name="value">A string representation of an integer.</param>
		/// <param name="defaultValue">Determines whether to return the default value or raise an exception if value cannot be converted.</param>
		/// <exception cref="FormatException">value does not consist of an optional sign followed by a sequence of digits (0 through 9).</exception>
		/// <exception cref="OverflowException">value represents a number less than Int64.MinValue or greater than Int64.MaxValue.</exception>
		/// <returns>
		/// A 64-bit signed integer equivalent to the numeric value in value.
		/// </returns>		
		public virtual long ToInt64(string value, long defaultValue)
		{
			if (string.IsNullOrEmpty(value))
				return defaultValue;

			value = value.Trim();
			if (0 >= value.Length)
				return defaultValue;

			try
			{
				// Same rules as ToInt32: OverflowException propagates, and only FormatException
				// can turn into the default.
				return Int64.Parse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite, NumberFormatInfo);
			}
			catch (FormatException)
			{
				if (Lenient)
					return defaultValue;

				throw;
			}
		}

		/// <summary>
		/// Converts a string representation of a double precision floating-point value to its double precision floating-point equivalent value using the specified default value <see cref="defaultValue"/>.
		/// </summary>
		public virtual double ToDouble(string value, double defaultValue, TypeConverterNumberValueType numberType)
		{
			if (string.IsNullOrEmpty(value))
				return defaultValue;

			value = value.Trim();
			if (0 >= value.Length)
				return defaultValue;

			// The suffix is stripped once, so with "%" the input "12.5%" becomes "12.5". Text that
			// is only the suffix becomes empty, then fails to parse and follows the Lenient rule.
			if ((numberType == TypeConverterNumberValueType.Percent) && !string.IsNullOrEmpty(PercentPostfix))
				value = value.TrimEnd(PercentPostfix, StringComparison.CurrentCulture);

			if ((numberType == TypeConverterNumberValueType.Amount) && !string.IsNullOrEmpty(AmountPostfix))
				value = value.TrimEnd(AmountPostfix, StringComparison.CurrentCulture);

			try
			{
				// This uses the Float and AllowThousands styles of Double.Parse, which are wider
				// than the integer parsers: exponents and decimal points are accepted.
				return Double.Parse(value, NumberFormatInfo);
			}
			catch (FormatException)
			{
				if (Lenient)
					return defaultValue;

				throw;
			}
		}










		/// <summary>
		/// Converts a string representation of a unsigned 16-bit integer value to its unsigned 16-bit integer equivalent value using the specified default value <see cref="defaultValue"/>.
		/// </summary>
		/// <exception cref="OverflowException">The unsigned 32-bit integer value converted from string is outside the range of an unsigned 16-bit integer value.</exception>
		/// <returns>
		/// An unsigned 16-bit number equivalent to the numeric value in the specified string <see cref="value"/>.
		/// </returns>
		[CLSCompliant(false)]
		public ushort ToUInt16(string value, ushort defaultValue)
		{
			var value32 = ToUInt32(value, defaultValue);

			// ToUInt32 allows a leading sign but rejects negative values other than zero with
			// OverflowException, so "-5" throws rather than falling back.
			if (value32 > ushort.MaxValue)
				throw new OverflowException(string.Format(CultureInfo.InvariantCulture, "Value {0} cannot be stored in a variable of type unsigned Short.", value32));

			return (ushort) value32;
		}

		[CLSCompliant(false)]
		public virtual uint ToUInt32(string value, uint defaultValue)
		{
			if (string.IsNullOrEmpty(value))
				return defaultValue;

			value = value.Trim();
			if (0 >= value.Length)
				return defaultValue;

			try
			{
				// Values above UInt32.MaxValue, and negative values, throw OverflowException
				// whatever Lenient is.
				return UInt32.Parse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite, NumberFormatInfo);
			}
			catch (FormatException)
			{
				if (Lenient)
					return defaultValue;

				throw;
			}
		}

		/// <summary>
		/// Converts a string representation of an unsigned 64-bit signed integer value to its unsigned 64-bit signed integer equivalent value.
		/// A parameter specifies the default value for the operation if value cannot be parsed.
		/// </summary>
		/// <param name="value">A string representation of an unsigned integer.</param>
		/// <param name="defaultValue">Determines whether to return the default value or raise an exception if value cannot be converted.</param>
		/// <exception cref="FormatException">value does not consist of an optional sign followed by a sequence of digits (0 through 9).</exception>
		/// <exception cref="OverflowException">value represents a number less than UInt64.MinValue or greater than UInt64.MaxValue.</exception>
		/// <returns>
		/// An unsigned 64-bit signed integer equivalent to the numeric value in value.
		/// </returns>		
		[CLSCompliant(false)]
		public ulong ToUInt64(string value, ulong defaultValue)
		{
			if (string.IsNullOrEmpty(value))
				return defaultValue;

			value = value.Trim();
			if (0 >= value.Length)
				return defaultValue;

			try
			{
				return UInt64.Parse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingWhite, NumberFormatInfo);
			}
			catch (FormatException)
			{
				if (Lenient)
					return defaultValue;

				throw;
			}
		}


		/// <summary>
		/// Converts the specified <paramref name="value"/> to its date string equivalent using the specified <paramref name="valueType"/>.
		/// </summary>
		/// <param name="value">The value to convert to a string.</param>
		/// <param name="valueType">Specifies the format of the returned string - i.e. date string, time string or datetime string.</param>
		/// <returns>A string representation of the specified <paramref name="value"/>.</returns>
		public virtual string ToString(DateTime value, TypeConverterDateStringType valueType)
		{
			return ToString(value, valueType, this.DateTimeFormat);
		}

		/// <summary>
		/// Converts the specified <paramref name="value"/> to its date string equivalent using the specified <paramref name="valueType"/>.
		/// </summary>
		/// <param name="value">The value to convert to a string.</param>
		/// <param name="valueType">Specifies the format of the returned string - i.e. date string, time string or datetime string.</param>
		/// <param name="dateTimeFormat"></param>
		/// <returns>A string representation of the specified <paramref name="value"/>.</returns>
		public virtual string ToString(DateTime value, TypeConverterDateStringType valueType, [NotNull] IDateTimeFormat dateTimeFormat)
		{
			// The format is checked before the ZeroIsEmpty test, so a null format throws even for
			// DateTime.MinValue.
			if (dateTimeFormat == null)
				throw new ArgumentNullException("dateTimeFormat");

			if (ZeroIsEmpty && (value == DateTime.MinValue))
				return string.Empty;

			switch (valueType)
			{
				case TypeConverterDateStringType.Date:
					return DateTools.ToDisplayDate(value, dateTimeFormat);
				case TypeConverterDateStringType.DateTimeHHMM:
					// A separator character of zero means no separator, and date and time are
					// joined directly, as in "20240131" followed by "1345".
					if (dateTimeFormat.DateTimeSeparatorChar == 0)
						return string.Format("{0}{1}", DateTools.ToDisplayDate(value, dateTimeFormat), ToString(value.TimeOfDay, TypeConverterTimeStringType.TimeHHMM));

					// The time part is formatted with this instance's DateTimeFormat, not the
					// dateTimeFormat argument. Only the date part and the separator use the
					// argument.
					return string.Format("{0}{2}{1}", DateTools.ToDisplayDate(value, dateTimeFormat), ToString(value.TimeOfDay, TypeConverterTimeStringType.TimeHHMM), dateTimeFormat.DateTimeSeparatorChar);
				case TypeConverterDateStringType.DateTimeHHMMSS:
					if  (dateTimeFormat.DateTimeSeparatorChar == 0)
						return string.Format("{0}{1}", DateTools.ToDisplayDate(value, dateTimeFormat), ToString(value.TimeOfDay, TypeConverterTimeStringType.TimeHHMMSS));

					return string.Format("{0}{2}{1}", DateTools.ToDisplayDate(value, dateTimeFormat), ToString(value.TimeOfDay, TypeConverterTimeStringType.TimeHHMMSS), dateTimeFormat.DateTimeSeparatorChar);
				case TypeConverterDateStringType.DateTimeHHMMSSTTT:
					if (dateTimeFormat.DateTimeSeparatorChar == 0)
						return string.Format("{0}{1}", DateTools.ToDisplayDate(value, dateTimeFormat), ToString(value.TimeOfDay, TypeConverterTimeStringType.TimeHHMMSSTTT));
				
					// With the ISO-style 'T' separator, midnight is written as the date alone, so
					// parsing it back yields the same value.
					if ((value.TimeOfDay == TimeSpan.Zero) && (dateTimeFormat.DateTimeSeparatorChar == 'T'))
						return DateTools.ToDisplayDate(value, dateTimeFormat);

					return string.Format("{0}{2}{1}", DateTools.ToDisplayDate(value, dateTimeFormat), ToString(value.TimeOfDay, TypeConverterTimeStringType.TimeHHMMSSTTT), dateTimeFormat.DateTimeSeparatorChar);
				case TypeConverterDateStringType.TimeHHMM:
					return ToString(value.TimeOfDay, TypeConverterTimeStringType.TimeHHMM);
				case TypeConverterDateStringType.TimeHHMMSS:
					return ToString(value.TimeOfDay, TypeConverterTimeStringType.TimeHHMMSS);
				case TypeConverterDateStringType.TimeHHMMSSTTT:
					return ToString(value.TimeOfDay, TypeConverterTimeStringType.TimeHHMMSSTTT);
				case TypeConverterDateStringType.YYYYMMDD:
					// This uses DateTools directly and does not respect ZeroIsEmpty beyond the
					// check above.
					return DateTools.ToYYYYMMDD(value);					
				case TypeConverterDateStringType.Iso8601Date:
					return string.Format(CultureInfo.InvariantCulture, "{0:d4}-{1:d2}-{2:d2}", value.Year, value.Month, value.Day);
				case TypeConverterDateStringType.Iso8610Time:
					// This enum member is named Iso8610Time, and the name must be used as written.
					// It formats only the time of day with milliseconds.
					return string.Format(CultureInfo.InvariantCulture, "{0:d2}:{1:d2}:{2:d2}.{3:d3}", value.Hour, value.Minute, value.Second, value.Millisecond);
				case TypeConverterDateStringType.Iso8601DateTime:
					return string.Format(CultureInfo.InvariantCulture, "{0:d4}-{1:d2}-{2:d2}T{3:d2}:{4:d2}:{5:d2}.{6:d3}", value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, value.Millisecond);
				default:
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported value '{0}' for argument 'dateType'.", valueType), "valueType");
			}
		}

		/// <summary>
		/// Any type other than YYYYMMDD goes through ToDate, so an unparsable string becomes
		/// DateTime.MinValue when Lenient is set. ZeroIsEmpty may then turn that into an empty
		/// string.
		/// </summary>
		public string ToString(string value, TypeConverterDateStringType valueType)
		{
			if (valueType == TypeConverterDateStringType.YYYYMMDD)
				return DateTools.ToYYYYMMDD(value, this.DateTimeFormat);

			return ToString(ToDate(value), valueType);
		}

		/// <summary>
		/// Converts the specified <paramref name="value"/> to its date/time string equivalent using the specified <paramref name="valueType"/>.
		/// </summary>
		/// <param name="value">The value to convert to a string.</param>
		/// <param name="valueType">Specifies the format of the returned string - i.e. HH:MM, HH:MM:SS, HH:MM:SS:TTT.</param>
		/// <returns>A string representation of the specified <paramref name="value"/>.</returns>
		public virtual string ToString(TimeSpan value, TypeConverterTimeStringType valueType)
		{
			if (ZeroIsEmpty && (value == TimeSpan.Zero))
				return string.Empty;

			switch (valueType)
			{
				case TypeConverterTimeStringType.TimeHHMM:
					// Only Hours is used, not TotalHours, so spans of one day or more lose the
					// whole days: 1.02:30 is formatted as 02:30.
					return TimeTools.FormatTime(value.Hours, value.Minutes, DateTimeFormat);
				case TypeConverterTimeStringType.TimeHHMMSS:
					return TimeTools.FormatTime(value.Hours, value.Minutes, value.Seconds, DateTimeFormat);
				case TypeConverterTimeStringType.TimeHHMMSSTTT:
					return TimeTools.FormatTime(value.Hours, value.Minutes, value.Seconds, value.Milliseconds, DateTimeFormat);
				case TypeConverterTimeStringType.HHMM:
					return TimeTools.ToHHMM(value);
				case TypeConverterTimeStringType.HHMMSS:
					return TimeTools.ToHHMMSS(value);
				case TypeConverterTimeStringType.HHMMSSTTT:
					return TimeTools.ToHHMMSSTTT(value);
				case TypeConverterTimeStringType.Iso8601Time:					
					return string.Format(CultureInfo.InvariantCulture, "{0:d2}:{1:d2}:{2:d2}.{3:d3}", value.Hours, value.Minutes, value.Seconds, value.Milliseconds);
				default:
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported value '{0}'.", valueType), "valueType");
			}
		}

		/// <summary>
		/// Converts the specified <paramref name="value"/> to its truth indicator string equivalent <see cref="BooleanTrue"/> for true and <see cref="BooleanFalse"/> for false.
		/// </summary>
		/// <param name="value">Value to be converted to its truth indicator string equivalent.</param>		
		public virtual string ToString(bool value)
		{						
			if (value == false)
				return BooleanFalse.ToString();
			
			return BooleanTrue.ToString();
		}

		/// <summary>
		/// Converts the specified <paramref name="value"/> to its 16-bit number representation using the specified <paramref name="valueType"/>.
		/// </summary>
		/// <param name="value">16-bit number value to be converted.</param>
		/// <param name="valueType">Specifies the format of the return value - i.e. as number, percent or amount.</param>
		/// <returns>16-bit nummber converted to a string.</returns>
		public virtual string ToString(short value, TypeConverterNumberValueType valueType)
		{
			if (ZeroIsEmpty && (value == 0))
				return string.Empty;

			switch (valueType)
			{
				case TypeConverterNumberValueType.Percent:
					// "#,0" rounds to a whole number with grouping. For the integer types only
					// Decimal gives the plain digits.
					return value.ToString("#,0", NumberFormatInfo) + PercentPostfix;
				case TypeConverterNumberValueType.Number:
					return value.ToString("#,0", NumberFormatInfo);
				case TypeConverterNumberValueType.Decimal:
					return value.ToString(NumberFormatInfo);
				case TypeConverterNumberValueType.Amount:
					return value.ToString("#,0", NumberFormatInfo) + AmountPostfix;
				default:
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported value '{0}' for argument 'numberType'.", valueType));
			}
		}

		/// <summary>
		/// Converts the specified <paramref name="value"/> to its 32-bit number representation using the specified <paramref name="valueType"/>.
		/// </summary>
		/// <param name="value">32-bit number value to be converted.</param>
		/// <param name="valueType">Specifies the format of the return value - i.e. as number, percent or amount.</param>
		/// <returns>32-bit nummber converted to a string.</returns>
		public virtual string ToString(int value, TypeConverterNumberValueType valueType)
		{
			if (ZeroIsEmpty && (value == 0))
				return string.Empty;

			switch (valueType)
			{
				case TypeConverterNumberValueType.Percent:
					return value.ToString("#,0", NumberFormatInfo) + PercentPostfix;
				case TypeConverterNumberValueType.Number:
					return value.ToString("#,0", NumberFormatInfo);
				case TypeConverterNumberValueType.Decimal:
					return value.ToString(NumberFormatInfo);
				case TypeConverterNumberValueType.Amount:
					return value.ToString("#,0", NumberFormatInfo) + AmountPostfix;
				default:
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported value '{0}' for argument 'numberType'.", valueType));
			}
		}

		/// <summary>
		/// Converts the specified <paramref name="value"/> to its 64-bit number representation using the specified <paramref name="valueType"/>.
		/// </summary>
		/// <param name="value">64-bit number value to be converted.</param>
		/// <param name="valueType">Specifies the format of the return value - i.e. as number, percent or amount.</param>
		/// <returns>64-bit nummber converted to a string.</returns>		
		public virtual string ToString(long value, TypeConverterNumberValueType valueType)
		{
			if (ZeroIsEmpty && (value == 0L))
				return string.Empty;

			switch (valueType)
			{
				case TypeConverterNumberValueType.Percent:
					return value.ToString("#,0", NumberFormatInfo) + PercentPostfix;
				case TypeConverterNumberValueType.Number:
					return value.ToString("#,0", NumberFormatInfo);
				case TypeConverterNumberValueType.Decimal:
					return value.ToString(NumberFormatInfo);
				case TypeConverterNumberValueType.Amount:
					return value.ToString("#,0", NumberFormatInfo) + AmountPostfix;
				default:
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported value '{0}' for argument 'numberType'.", valueType));
			}
		}

		/// <summary>
		/// Converts the specified <paramref name="value"/> to its double precision floating-point number representation using the specified <paramref name="valueType"/>.
		/// </summary>
		/// <param name="value">64-bit floating-point number value to be converted.</param>
		/// <param name="valueType">Specifies the format of the return value - i.e. as floating-poin number, percent or amount.</param>
		/// <returns>64-bit floating-point number converted to a string.</returns>
		public virtual string ToString(double value, TypeConverterNumberValueType valueType)
		{
			return ToString(value, valueType, NumberFormatInfo);
		}

		/// <summary>
		/// Converts the specified <paramref name="value"/> to its double precision floating-point number representation using the specified <paramref name="valueType"/>.
		/// </summary>
		/// <param name="value">64-bit floating-point number value to be converted.</param>
		/// <param name="valueType">Specifies the format of the return value - i.e. as floating-poin number, percent or amount.</param>
		/// <param name="numberFormatInfo">Instance of <see cref="NumberFormatInfo"/> that supplies culture-specific formatting for number values returned by this method.</param>
		/// <returns>64-bit floating-point number converted to a string.</returns>
		public virtual string ToString(double value, TypeConverterNumberValueType valueType, NumberFormatInfo numberFormatInfo)
		{
			// Only an exact zero counts: the difference must be smaller than Double.Epsilon. A
			// value such as 1e-300 is still written out.
			if (this.ZeroIsEmpty && (Math.Abs(value - 0.0) < Double.Epsilon))
				return string.Empty;

			switch (valueType)
			{
				case TypeConverterNumberValueType.Percent:
					// "N" uses NumberDecimalDigits from the format in use, which is 2 in the
					// invariant format, so 12.345 is written "12.35". Note that the suffixes come
					// from this instance, not from numberFormatInfo.
					return value.ToString("N", numberFormatInfo) + PercentPostfix;
				case TypeConverterNumberValueType.Number:
					return value.ToString("N", numberFormatInfo);
				case TypeConverterNumberValueType.Decimal:
					return value.ToString(numberFormatInfo);
				case TypeConverterNumberValueType.Amount:
					return value.ToString("N", numberFormatInfo) + AmountPostfix;
				default:
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported value '{0}' for argument 'numberType'.", valueType));
			}
		}

		#endregion


		/// <summary>
		/// Creates a new instance of <see cref="TypeConverter"/> class that uses the neutral culture based on a hyphen notation with negative suffix.
		/// </summary>
		/// <returns>An instance of <see cref="ITypeConverter"/> that uses a culture that is neutral to XML.</returns>
		[NotNull]
		public static ITypeConverter CreateXmlTypeConverter()
		{
			// The clone copies the machine's current culture, then overrides only the decimal and
			// group settings. Negative patterns and the sign symbols still come from that culture.
			var numberFormatInfo = (NumberFormatInfo) NumberFormatInfo.CurrentInfo.Clone();
			numberFormatInfo.NumberDecimalSeparator     = ".";
			numberFormatInfo.PercentDecimalSeparator    = numberFormatInfo.NumberDecimalSeparator;
			numberFormatInfo.CurrencyDecimalSeparator   = numberFormatInfo.PercentDecimalSeparator;
			// Group sizes are set even though the separator is empty, so "#,0" and "N" produce
			// ungrouped digits such as "1234567".
			numberFormatInfo.NumberGroupSizes           = new[] {3};
			numberFormatInfo.PercentGroupSizes          = numberFormatInfo.NumberGroupSizes;
			numberFormatInfo.CurrencyGroupSizes         = numberFormatInfo.PercentGroupSizes;
			numberFormatInfo.NumberGroupSeparator       = string.Empty;
			numberFormatInfo.PercentGroupSeparator      = numberFormatInfo.NumberGroupSeparator;
			numberFormatInfo.CurrencyGroupSeparator     = numberFormatInfo.PercentGroupSeparator;

			return new TypeConverter
			{
				BooleanTrue        = 't',
				BooleanFalse       = 'f',
				ZeroIsEmpty        = true,
				AmountPostfix      = string.Empty,
				PercentPostfix     = string.Empty,
				NumberFormatInfo   = numberFormatInfo,
				DateTimeFormat     = Lib.DateTimeFormat.CreateXml()
			};
		}

		/// <summary>
		/// Creates a new instance of <see cref="TypeConverter"/> class that uses invariant culture.
		/// </summary>
		/// <returns>Instance of <see cref="ITypeConverter"/> that uses invariant culture.</returns>
		[NotNull]
		public static ITypeConverter CreateInvariantTypeConverter()
		{						
			// Unlike the XML variant, group sizes stay as the current culture sets them. That has
			// no visible effect, because the group separator is empty.
			var numberFormatInfo = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
			numberFormatInfo.NumberDecimalSeparator     = ".";
			numberFormatInfo.PercentDecimalSeparator    = numberFormatInfo.NumberDecimalSeparator;
			numberFormatInfo.CurrencyDecimalSeparator   = numberFormatInfo.PercentDecimalSeparator;
			numberFormatInfo.NumberGroupSeparator       = string.Empty;
			numberFormatInfo.PercentGroupSeparator      = numberFormatInfo.NumberGroupSeparator;
			numberFormatInfo.CurrencyGroupSeparator     = numberFormatInfo.PercentGroupSeparator;

			return new TypeConverter
			{
				BooleanTrue        = '1',
				BooleanFalse       = '0',
				ZeroIsEmpty        = true,
				AmountPostfix      = string.Empty,
				PercentPostfix     = string.Empty,
				NumberFormatInfo   = numberFormatInfo,
				DateTimeFormat     = Lib.DateTimeFormat.CreateInvariant()
			};
		}

		/// <summary>
		/// Creates a <see cref="NumberFormatInfo"/> instance based on current culture. The formatting is modified using supplied values.
		/// </summary>
		/// <param name="groupSeparator">String to separate groups of digits to the left of the decimal in a number.</param>
		/// <param name="decimalSeparator">String to be used as the decimal point.</param>
		/// <param name="decimalDigits">Number of decimal places precision.</param>
		/// <exception cref="ArgumentNullException">One of the arguments has value null.</exception>
		/// <returns><see cref="NumberFormatInfo"/> based on current culture adjusted with supplied values.</returns>
		[NotNull]
		public static NumberFormatInfo CreateNumberFormatInfo([NotNull] string groupSeparator = ".", [NotNull] string decimalSeparator = ",", int decimalDigits = 2)
		{
			if (groupSeparator == null)
				throw new ArgumentNullException("groupSeparator");

			if (decimalSeparator == null)
				throw new ArgumentNullException("decimalSeparator");

			// A single NUL character is a way to ask for no separator. Note that the default
			// arguments use "." for grouping and "," for decimals, not the invariant ones.
			if (groupSeparator == "\0")
				groupSeparator = string.Empty;

			if (decimalSeparator == "\0")
				decimalSeparator = string.Empty;

			var numberFormatInfo = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
			numberFormatInfo.CurrencyDecimalSeparator = decimalSeparator;
			numberFormatInfo.CurrencyGroupSeparator   = groupSeparator;
			// The currency, percent and number settings are all given the same values, so every
			// "N", "P" and "C" format agrees.
			numberFormatInfo.CurrencyGroupSizes       = new[] { 3 };
			numberFormatInfo.CurrencyDecimalDigits    = decimalDigits;
			
			numberFormatInfo.PercentDecimalSeparator  = decimalSeparator;
			numberFormatInfo.PercentGroupSeparator    = groupSeparator;
			numberFormatInfo.PercentDecimalDigits     = decimalDigits;
			numberFormatInfo.PercentGroupSizes        = new[] { 3 };

			numberFormatInfo.NumberDecimalDigits      = decimalDigits;
			numberFormatInfo.NumberDecimalSeparator   = decimalSeparator;
			numberFormatInfo.NumberGroupSeparator     = groupSeparator;
			numberFormatInfo.NumberGroupSizes         = new[] { 3 };
			return numberFormatInfo;
		}
	}
}
