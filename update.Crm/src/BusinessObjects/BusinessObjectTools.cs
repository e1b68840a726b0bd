namespace update.Crm.BusinessObjects
{
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Extensions;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts.Schema;
    using update.Crm.Contracts.Services;
    using update.Crm.Core.Contracts;
    using update.Crm.Extensions;
    using update.Crm.Schema;
    using update.Lib;
    using update.Lib.ComponentModel;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    /// <summary>
    /// Provides extended functions for handling business objects and info area services.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed", Justification = "The class is a facade to business object classes, new static methods may therefore be added at any time to easy access of business objects.")]
    public static class BusinessObjectTools
    {
        /// <summary>
        /// Gets the info area service in the current session that operates on business objects of the
        /// specified type.
        /// </summary>
        /// <param name="businessObjectType">Type of the business object.</param>
        /// <returns>The new or cached info area service.</returns>
        public static IInfoAreaService GetInfoAreaService(Type businessObjectType)
        {
            // Uses the ambient session, so it throws outside a session context.
            IServiceContainer session = Session.Current;
            if (session == null)
            {
                throw new InvalidOperationException("Failed to retrieve info area service for a business object. There is no current session!");
            }

            return GetInfoAreaService(session, businessObjectType);
        }

        /// <summary>
        /// Gets the info area service in the current session that operates on business objects of the
        /// specified type.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="businessObjectType">Type of the business object.</param>
        /// <returns>The new or cached info area service.</returns>
        [SuppressMessage(
            "StyleCop.CSharp.MaintainabilityRules",
            "SA1119:StatementMustNotUseUnnecessaryParenthesis",
            Justification = "Reviewed. Suppression is OK here.")]
        public static IInfoAreaService GetInfoAreaService(IServiceLocator services, Type businessObjectType)
        {
            Requires.NotNull(services, "services");
            Requires.NotNull(businessObjectType, "businessObjectType");

            // GetCustomAttributes returns an empty array rather than null when the attribute is
            // missing, so a type without it reaches the "not available" error below.
            BusinessObjectAttribute[] attributes = (BusinessObjectAttribute[])
                businessObjectType.GetCustomAttributes(typeof(BusinessObjectAttribute), false);

            if (attributes == null)
            {
                throw new ArgumentException(
                    string.Format(
                    CultureInfo.InvariantCulture,
                    "Type '{0}' does have the required attribute [BusinessObjectAttribute]'.",
                    businessObjectType.FullName),
                    "businessObjectType");
            }

            // An attribute for the current vertical wins and ends the loop. Otherwise the first
            // attribute with vertical None is kept as the fallback.
            VerticalType session = services.Get<ICrmBaseApplication>().Vertical;
            BusinessObjectAttribute attribute = null;
            foreach (BusinessObjectAttribute boa in attributes)
            {
                // Only the first None attribute is kept; later None attributes are ignored.
                if (attribute == null && boa.Vertical == VerticalType.None)
                {
                    attribute = boa;
                }
                else if (boa.Vertical == session)
                {
                    attribute = boa;
                    break;
                }
            }

            if (attribute == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "The business object with type '{0}' is not available in the current vertical '{1}'.",
                        businessObjectType.FullName,
                        session),
                    "businessObjectType");
            }

            return GetInfoAreaService(services, attribute.InfoAreaId);
        }

        /// <summary>
        /// Gets the info area service in the current session that operates on business objects of
        /// the specified info area.
        /// </summary>
        /// <param name="infoAreaId">The info area id.</param>
        /// <returns>The new or cached info area service.</returns>
        public static IInfoAreaService GetInfoAreaService(string infoAreaId)
        {
            IServiceContainer session = Session.Current;
            if (session == null)
            {
                throw new InvalidOperationException("Failed to retrieve info area service for a business object. There is no current session!");
            }

            return GetInfoAreaService(session, infoAreaId);
        }

        /// <summary>
        /// Gets the info area service in the current session that operates on business objects of
        /// the specified info area.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="infoAreaId">The info area id.</param>
        /// <returns>The new or cached info area service.</returns>
        public static IInfoAreaService GetInfoAreaService(IServiceLocator services, string infoAreaId)
        {
            Requires.NotNull(services, "services");

            return services.GetInfoAreaService(infoAreaId);
        }

        /// <summary>
        /// Compares two values using the type information of the specified schema field definition.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="fieldSchema">The <see cref="T:update.Crm.Contracts.Schema.IFieldSchema"/> object.</param>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <returns>True if the values are equal, otherwise false.</returns>
        public static bool EqualsValue(IServiceLocator services, IFieldSchema fieldSchema, string value1, string value2)
        {
            // Identical strings, including two nulls, are equal for any data type, so no
            // conversion is needed.
            if (string.CompareOrdinal(value1, value2) == 0)
            {
                return true;
            }

            // For a data type that is not listed, only ordinal equality counts, so different
            // strings give false.
            switch (fieldSchema.DataType)
            {
                case FieldDataType.Boolean:
                    return EqualsBoolean(services, value1, value2);
                case FieldDataType.Catalog:
                case FieldDataType.CatalogOneWay:
                    return EqualsCatalog(services, fieldSchema, value1, value2);
                case FieldDataType.DateTime:
                    return EqualsDate(services, fieldSchema, value1, value2);
                case FieldDataType.Long:
                case FieldDataType.Float:
                case FieldDataType.Short:
                    return EqualsNumber(services, fieldSchema, value1, value2);
                case FieldDataType.Time:
                    return EqualsTime(services, fieldSchema, value1, value2);
                case FieldDataType.String:
                case FieldDataType.Text:
                    return EqualsString(value1, value2);
            }

            return false;
        }

        /// <summary>
        /// Compares two string values.
        /// </summary>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <returns>True if the values are equal, otherwise false.</returns>
        private static bool EqualsString(string value1, string value2)
        {
            // Null, empty and whitespace-only values all count as equal. Otherwise the values are
            // compared ordinally after trimming, for example " a" equals "a ".
            string v1 = value1 ?? string.Empty;
            string v2 = value2 ?? string.Empty;

            if (string.IsNullOrWhiteSpace(v1) && string.IsNullOrWhiteSpace(v2))
            {
                return true;
            }

            return (string.CompareOrdinal(v1.Trim(), v2.Trim()) == 0) ? true : false;
        }

        /// <summary>
        /// Compares two number values (Short,Long,Float).
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="fieldSchema">The <see cref="T:update.Crm.Contracts.Schema.IFieldSchema"/> object.</param>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <returns>True if the number values are equal, otherwise false.</returns>
        private static bool EqualsNumber(
            IServiceLocator services,
            IFieldSchema fieldSchema,
            string value1,
            string value2)
        {
            // Both values are converted to the same CLR type, so Equals compares them by value.
            // Unparsable input falls back to the converter default of zero.
            ITypeConverter typeConverter = services.Get<ITypeConverter>();
            object n1 = ToNumber(typeConverter, fieldSchema, value1);
            object n2 = ToNumber(typeConverter, fieldSchema, value2);

            // Both values come from ToNumber with the same schema, so both boxed values have the
            // same type.
            return n1.Equals(n2);
        }

        /// <summary>
        /// Compares two boolean values.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <returns>True if the boolean values are equal, otherwise false.</returns>
        private static bool EqualsBoolean(IServiceLocator services, string value1, string value2)
        {
            ITypeConverter typeConverter = services.Get<ITypeConverter>();
            // Both values fall back to false, so an unparsable value equals "false".
            return typeConverter.ToBoolean(value1, false) == typeConverter.ToBoolean(value2, false);
        }

        /// <summary>
        /// Compares two catalog values.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="schema">The <see cref="IFieldSchema"/> object.</param>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <returns>True if the two catalog values are equal, otherwise false.</returns>
        private static bool EqualsCatalog(IServiceLocator services, IFieldSchema schema, string value1, string value2)
        {
            // Two blank values are equal here; a blank value against a non-blank one is resolved
            // through the catalog codes below.
            if (string.IsNullOrWhiteSpace(value1) && string.IsNullOrWhiteSpace(value2))
            {
                return true;
            }

            // Null becomes "0", the same as code 0. A whitespace-only value is not digits and is
            // passed to TextToCode.
            value1 = value1 ?? "0";
            value2 = value2 ?? "0";

            ICatalogsService catalogsService = null;

            // Digit strings are taken as codes, anything else is looked up as catalog text. The
            // catalog service is only fetched when a lookup is needed, and it is reused for the
            // second value.
            int id1 = (value1.Length <= 0)
                    ? 0
                    : value1.IsDigit()
                        ? int.Parse(value1, CultureInfo.CurrentCulture)
                        : (catalogsService = services.Get<ICatalogsService>()).TextToCode(FieldUid.From(schema), value1);

            int id2 = (value2.Length <= 0)
                    ? 0
                    : value2.IsDigit()
                        ? int.Parse(value2, CultureInfo.CurrentCulture)
                        : (catalogsService ?? services.Get<ICatalogsService>()).TextToCode(FieldUid.From(schema), value2);

            return id1 == id2;
        }

        /// <summary>
        /// Compares two date values.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="schema">The <see cref="IFieldSchema"/> object.</param>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <returns>True if the two date values are equal, otherwise false.</returns>
        private static bool EqualsDate(IServiceLocator services, IFieldSchema schema, string value1, string value2)
        {
            ITypeConverter typeConverter = services.Get<ITypeConverter>();
            DateTime d1 = typeConverter.ToDateTime(value1, schema);
            DateTime d2 = typeConverter.ToDateTime(value2, schema);

            return d1.Equals(d2);
        }

        /// <summary>
        /// Compares two time values.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="schema">The <see cref="IFieldSchema"/> object.</param>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <returns>True if the two time values are equal, otherwise false.</returns>
        private static bool EqualsTime(IServiceLocator services, IFieldSchema schema, string value1, string value2)
        {
            ITypeConverter typeConverter = services.Get<ITypeConverter>();
            TimeSpan t1 = typeConverter.ToTime(value1, schema);
            TimeSpan t2 = typeConverter.ToTime(value2, schema);

            return t1.Equals(t2);
        }

        /// <summary>
        /// Converts specified string to a number (Short,Long or Float).
        /// </summary>
        /// <param name="typeConverter">The <see cref="ITypeConverter"/>.</param>
        /// <param name="schema">The <see cref="IFieldSchema"/> object.</param>
        /// <param name="value">The value.</param>
        /// <returns>The converted value.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private static object ToNumber(ITypeConverter typeConverter, IFieldSchema schema, string value)
        {
            switch (schema.DataType)
            {
                case FieldDataType.Long:
                    // A field is unsigned unless the Signed format flag is set.
                    bool isUnsigned = (schema.Format & FieldFormat.Signed) == 0;
                    // Example: Length 9 fits in 32 bits, because 999,999,999 is below 2^31. Longer
                    // fields use 64-bit types.
                    if (schema.Length <= 9)
                    {
                        return isUnsigned ? ((ITypeConverterNonCLS)typeConverter).ToUInt32(value, 0u) : typeConverter.ToInt32(value, 0);
                    }

                    return isUnsigned ? ((ITypeConverterNonCLS)typeConverter).ToUInt64(value, 0ul) : typeConverter.ToInt64(value, 0L);

                case FieldDataType.Float:
                    return typeConverter.ToDouble(value, schema);
                case FieldDataType.Short:
                    return typeConverter.ToInt16(value, (short)0);
            }

            // Reached only when the DataType is not Long, Float or Short; EqualsValue never calls
            // this with other types.
            throw new ArgumentException("Method ToNumber supports only Short,Long and Float fields.", "value");
        }
    }
}
