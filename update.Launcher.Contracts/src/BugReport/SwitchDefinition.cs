using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace update.Launcher.Contracts.BugReport
{
    /// <summary>
    /// Describes a switch (configuration info) for the bugreport feature.
    /// </summary>
    public class SwitchDefinition
    {
        /// <summary>
        /// Gets or sets the name of the switch. This is not visible to the user.
        /// </summary>
        [PublicAPI]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the label to display for the switch.
        /// </summary>
        [PublicAPI]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the switch is enabled.
        /// </summary>
        [PublicAPI]
        public bool Enabled { get; set; }
    }
}
