using System.Linq;
using System.ServiceModel;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Views
{
    /// <summary>
    /// Defines the programmatical output.
    /// </summary>
    public enum ViewOutputType
    {
        /// <summary>
        /// Output is from a recor ddisplayed on screen
        /// </summary>
        Screen = 0,
        List = Screen,
        /// <summary>
        /// Output is from a record or to create for export
        /// </summary>
        Export = 1
    }
}
