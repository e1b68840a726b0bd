namespace update.Crm.SerialEntry
{
    /// <summary>
    /// The source record.
    /// The active record that has been set up while the user was searching data.
    /// </summary>
    public class SerialEntrySource
    {
        /// <summary>
        /// Gets or sets the alias of the source info area.
        /// </summary>
        /// <value>
        /// The alias of the source infoarea.
        /// </value>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the source infoarea.
        /// </summary>
        /// <value>
        /// The source infoarea.
        /// </value>
        public string InfoAreaId { get; set; }
    }
}
