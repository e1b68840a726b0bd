/*
 * Helpers over enum types built on Enum.GetValues and Enum.GetNames. GetDescriptions maps each
 * value to its DescriptionAttribute text, or to the value's name when the attribute is absent.
 */
namespace update.Lib
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    public static class EnumTools
    {        
        public static IEnumerable<T> GetValues<T>()
        {            
            return Enum.GetValues(typeof(T)).Cast<T>();            
        }

        public static IEnumerable<T> GetNames<T>()
        {
            return Enum.GetNames(typeof(T)).Cast<T>();	        
        }
        
        public static Dictionary<T, string> GetDescriptions<T>() 
        {            
            var type = typeof(T);
            return 
            (
                from e in GetValues<T>()
                select new
                {
                    key = e,
                    attribute = type
                        .GetField(e.ToString())
                        .GetCustomAttributes(typeof(DescriptionAttribute), false)
                        .SingleOrDefault() as DescriptionAttribute,
                }
            ).ToDictionary(x => x.key, x => (x.attribute == null) ? x.key.ToString() : x.attribute.Description);
        }       
    }
}
