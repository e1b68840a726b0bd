using System;
using update.Crm.Contracts;
using update.Crm.Data;
using update.Lib.ComponentModel;

namespace update.Crm.Tests
{
    /// <summary>
    /// The filter parser asks the current CRM base application for the edition: the application object is
    /// constructed once (which makes it current); nothing is initialized or loaded.
    /// </summary>
    internal static class TestApplication
    {
        private static readonly object _lock = new object();

        public static void EnsureCurrent()
        {
            lock (_lock)
            {
                if (!ApplicationBase<ICrmBaseApplication>.HasCurrent)
                {
                    Activator.CreateInstance(typeof(QueryStatementParser).Assembly.GetType("update.Crm.CrmBaseApplication"));
                }
            }
        }
    }
}
