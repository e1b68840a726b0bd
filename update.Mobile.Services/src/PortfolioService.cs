/*
 * Returns portfolio data for a survey as JSON, choosing what to return from the "ServerMethode"
 * request parameter. Calculate runs the survey via a conduct command and passes its survey and
 * response to IPortfoliosService.Calculate. ChartInfo reads the chart layout for the loaded
 * survey. PortfolioChart writes the chart info and then, if that worked, the calculated portfolio.
 * Each reply is a single object with the requested arrays and a Success flag.
 * PortfolioRequestContext parses the request parameters once and carries the chosen method, the
 * survey uid and the service locator to the static helpers.
 */
using System;
using System.Globalization;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.Commands;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Mobile.Services.Extensions;
using update.Mobile.Services.Lib;


namespace update.Mobile.Services {

    /// <summary>
    /// Mobile service for portfolios <see cref="update.Crm.Contracts.Services.IPortfoliosService"/>.
    /// </summary>
    [Export(Name = "MobileService/Portfolio", Scope = "update/Application")]
    public sealed class PortfolioService : IMobileService, IVersionedService {
        private const String TheVersion = "1.0";

        private const String TheVersionInfo = "First version";
        #region IVersionedService members
        /// <summary>
        /// Unterstützt das Service asynchrone Aufrufe?
        /// </summary>
        public bool SupportsAsynchronousExecution
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Versionsinformation
        /// </summary>
        public String Version
        {
            get
            {
                return TheVersion;
            }
        }
        /// <summary>
        /// Versionshistorie
        /// </summary>
        public String VersionInfo
        {
            get
            {
                return TheVersionInfo;
            }
        }

        #endregion

        #region IMobileService members
        /// <summary>
        /// Verarbeitet die Anforderung.
        /// </summary>
        /// <param name="context">RequestContext</param>
        public void ProcessRequest(RequestContext context) {
            // A null context produces no output at all, not even an empty object.
            if (context == null) {
                return;
            }

            var writer = new MobileJsonWriter(context.Output);
            PortfolioRequestContext requestContext = new PortfolioRequestContext(context);
            PortfolioRequestContext.Method serviceMethod = requestContext.ServiceMethod;
            // Method.Unknown, and any unrecognised ServerMethode value, matches no case, so
            // nothing is written to the output.
            switch (serviceMethod) {
                case PortfolioRequestContext.Method.Calculate: {
                        writer.WriteElementStart();
                        bool success = WriteCalculatedPortfolio(writer, requestContext);
                        WriteSuccess(writer, success);
                        writer.WriteElementEnd();
                        break;
                    }
                case PortfolioRequestContext.Method.ChartInfo: {
                        writer.WriteElementStart();
                        bool success = WriteChartInfo(writer, requestContext);
                        WriteSuccess(writer, success);
                        writer.WriteElementEnd();
                        break;
                    }
                // Because of the && short-circuit, when the chart info fails the calculation never
                // runs, so the reply has no Portfolio array and Success is false.
                case PortfolioRequestContext.Method.PortfolioChart: {
                        writer.WriteElementStart();
                        bool success = WriteChartInfo(writer, requestContext);
                        success = success && WriteCalculatedPortfolio(writer, requestContext);
                        WriteSuccess(writer, success);
                        writer.WriteElementEnd();
                        break;
                    }
            }
        }

        #endregion // IMobileService members

        #region private methods


        private static void WriteSuccess(MobileJsonWriter writer, bool success) {
            writer.Write("Success", success);
        }
        /// <summary>
        /// The Portfolio array is written even when the calculation returned null, and only the
        /// returned flag tells the caller whether a result exists.
        /// </summary>
        private static bool WriteCalculatedPortfolio(MobileJsonWriter writer, PortfolioRequestContext requestContext) {
            bool success = false;
            PortfolioCalculationResult portfolioResult = CalculatePortfolioResult(requestContext);
            if (portfolioResult != null) {
                success = true;
            }

            // Serialize and write portfolio
            writer.WriteArrayStart("Portfolio");
            writer.WriteComplexType(portfolioResult);
            writer.WriteArrayEnd();
            return success;
        }
        /// <summary>
        /// As with the portfolio, the ChartInfo array is written whether or not chart info was
        /// found, and success only reports whether it was non-null.
        /// </summary>
        private static bool WriteChartInfo(MobileJsonWriter writer, PortfolioRequestContext requestContext) {
            bool success = false;
            // Zusammenhängender Portfolio bestimmen oder Fehler
            PortfolioChartInfo chartInfo = ReadChartInfo(requestContext);
            if (chartInfo != null) {
                success = true;
            }

            // ChartInfo Serializieren und schreiben
            writer.WriteArrayStart("ChartInfo");
            writer.WriteComplexType(chartInfo);
            writer.WriteArrayEnd();
            return success;
        }

