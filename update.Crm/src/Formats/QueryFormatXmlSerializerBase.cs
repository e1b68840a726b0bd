/*
 * Shared helpers for the query format serializers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Lib.Contracts.Services;
using update.Lib.Xml;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;

namespace update.Crm.Formats {
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public class QueryFormatXmlSerializerBase {

        /// <summary>
        /// Trims and upper-cases the input, so " or " gives Or; any text other than OR or AND gives
        /// None.
        /// </summary>
        protected static BooleanOperator ToBooleanOperator(string booleanOperator) {
            switch (booleanOperator.Trim().ToUpper(CultureInfo.CurrentCulture)) {
                case "OR":
                    return BooleanOperator.Or;
                case "AND":
                    return BooleanOperator.And;
                default:
                    return BooleanOperator.None;
            }
        }


        /// <summary>
        /// Bracket kinds available to derived serializer classes.
        /// </summary>
        protected enum BracketType {
            None = 0,
            Open = 1,
            Close = 2,
        }
    }
}
