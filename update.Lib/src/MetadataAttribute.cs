/*
 * Attaches named values to any code element, and AllowMultiple lets one element carry several
 * pairs. A null name throws ArgumentNullException. The one-argument constructor leaves Value null.
 */
namespace update.Lib
{
    using System;

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class MetadataAttribute : Attribute
    {
        private readonly string _name;
        private readonly object _value;

        public MetadataAttribute(string name)
        {
            Requires.NotNull(name, "name");
            _name = name;
        }

        public MetadataAttribute(string name, object value)
        {
            Requires.NotNull(name, "name");
            _name = name;
            _value = value;
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public object Value
        {
            get
            {
                return _value;
            }
        }
    }
}