        /// <summary>
        /// The survey conduct command runs first, and its Survey and Response feed the calculation.
        /// LoadSurvey only checks that the survey can be read.
        /// </summary>
        private static PortfolioCalculationResult CalculatePortfolioResult(PortfolioRequestContext requestContext) {
            PortfolioCalculationResult result = null;

            // Service holen
            IPortfoliosService portfolioService = requestContext.Services.Get<IPortfoliosService>();
            // Geeignetes Kommando kreieren 
            // Ausführen mit der Umfrage
            ISurveyConductCommand surveyCommand = requestContext.Services.Get<ISurveysService>().CreateCommand<ISurveyConductCommand>();
            surveyCommand.Execute(requestContext.SurveyRecordUid);

            if (LoadSurvey(requestContext) != null) {
                // Portfolio berechnen
                result = portfolioService.Calculate(surveyCommand.Survey, surveyCommand.Response, null);
            } else {
                // A null result is logged here, and the caller turns it into Success false.
                Log.Current.Error(MobileServices.MobileServicesLog, String.Format(CultureInfo.InvariantCulture, @"Could not load survey with uid [{0}].", requestContext.SurveyRecordUid));
            }

            return result;
        }

        private static PortfolioChartInfo ReadChartInfo(PortfolioRequestContext requestContext) {
            PortfolioChartInfo result = null;

            // Service holen
            IPortfoliosService portfolioService = requestContext.Services.Get<IPortfoliosService>();
            // Umfrage ermitteln
            Survey loadedSurvey = LoadSurvey(requestContext);
            if (loadedSurvey != null) {
                // ChartInfo Bestimmen
                result = portfolioService.ReadChartInfo(loadedSurvey, null);
            } else {
                Log.Current.Error(MobileServices.MobileServicesLog, String.Format(CultureInfo.InvariantCulture, @"Could not load survey with uid [{0}].", requestContext.SurveyRecordUid));
            }

            return result;
        }

        /// <summary>
        /// Returns null for a null request context; otherwise it returns whatever
        /// ISurveysService.Read gives back for SurveyRecordUid.
        /// </summary>
        private static Survey LoadSurvey(PortfolioRequestContext requestContext) {
            Survey result = null;
            if (requestContext != null) {
                var surveyService = requestContext.Services.Get<ISurveysService>();
                result = surveyService.Read(requestContext.SurveyRecordUid);
            }

            return result;
        }

        /// <summary>
        /// Parsed view of the request parameters, which is built once per request and read by the
        /// static helpers.
        /// </summary>
        private class PortfolioRequestContext {
            internal enum Method {
                Unknown,
                Calculate,
                ChartInfo,
                PortfolioChart,
            }

            public PortfolioRequestContext(RequestContext requestContext) {
                if (requestContext != null) {

                    // The parameter is read under the name "ServerMethode".
                    string serviceMethode = requestContext["ServerMethode"];
                    // Methode bestimmen
                    if (!String.IsNullOrEmpty(serviceMethode)) {
                        // The comparison ignores case, so for example "chartInfo" becomes
                        // "CHARTINFO" and selects Method.ChartInfo.
                        serviceMethode = serviceMethode.ToUpperInvariant();
                        if (serviceMethode == "CALCULATE") {
                            this.ServiceMethod = Method.Calculate;
                        } else if (serviceMethode == "CHARTINFO") {
                            this.ServiceMethod = Method.ChartInfo;
                        } else if (serviceMethode == "PORTFOLIOCHART") {
                            this.ServiceMethod = Method.PortfolioChart;
                        } else {
                            // An unrecognised name is only logged, and ServiceMethod keeps its
                            // default value Method.Unknown.
                            Log.Current.Error(MobileServices.MobileServicesLog, String.Format(CultureInfo.InvariantCulture, @"Unknown methode {0} for portfolio service.)", serviceMethode));
                        }
                    }

                    const String SurveyRecordUidNameParameter = "SurveyRecordUid";
                    // Umfrageinformation bestimmen (optional beim Kommandoaufruf aber zwingend bei Serviceaufruf
                    if (requestContext[SurveyRecordUidNameParameter] != null) {
                        this.SurveyRecordUid = RecordUid.Parse(requestContext[SurveyRecordUidNameParameter]);
                    }

                    // With a null request context, Services also stays null, along with the other
                    // properties.
                    this.Services = requestContext.Services;
                }
            }
            /// <summary>
            /// Uid der Umfrage
            /// </summary>
            public RecordUid SurveyRecordUid
            {
                get;
                private set;
            }
            /// <summary>
            /// Methode die aufgerufen werden soll.
            /// </summary>
            public Method ServiceMethod
            {
                get;
                private set;
            }
            /// <summary>
            /// Service Provider
            /// </summary>
            public IServiceLocator Services
            {
                get;
                private set;
            }
            private const String PortfolioRecordUidParameter = "PortfolioRecordUid";
            private const String SurveyResponseRecordUidParameter = "SurveyResponseRecordUid";

        }
        #endregion private methods
    }
}
