/*
 * Runs batch geocoding in two phases, first geocoding and then georecoding, and reports them
 * together as one 0 to 100 progress scale. Bias holds the starting offset of the running phase,
 * and OnProgress halves each phase's percentage and adds Bias to it. Init reads Precision and
 * Timespan from XML settings before Execute runs. Those values go only to the second phase.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Jobs;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Server.Jobs
{
    public sealed class BatchGeocodingJob : JobBase, IInitable<XPathNavigator>
    {
        /// <summary>
        /// Each of the two phases fills half of the progress range.
        /// </summary>
        private const double Factor = 0.5;

        public BatchGeocodingJob()
        {
            Name = "BatchGeoCoding";
            ExecuteTimeSpan = new TimeSpan(0);
            Precision = 0;
        }

        [Import]
        public IServiceLocator Services { get; set; }

        public TimeSpan Timeout { get; set; }

        public TimeSpan ExecuteTimeSpan { get; private set; }

        public int Precision { get; private set; }

        private Int32 Bias { get; set; }

        public override object Execute()
        {
            OnProgressChange(0);

            var session = Services.Get<ISession>();
            // Bias must be set before each phase starts, because OnProgress adds it to every event
            // the phase raises.
            Bias = 0;

            var geocodingOptions = new GeocodingOptions();
            var geocodingJob = session.Geocoding.CreateGeocodingJob(geocodingOptions);
            geocodingJob.Progress += OnProgress;
            geocodingJob.Execute();
            // Reports the exact halfway point, because truncating in OnProgress can leave the
            // first phase's last value below 50, for example 99 percent giving 49.
            OnProgressChange(50);

            Bias = 50;
            // The first phase uses default options, and only this phase gets the configured
            // precision and timespan.
            var georodingOptions = new GeorecodingOptions { Precision = Precision, TimeSpan = ExecuteTimeSpan };
            var georecodingJob = session.Geocoding.CreateGeorecodingJob(georodingOptions);
            georecodingJob.Progress += OnProgress;
            georecodingJob.Execute();
            OnProgressChange(100);

            return null;
        }

        private void OnProgress(object sender, ProgressEventArgs e)
        {
            // Maps phase progress to the whole, e.g. 40 percent in the second phase gives 50 + 20
            // = 70.
            var newValue = Bias + (int)(e.PercentComplete * Factor);
            // The task count from the phase is passed on unchanged.
            OnProgressChange(new ProgressEventArgs { PercentComplete = newValue, Tasks = e.Tasks });
        }

        /// <summary>
        /// Missing settings keep precision 0 and a zero timespan; invalid values throw from
        /// XmlConvert.
        /// </summary>
        public void Init(XPathNavigator services)
        {
            var precision = services.SelectSingleNode("Precision");
            if (precision != null)
            {
                Precision = XmlConvert.ToInt32(precision.Value);
            }

            var timeSpan = services.SelectSingleNode("Timespan");
            if (timeSpan != null)
            {
                ExecuteTimeSpan = XmlConvert.ToTimeSpan(timeSpan.Value);
            }
        }
    }
}
