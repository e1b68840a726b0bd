using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Lib;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using update.Crm.Filters;
using update.Crm.BusinessObjects;
using update.Lib.Logging;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Service class that abstract of the Prospects info area (internet interests) <see cref="BaseConstants.InfoAreaIndex.InternetInterest"/>.
    /// </summary>
    [InfoAreaService("II")]
    public class ProspectsService : InfoAreaServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProspectsService"/> class,
        /// using the specified service locator.
        /// Constructs an instance of the service
        /// using a service locator and the ID of the info area.
        /// </summary>
        public ProspectsService(IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProspectsService"/> class,
        /// using the specified service locator.
        /// </summary>
        public ProspectsService(IServiceLocator service)
            : this(service, "II")
        {
        }

        /// <summary>
        /// Finds the prospect/internet interest object assigned to a given <see cref="RepUser"/> business object.
        /// </summary>
        /// <param name="rep">The sales rep (<see cref="RepUser"/>).</param>
        /// <returns>The internet interest (<see cref="Prospect"/>) or <c>null</c>.</returns>
        public IBusinessObject FindFor(RepUser rep)
        {
            // A null field list selects all fields of the prospects info area.
            return FindFor(rep, null);
        }

        /// <summary>
        /// Finds the prospect/internet interest object assigned to a given <see cref="RepUser"/> business object.
        /// </summary>
        /// <param name="rep">The sales rep (<see cref="RepUser"/>).</param>
        /// <param name="fieldIds">The field ids of the prospects info area. <c>Null</c> to use all fields.</param>
        /// <returns>The internet interest (<see cref="Prospect"/>) or <c>null</c>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public IBusinessObject FindFor(RepUser rep, IEnumerable<int> fieldIds)
        {
            // Checked before any query is built, because the filter reads key fields from the rep.
            if (rep == null) throw new ArgumentNullException("rep");

            int stationNumber = Session.Application.StationNumber;
            // The first search is limited to the station this application runs on.
            var filter = CreateFilterFor(rep, stationNumber);

            var command = CreateCommand<IFindCommand>();
            // A limit of 2 is enough to detect duplicates without reading every match. Only the
            // first result is ever returned.
            command.Where(filter)
                .Select(fieldIds)
                .LimitTo(2)
                .Execute();
            
            IBusinessObject foundIntInterest = null;
            var ii = command.Results;
            if (ii.Count > 0)
            {
                foundIntInterest = ii[0];

                // With duplicates present, the first hit wins and a warning is logged, so the
                // result depends on the order the query returns.
                if (ii.Count > 1)
                    Log.Current.Warning(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture,
                        "More than 1 internet interest is assigned to the specified sales rep ({0}). The first internet interest found will be used...",
                            filter));
            }
            else
            {
                // Find the central station.
                IFindCommand command1 = Services.GetInfoAreaService("AS")
                    .CreateCommand<IFindCommand>();
                // Looks for the station whose field 2 holds the converted value of true, meaning
                // the central station. Only field 0, the station number, is read.
                command1.Where(Filter.Equals(2, Session.TypeConverter.ToString(true)))
                    .Select(new[] { 0 })
                    .LimitTo(2)
                    .Execute();
                
                var stations1 = command1.Results;
                if (stations1.Count <= 0)
                    return null;

                // int.Parse throws if field 0 is empty or not numeric.
                var stationNumber1 = int.Parse(stations1[0].Get(0));
                // If this application already is the central station, the search was already done
                // there, so no second query is run.
                if (stationNumber1 == stationNumber)
                    return null;

                filter = CreateFilterFor(rep, stationNumber1);

                // Reuses the same command, so the selected fields and the limit of 2 from the
                // first query still apply.
                command.Where(filter)
                    .Execute();

                ii = command.Results;
                if (ii.Count <= 0)
                    return null;

                foundIntInterest = ii[0];
                if (ii.Count > 1)
                    Log.Current.Warning(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture,
                        "More than 1 internet interest is assigned to the specified sales rep ({0}) at the central station. The first internet interest found will be used...",
                            filter));
            }

            return foundIntInterest;
        }

        /// <summary>
        /// Creates the internet interest <see cref="Prospect"/> a specified <see cref="RepUser"/> business object.
        /// </summary>
        /// <param name="rep">The sales rep (<see cref="RepUser"/>).</param>
        /// <returns>The internet interest (<see cref="Prospect"/>) or <c>null</c>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public IBusinessObject CreateFor(RepUser rep)
        {
            Requires.NotNull(rep, "rep");
            // FreeL1 is set to true, and the company and person keys are copied from the rep so
            // that FindFor can later locate this record.
            var ii = new Prospect(this)
            {
                CoGrp = rep.CoGrp,
                CoNo = rep.CoNo,
                PeGrp = rep.PeGrp,
                PeNo = rep.PeNo,
                FreeL1 = true
            };
            // New() is called after the properties are set, so the record is created with these
            // values.
            ii.New();
            return ii;
        }

        /// <summary>
        /// Fields 0 to 3 of the prospect must match fields 60 to 63 of the rep, and field 4 must
        /// match the station number. The station number is formatted with the current culture.
        /// </summary>
        private static FilterNodeBase CreateFilterFor(IBusinessObject rep, int stationNumber)
        {
            // Find the prospect/internet interest of the rep.
            return Filter.And(
                Filter.Equals(0, rep.Get(60)),
                Filter.Equals(1, rep.Get(61)),
                Filter.Equals(2, rep.Get(62)),
                Filter.Equals(3, rep.Get(63)),
                Filter.Equals(4, stationNumber.ToString(CultureInfo.CurrentCulture)));
        }
    }
}
