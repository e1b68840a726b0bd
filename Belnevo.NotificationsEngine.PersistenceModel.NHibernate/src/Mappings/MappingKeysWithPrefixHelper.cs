/*
 * Keeps one static, process-wide prefix and applies it to mapping names, joining prefix and name
 * with an underscore when a prefix is set and returning the name unchanged otherwise.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate.Mappings
{
    using System;

    public static class MappingKeysWithPrefixHelper
    {
        private static string prefix = String.Empty;

        public static void SetPrefix(string schemaPrefix)
        {
            prefix = schemaPrefix;
        }

        public static string ResolveName(string name)
        {
            // A null or empty prefix means no prefix. For example, prefix "NE" and name "ALERT"
            // give "NE_ALERT".
            if (string.IsNullOrEmpty(prefix))
            {
                return name;
            }
            return String.Format("{0}_{1}", prefix, name);
        }
    }
}
