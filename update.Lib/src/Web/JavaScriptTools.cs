namespace update.Lib.Web
{
    #region Imports

    using System;
    using System.IO;

    #endregion

    public static class JavaScriptTools
    {
        public const String FalseString = "false";
        public const String TrueString = "true";

        /// <summary>
        /// Writes JavaScript variables that represent the distinct values
        /// of an enum so that it is easier for JavaScript to deal with them.
        /// For example, a C# enum value returned via Ajax will be serialized
        /// as an integer, whereas it would be more appropriate
        /// for it to be an instance of the enum in JavaScript too.
        /// </summary>
       
        public static void WriteEnumConstants(TextWriter writer, Type en)
        {
            // Enum Color { Red = 1 } gives "var Color_Red = 1;". A non-enum type throws.
            var values = Enum.GetValues(en);
            var name = en.Name;

            foreach (var value in values)
            {
                var valueName = Enum.GetName(en, value);
                // Unboxing to int only works for int-based enums; other underlying types throw
                // InvalidCastException. Aliased values share one name, so a line can repeat.
                writer.WriteLine("var {0}_{1} = {2};", name, valueName, (int)value);
            }
        }

        /// <summary>
        /// Converts a boolean to a string that represents correct 
        /// JavaScript boolean literal value.
        /// </summary>

        public static String ToString(Boolean value)
        {
            // Lower case, unlike Boolean.ToString, which gives "True".
            return value ? TrueString : FalseString;
        }
    }
}
