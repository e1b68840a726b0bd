using System;
using update.Lib.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
    /// <summary>
    /// Every command is tied to the info area service that created it, through Init.
    /// </summary>
    public interface IInfoAreaCommand : ICommand
    {
        /// <summary>
        /// Occurs before the command is executed.
        /// </summary>
        event EventHandler PreExecute;

        /// <summary>
        /// Occurs after the command is executed.
        /// </summary>
        event EventHandler PostExecute;

        /// <summary>
        /// Gets the info area service originally used to create this command.
        /// </summary>
        IInfoAreaService InfoArea { get; }

        /// <summary>
        /// Initializes this instance of the object.
        /// </summary>
        /// <param name="infoArea">The <see cref="IInfoAreaService"/> used to create this command</param>
        void Init(IInfoAreaService infoArea);
    }
}
