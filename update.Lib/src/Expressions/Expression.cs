namespace update.Lib.Expressions
{
    using System;

    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;

    /// <summary>
    /// Provides functionality for processing expressions in tokens and other places.
    /// </summary>
    public static class Expression
    {
        /// <summary>
        /// Prefix for tokens
        /// </summary>
        public const string ExpressionPrefix = "${";

        /// <summary>
        ///Postfix for tokens
        /// </summary>
        public const string ExpressionPostfix = "}";

        ///<summary>
        /// Converts the expression to a value of the requested type, using the
        /// URI schema handler named by the expression or the default schema.
        ///</summary>
        public static T ConvertTo<T>(IServiceLocator services, string expression)
            where T : class
        {
            // Only a leading prefix is stripped, and anything after the first closing brace is
            // dropped. Example: "${res:Title} x" becomes "res:Title".
            if (expression.StartsWith(ExpressionPrefix, StringComparison.CurrentCulture))
            {
                int end = expression.IndexOf(ExpressionPostfix, ExpressionPrefix.Length, StringComparison.CurrentCulture);
                if (end < 0)
                {
                    throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unterminated expression '{0}'!", expression));
                }

                // For "${}" this yields an empty expression, which then goes to the default
                // schema.
                expression = expression.Substring(ExpressionPrefix.Length, end - ExpressionPrefix.Length);
            }

            var uriService = services.Get<IUriSchemaService>();
            
            string uriSchema;
            // Only the first colon splits the schema from the rest. Example: "res:a:b" gives
            // schema "res" and remainder "a:b". With no colon, the whole text goes to the default
            // schema.
            int scemePos = expression.IndexOf(':');
            if (scemePos < 0)
            {
                uriSchema = uriService.DefaultSchema;
            }
            else
            {
                uriSchema = expression.Substring(0, scemePos);
                expression = expression.Substring(scemePos + 1);
            }

            IUriSchemaHandler handler = uriService.GetUriSchemaHandler(uriSchema);
            // The handler result must be a T, or the cast throws InvalidCastException.
            return (T)handler.ConvertTo(services, typeof(T), expression);
        }

        /// <summary>
        /// Checks if the string is a string expression.
        /// </summary>
        /// <param name="expression">
        /// The expression.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool IsExpression(string expression)
        {
            if (expression == null)
            {
                return false;
            }

            // Unlike ConvertTo, this accepts the prefix anywhere in the string, so "a ${x}" counts
            // as an expression.
            int start = expression.IndexOf(ExpressionPrefix, StringComparison.CurrentCulture);
            if (start < 0)
            {
                return false;
            }

            int end = expression.IndexOf(ExpressionPostfix, start + ExpressionPrefix.Length, StringComparison.CurrentCulture);
            
            return start >= 0 && end > start;
        }
    }
}
