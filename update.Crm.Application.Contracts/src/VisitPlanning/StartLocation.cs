namespace update.Crm.Contracts.VisitPlanning
{
    public enum StartLocation
    {
        /// <summary>
        /// Home and Office are fixed places, while LastVisit depends on the current day's visits.
        /// </summary>
        Home,
        Office,
        /// <summary>
        /// The location of the last visit of the current day
        /// </summary>
        LastVisit
    }
}
