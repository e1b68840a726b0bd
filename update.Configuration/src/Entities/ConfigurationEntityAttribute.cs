namespace update.Configuration.Entities
{
    using System;
    
    /// <summary>
    /// Attribute used to declare which configuration entities exist in the database.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    internal sealed class ConfigurationEntityAttribute : Attribute
    {
        /// <summary>
        /// The table name must not be null; an empty string is accepted.
        /// </summary>
        public ConfigurationEntityAttribute(string tableName)
        {
            if (tableName == null)
            {
                throw new ArgumentNullException("tableName");
            }
            this.TableName = tableName;
        }

        public string TableName { get; private set; }
    }
}
