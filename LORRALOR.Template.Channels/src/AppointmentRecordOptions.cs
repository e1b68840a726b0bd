using update.Crm.Contracts;
using update.Lib;

namespace LORRALOR.Template.Channels
{
    /// <summary>
    /// Settings holding the links used when a new appointment is created. The doc comments group
    /// CompanyLink and PersonLink under first date appointments and the rest under malfunction
    /// reports. Every property is a plain get/set with no default or check, so nothing here
    /// requires any link to be set or keeps them consistent.
    /// </summary>
    public class AppointmentRecordOptions
    {
        /// <summary>
        /// First date appointment, Link to Company
        /// </summary>
        public LinkRecordUid CompanyLink { get; set; }

        /// <summary>
        /// First date appointment, Link to Person
        /// </summary>
        public LinkRecordUid PersonLink { get; set; }

        /// <summary>
        /// Malfunction, Link to Malfunction record
        /// </summary>
        public LinkRecordUid MALink { get; set; }

        /// <summary>
        /// Malfunction, Link to X3 record
        /// </summary>
        public LinkRecordUid X3Link { get; set; }

        /// <summary>
        /// Malfunction, Link to C005 record
        /// </summary>
        public LinkRecordUid C005Link { get; set; }

        /// <summary>
        /// Malfunction, Link to C001 record
        /// </summary>
        public LinkRecordUid C001Link { get; set; }

        /// <summary>
        /// Malfunction, Link to purchase order record;
        /// </summary>
        public LinkRecordUid POLink { get; set; }

        /// <summary>
        /// Malfunction, Link to C012 reeord
        /// </summary>
        public LinkRecordUid C012Link { get; set; }

        /// <summary>
        /// Malfunction, Link to C015 record
        /// </summary>
        public LinkRecordUid C015Link { get; set; }
    }
}
