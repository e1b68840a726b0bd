using System;
using System.Globalization;
using System.Xml;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Geolocation;
using update.Lib.Contracts.Parse;
using update.Lib.Extensions;
using update.Lib.Xml;

namespace update.Crm.Filters
{
    /// <summary>
    /// Provides implementations of <see cref="IFilterValueFunction"/> for custom functions.
    /// </summary>
    public static class FilterValueFunctions
    {
        private static readonly DefaultFilterValueFunction _default = new DefaultFilterValueFunction();
        private static readonly TimePartFilterValueFunction _timePart = new TimePartFilterValueFunction();
        private static readonly DatePartFilterValueFunction _datePart = new DatePartFilterValueFunction();
        private static readonly GeoDistanceFilterValueFunction _geoDistance = new GeoDistanceFilterValueFunction();
        private static readonly RegularExpressionFilterValueFunction _regularExpression = new RegularExpressionFilterValueFunction();

        #region Methods

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Just large.")]
#endif
        [NotNull]
        public static IFilterValueFunction GetFunction(this FilterValueFunction function)
        {
            switch (function)
            {
                case FilterValueFunction.GeoDistance:
                    return _geoDistance;
                case FilterValueFunction.RegularExpression:
                    return _regularExpression;
                case FilterValueFunction.TimeHour:
                case FilterValueFunction.TimeMinute:
                case FilterValueFunction.TimeSecond:
                case FilterValueFunction.TimeMillisecond:
                case FilterValueFunction.TimeDayPart:
                    return _timePart;
                case FilterValueFunction.DateDay:
                case FilterValueFunction.DateMonth:
                case FilterValueFunction.DateYear:
                case FilterValueFunction.DateQuarter:
                case FilterValueFunction.DateWeek:
                case FilterValueFunction.DateDayOfWeek:
                case FilterValueFunction.DateWeekend:
                case FilterValueFunction.Holiday:
                    return _datePart;
                default:
                    return _default;
            }
        }

        [NotNull]
        public static IFilterValueFunction GetFunction(string function)
        {
            FilterValueFunction value;
            if (TryParseFilterValueFunction(function, out value))
                return GetFunction(value);

            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to get filter value function! Function '{0}' is not supported.", function));
        }

