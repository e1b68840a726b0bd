using update.Crm.Contracts.Links;

namespace update.Crm.Contracts.InfoAreaServices
{
    /// <summary>
    /// This interface provides an info area with the ability to detect changes performed
    /// during a write operation.
    /// </summary>
    public interface IInfoAreaChangesObserver
    {
        #region Methods

        /// <summary>
        /// Called on a write so the observer can compare the old values with the new ones.
        /// </summary>
        void InfoAreaChanged(IUpdateCommand updateCommand);
        /// <summary>
        /// Loads the values as they were before the update.
        /// </summary>
        void LoadOldValues(IUpdateCommand updateCommand);

        #endregion // Methods
    }
}
