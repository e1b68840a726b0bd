/*
 * Event data for a configuration assignment change, carrying the affected user name.
 */
using System;

namespace update.Crm.Contracts.Events
{
    public class ConfigurationAssignmentChangedEventArgs : EventArgs
    {
        #region Public properties
        public string UserName { get; set; }
        #endregion
    }
}