        public static bool TryParseFilterValueFunction(string function, out FilterValueFunction filterValueFunction)
        {
            if (string.Compare(function, "$GeoDistance", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(function, "DISTANCE", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterValueFunction = FilterValueFunction.GeoDistance;
                return true;
            }

            if (string.Compare(function, "$RegEx", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(function, "REGEX", StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(function, "REGEXP", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterValueFunction = FilterValueFunction.RegularExpression;
                return true;
            }

            if (string.Compare(function, "DATEPART", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterValueFunction = FilterValueFunction.DateDay;
                return true;
            }

            if (string.Compare(function, "TIMEPART", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filterValueFunction = FilterValueFunction.TimeHour;
                return true;
            }

            if (Enum.TryParse(function, true, out filterValueFunction))
                return true;

            if (Enum.TryParse("Date" + function, true, out filterValueFunction))
                return true;

            return false;
        }

        public static FilterValueFunction ParseFilterValueFunction(string function)
        {
            FilterValueFunction filterValueFunction;
            if (!TryParseFilterValueFunction(function, out filterValueFunction))
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to parse filter value function! Function '{0}' is not supported.", function));

            return filterValueFunction;
        }

#if CODE_ANALYSIS
        [SuppressMessage("Microsoft.Design", "CA1038:EnumeratorsShouldBeStronglyTyped", Justification = "Dynamically typed writer implementation")]
#endif
        private static string ToString(FilterValueFunction function)
        {
            return ((int) function).ToString(CultureInfo.InvariantCulture);
        }

        #endregion Methods

        private sealed class DefaultFilterValueFunction : IFilterValueFunction
        {
            #region IFilterValueFunction Members

            public string Format(FieldIdFilterValue value, string field)
            {
                switch (value.Function)
                {
                    case FilterValueFunction.Sum:
                        return string.Format(CultureInfo.InvariantCulture, "SUM({0})", field);
                    case FilterValueFunction.Count:
                        return string.Format(CultureInfo.InvariantCulture, "COUNT()");
                    default:
                        return field;
                }
            }

            public FieldIdFilterValue Parse(string identifier, ITokenReader reader)
            {
                reader.Read(TokenType.ParenthesisLeft);

                var filterValueFunction = (FilterValueFunction) Enum.Parse(typeof (FilterValueFunction), identifier, true);

                FieldIdFilterValue filterValue;
                if (filterValueFunction == FilterValueFunction.Count && reader.Is(TokenType.ParenthesisRight))
                {
                    filterValue = new FieldIdFilterValue
                                  {
                                      FieldId = 4230,
                                      Function = filterValueFunction
                                  };
                }
                else
                {
                    filterValue = FilterParser.ParseField(reader.Read(TokenType.Identifier).Value);
                    filterValue.Function = filterValueFunction;
                }

                reader.Read(TokenType.ParenthesisRight);

                return filterValue;
            }

            public void ValueToXml(FieldIdFilterValue value, XmlWriter writer)
            {
                switch (value.Function)
                {
                    case FilterValueFunction.Sum:
                        writer.WriteElementString("FOp", "12");
                        break;
                    case FilterValueFunction.Count:
                        writer.WriteElementString("FOp", "13");
                        break;
                    default:
                        writer.WriteElementString("Function", FilterValueFunctions.ToString(value.Function));
                        break;
                }
            }

            public void XmlToValue(XmlNode node, FieldIdFilterValue value)
            {
                // Do nothing.
            }

            #endregion IFilterValueFunction Members
        }

        private sealed class GeoDistanceFilterValueFunction : IFilterValueFunction
        {
            #region IFilterValueFunction Members

            public string Format(FieldIdFilterValue value, string field)
            {
                if (value.FunctionArguments is FieldUid)
                {
                    var uid = (FieldUid) value.FunctionArguments;

                    return string.Format(CultureInfo.InvariantCulture, "$GeoDistance({0},$cur({1},{2}))", field, uid.InfoAreaId, uid.FieldId);
                }

                var location = (value.FunctionArguments == null) ? Location.Zero : (Location) value.FunctionArguments;

                return string.Format(CultureInfo.InvariantCulture, "$GeoDistance({0},{1},{2})", field, location.Lat.ToString(NumberFormatInfo.InvariantInfo), location.Lng.ToString(NumberFormatInfo.InvariantInfo));
            }

            public FieldIdFilterValue Parse(string identifier, ITokenReader reader)
            {
                reader.Read(TokenType.ParenthesisLeft);

                FieldIdFilterValue function = FilterParser.ParseField(reader.Read(TokenType.Identifier).Value);
                function.Function = FilterValueFunction.GeoDistance;

                reader.Read(TokenType.Separator); // Comma.

                Token token = reader.Peek();
                if (token.TokenType == TokenType.Identifier && string.Compare(token.Value, "$cur", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    reader.Read(TokenType.Identifier);
                    reader.Read(TokenType.ParenthesisLeft);

                    string infoAreaId = reader.Read(TokenType.Identifier).Value;
                    reader.Read(TokenType.Separator); // Comma.

                    string fieldId = reader.Read(TokenType.NumberDecimal).Value;
                    reader.Read(TokenType.ParenthesisRight);

                    function.FunctionArguments = new FieldUid(infoAreaId, fieldId.TryParseInt32(-1));
                }
                else if (token.TokenType == TokenType.NumberDecimal)
                {
                    string lat = reader.Read(TokenType.NumberDecimal).Value;
                    reader.Read(TokenType.Separator); // Comma.

                    string lng = reader.Read(TokenType.NumberDecimal).Value;
                    function.FunctionArguments = new Location(double.Parse(lat, NumberFormatInfo.InvariantInfo), double.Parse(lng, NumberFormatInfo.InvariantInfo));
                }
                else
                {
                    throw new FormatException(string.Format(CultureInfo.InvariantCulture, "Invalid geo-location expression! Unexpected token {0}. Valid expressions are '$GeoDistance(field,lat,lng)' or '$GeoDistance(field,$cur(infoAreaId,fieldId))'.", token));
                }

                reader.Read(TokenType.ParenthesisRight);

                return function;
            }

            public void ValueToXml(FieldIdFilterValue value, XmlWriter writer)
            {
                writer.WriteElementString("Function", FilterValueFunctions.ToString(value.Function));

                if (value.FunctionArguments is FieldUid)
                {
                    var uid = (FieldUid) value.FunctionArguments;

                    writer.WriteStartElement("GeoField");
                    writer.WriteAttributeString("short", uid.InfoAreaId);
                    writer.WriteAttributeString("fid", XmlConvert.ToString(uid.FieldId));
                    writer.WriteEndElement();
                }
                else if (value.FunctionArguments is Location)
                {
                    var location = (Location) value.FunctionArguments;
                    writer.WriteElementString("GeoValue", location.ToString());
                }
            }

            public void XmlToValue(XmlNode node, FieldIdFilterValue value)
            {
                value.Function = FilterValueFunction.GeoDistance;

                XmlNode geoValueNode = node.SelectSingleNode("GeoValue");
                if (geoValueNode != null)
                {
                    Location location;
                    if (Location.TryParse(geoValueNode.InnerText, out location))
                        value.FunctionArguments = location;
                    else
                        value.FunctionArguments = Location.Zero;
                }
                else
                {
                    geoValueNode = node.SelectSingleNode("GeoField");
                    if (geoValueNode == null)
                        return;
                    
                    string infoArea = geoValueNode.RequireAttributeValue("short");
                    string fieldId = geoValueNode.RequireAttributeValue("fid");

                    value.FunctionArguments = FieldUid.From(infoArea, fieldId.TryParseInt32(-1));
                }
            }

            #endregion IFilterValueFunction Members
        }

        private sealed class RegularExpressionFilterValueFunction : IFilterValueFunction
        {
            #region IFilterValueFunction Members

            public string Format(FieldIdFilterValue value, string field)
            {
                // Expression already stored in FunctionArguments property.
                return string.Format(CultureInfo.InvariantCulture, "$RegEx({0},'{1}')", field, value.FunctionArguments as string ?? string.Empty);
            }

            public FieldIdFilterValue Parse(string identifier, ITokenReader reader)
            {
                reader.Read(TokenType.ParenthesisLeft);

                FieldIdFilterValue regexFunction = FilterParser.ParseField(reader.Read(TokenType.Identifier).Value);
                regexFunction.Function = FilterValueFunction.RegularExpression;

                // Comma.
                reader.Read(TokenType.Separator);
                regexFunction.FunctionArguments = reader.Read(TokenType.String).Value;
                reader.Read(TokenType.ParenthesisRight);

                return regexFunction;
            }

            public void ValueToXml(FieldIdFilterValue value, XmlWriter writer)
            {
                var expression = value.FunctionArguments as string;
                if (expression != null)
                    writer.WriteElementString("Expr", expression);
            }

            public void XmlToValue(XmlNode node, FieldIdFilterValue value)
            {
                value.FunctionArguments = node.GetElementText("Expr", null);
            }

            #endregion IFilterValueFunction Members
        }

        private sealed class TimePartFilterValueFunction : IFilterValueFunction
        {
            #region IFilterValueFunction Members

            public string Format(FieldIdFilterValue value, string field)
            {
                switch (value.Function)
                {
                    case FilterValueFunction.TimeHour:
                    case FilterValueFunction.TimeMinute:
                    case FilterValueFunction.TimeSecond:
                    case FilterValueFunction.TimeMillisecond:
                    case FilterValueFunction.TimeDayPart:
                        return string.Format(CultureInfo.InvariantCulture, "TIMEPART({0},{1})", ToTimePart(value.Function), field);
                    default:
                        return null;
                }
            }

            public FieldIdFilterValue Parse(string identifier, ITokenReader reader)
            {
                reader.Read(TokenType.ParenthesisLeft); // Left parenthesis

                FieldIdFilterValue function;

                // Support for expanded notation, ie. TIMEPART(H,field)
                string id = reader.Read(TokenType.Identifier).Value;
                if (reader.Peek().TokenType == TokenType.Separator)
                {
                    reader.Read(TokenType.Separator); // Comma
                    function = FilterParser.ParseField(reader.Read(TokenType.Identifier).Value);
                    function.Function = FromTimePart(id);
                }
                else
                {
                    function = FilterParser.ParseField(id);
                    function.Function = (FilterValueFunction) Enum.Parse(typeof (FilterValueFunction), identifier, true);
                }

                reader.Read(TokenType.ParenthesisRight); // Right parenthesis

                return function;
            }

            public void ValueToXml(FieldIdFilterValue value, XmlWriter writer)
            {
                writer.WriteElementString("Function", FilterValueFunctions.ToString(value.Function));
            }

            public void XmlToValue(XmlNode node, FieldIdFilterValue value)
            {
                // Do nothing.
            }

            #endregion IFilterValueFunction Members

            private static string ToTimePart(FilterValueFunction function)
            {
                switch (function)
                {
                    case FilterValueFunction.TimeHour:
                        return "H";
                    case FilterValueFunction.TimeMinute:
                        return "M";
                    case FilterValueFunction.TimeSecond:
                        return "S";
                    case FilterValueFunction.TimeMillisecond:
                        return "T";
                    case FilterValueFunction.TimeDayPart:
                        return "P";
                    default:
                        throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Filter function '{0}' is not supported.", function));
                }
            }

            private static FilterValueFunction FromTimePart(string timePart)
            {
                switch (timePart)
                {
                    case "P":
                        return FilterValueFunction.TimeDayPart;
                    case "H":
                        return FilterValueFunction.TimeHour;
                    case "M":
                        return FilterValueFunction.TimeMinute;
                    case "S":
                        return FilterValueFunction.TimeSecond;
                    case "T":
                        return FilterValueFunction.TimeMillisecond;
                    default:
                        throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Time part '{0}' is not supported.", timePart));
                }
            }
        }

        private sealed class DatePartFilterValueFunction : IFilterValueFunction
        {
            #region IFilterValueFunction Members

            public string Format(FieldIdFilterValue value, string field)
            {
                switch (value.Function)
                {
                    case FilterValueFunction.DateDay:
                    case FilterValueFunction.DateMonth:
                    case FilterValueFunction.DateYear:
                    case FilterValueFunction.DateQuarter:
                    case FilterValueFunction.DateWeek:
                    case FilterValueFunction.DateDayOfWeek:
                    case FilterValueFunction.DateWeekend:
                    case FilterValueFunction.Holiday:
                        return string.Format(CultureInfo.InvariantCulture, "DATEPART({0},{1})", ToDatePart(value.Function), field);
                    default:
                        return null;
                }
            }

            public FieldIdFilterValue Parse(string identifier, ITokenReader reader)
            {
                reader.Read(TokenType.ParenthesisLeft); // Left parenthesis

                FieldIdFilterValue function;

                // Support for expanded notation, ie. DATEPART(D,field)
                string id = reader.Read(TokenType.Identifier).Value;
                if (reader.Peek().TokenType == TokenType.Separator)
                {
                    reader.Read(TokenType.Separator); // Comma
                    function = FilterParser.ParseField(reader.Read(TokenType.Identifier).Value);
                    function.Function = FromDatePart(id);
                }
                else
                {
                    function = FilterParser.ParseField(id);
                    function.Function = ParseFilterValueFunction(identifier);
                }

                reader.Read(TokenType.ParenthesisRight); // Right parenthesis

                return function;
            }

            public void ValueToXml(FieldIdFilterValue value, XmlWriter writer)
            {
                writer.WriteElementString("Function", FilterValueFunctions.ToString(value.Function));
            }

            public void XmlToValue(XmlNode node, FieldIdFilterValue value)
            {
                // Do nothing.
            }

            #endregion IFilterValueFunction Members

            private static string ToDatePart(FilterValueFunction function)
            {
                switch (function)
                {
                    case FilterValueFunction.DateDay:
                        return "D";
                    case FilterValueFunction.DateMonth:
                        return "M";
                    case FilterValueFunction.DateYear:
                        return "Y";
                    case FilterValueFunction.DateQuarter:
                        return "Q";
                    case FilterValueFunction.DateWeek:
                        return "W";
                    case FilterValueFunction.DateDayOfWeek:
                        return "DW";
                    case FilterValueFunction.DateWeekend:
                        return "E";
                    case FilterValueFunction.Holiday:
                        return "H";
                    default:
                        throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Filter function '{0}' is not supported.", function));
                }
            }

            private static FilterValueFunction FromDatePart(string datePart)
            {
                switch (datePart)
                {
                    case "D":
                        return FilterValueFunction.DateDay;
                    case "M":
                        return FilterValueFunction.DateMonth;
                    case "Y":
                        return FilterValueFunction.DateYear;
                    case "Q":
                        return FilterValueFunction.DateQuarter;
                    case "W":
                        return FilterValueFunction.DateWeek;
                    case "DW":
                        return FilterValueFunction.DateDayOfWeek;
                    case "E":
                        return FilterValueFunction.DateWeekend;
                    case "H":
                        return FilterValueFunction.Holiday;
                    default:
                        throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Date part '{0}' is not supported.", datePart));
                }
            }
        }
    }
}
