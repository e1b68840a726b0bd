using System;
using System.Collections;
using System.Collections.Generic;

namespace update.Lib.Collections
{
    public static class DictionaryTools
    {
        /// <summary>
        /// Creates a dictionary with the specified keys and values.
        /// </summary>
        /// <param name="keyAndValuePairs">
        /// List of values comprising key and valur pairs:
        /// key1, value1, key2, value2, ...
        /// </param>
        /// <returns>
        /// System.Collections.IDictionary containing specified keys and values.
        /// </returns>
        public static IDictionary Create(params object[] keyAndValuePairs)
        {
            // A Hashtable compares keys with Equals/GetHashCode and throws if a key is null.
            var returnValue = new Hashtable();
            // Null or no arguments give an empty table instead of an error.
            if (keyAndValuePairs == null
                || keyAndValuePairs.Length == 0)
            {
                return returnValue;
            }

            if (keyAndValuePairs.Length % 2 != 0)
            {
                throw new ArgumentException("The number of parameters must be even.");
            }

            for (int i = 0; i < keyAndValuePairs.Length; i += 2)
            {
                // A repeated key overwrites its earlier value: Create("a", 1, "a", 2) maps "a" to
                // 2.
                returnValue[keyAndValuePairs[i]] = keyAndValuePairs[i + 1];
            }

            return returnValue;
        }
    }
}
