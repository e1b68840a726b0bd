namespace update.Web.Channels
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using update.Web.Base;
    using update.Web.Base.Contracts.Channels;
    using update.Lib;
    using update.Lib.ComponentModel;
    using update.Lib.Contracts.Exceptions;
    using update.Lib.Contracts.Sessions;
    using update.Lib.Extensions;
    using update.Lib.Services;
    using update.Lib.Threading;
    using update.Crm.Contracts.VisitPlanning;
    using update.Lib.Contracts;
    using update.Crm.Contracts;
    using update.Lib.Contracts.Services;
    using ErrorUids = update.Crm.Contracts.ErrorUids;

    /// <summary>
    /// Channel to the Visit planning optimizer <see cref="IVisitPlanningService"/>.
    /// </summary>
    [Channel]
    public class VisitPlanningChannel : Channel
    {
        private static readonly TimeSpan _asyncTimeout = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Create suggestions to get the plan with.
        /// </summary>
        /// <param name="options"><see cref="CreateSuggestionsOptions"/>.</param>
        /// <returns>Either the <see cref="NewResult"/>s, or a process descriptor.</returns>
        [ChannelMethod]
        public object CreateSuggestionsAsync(CreateSuggestionsOptions options)
        {
            var sessionId = Services.Get<ISessionId>().Id;
            var operation = new AsyncOperation<object>(o =>
            {
                using (update.Lib.ComponentModel.Session.CreateScope(sessionId))
                {
                    var command = update.Lib.ComponentModel.Session.Current.Get<IVisitPlanningService>().CreateCommand<ICreateSuggestionsCommand>();
                    command.RepId = options.RepId;
                    command.StartTime = options.StartTime;
                    command.EndTime = options.EndTime;
                    command.StartLocation = options.StartLocation;
                    command.OvernightLocation = options.OvernightLocation;
                    command.CancellationToken = o.CancellationToken;
                    command.CustomFilterStatements = options.CustomFilterStatements;
                    return command.Execute();
                }
            });
            var process = Services.Get<IProcessService>().AsProcess(operation);
            operation.Execute();
            if (operation.Wait(_asyncTimeout))
            {
                return operation.Result;
            }

            return AsyncProcessChannel.ProcessResult(process.Id);
        }

        /// <summary>
        /// Get result of async operation. If the operation is not completed, it will continue working asynchronously.
        /// </summary>
        /// <param name="processId">Id of the process.</param>
        /// <param name="abort">If true, the process should be aborted.</param>
        /// <returns>Result of an async operation and status.</returns>
        [ChannelMethod]
        public virtual object GetAsyncResult(string processId, bool abort)
        {
            return AsyncProcessChannel.AsyncResult<object>(Services, processId, abort);
        }

        /// <summary>
        /// Delete suggestions for a repId in a specific period.
        /// </summary>
        /// <param name="options"><see cref="DeleteSuggestionsOptions"/>.</param>
        [ChannelMethod]
        public void DeleteSuggestions(DeleteSuggestionsOptions options)
        {
            var command = Session.Services.Get<IVisitPlanningService>().CreateCommand<IDeleteSuggestionsCommand>();
            command.RepId = options.RepId;
            command.StartDate = options.StartDate;
            command.EndDate = options.EndDate;
            var result = command.Execute();
            if (result.Errors.Any())
            {
                var exception = new AggregateException(result.Errors);
                throw new BusinessLogicException(ErrorUids.Default.UnableToDeleteSuggestion, "Unable to delete suggestions!", exception);
            }
        }

        /// <summary>
        /// Create contacts from suggestions in a specific period.
        /// </summary>
        /// <param name="options"><see cref="CreateContactFromSuggestionsOptions"/>.</param>
        [ChannelMethod]
        public void CreateContactFromSuggestions(CreateContactFromSuggestionsOptions options)
        {
            var command = Session.Services.Get<IVisitPlanningService>().CreateCommand<ICreateContactFromSuggestionsCommand>();
            command.RepId = options.RepId;
            command.StartDate = options.StartDate;
            command.EndDate = options.EndDate;
            command.Execute();
        }

        /// <summary>
        /// Update the plan with additional optimization and planning information.
        /// </summary>
        /// <param name="options"><see cref="UpdatePlanOptions"/>.</param>
        /// <returns>The updated <see cref="VisitPlan"/>.</returns>
        [ChannelMethod]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification = "In preparation of future options.")]
        public VisitPlan UpdatePlan(UpdatePlanOptions options)
        {
            var command = Session.Services.Get<IVisitPlanningService>().CreateCommand<IReadVisitPlanCommand>();
            ApplyGetPlanOptions(command, options);
            command.UpdateAnnotations = true;
            return command.Execute();
        }

        /// <summary>
        /// Optimize or create the plan.
        /// </summary>
        /// <param name="options">The <see cref="OptimizePlanOptions"/>.</param>
        /// <returns>Either the optimized <see cref="VisitPlan"/>, or a process descriptor.</returns>
        [ChannelMethod]
        public object OptimizePlanAsync(OptimizePlanOptions options)
        {
            var sessionId = Services.Get<ISessionId>().Id;
            var operation = new AsyncOperation<OptimizedVisitPlan>(o =>
            {
                using (update.Lib.ComponentModel.Session.CreateScope(sessionId))
                {
                    var command = update.Lib.ComponentModel.Session.Current.Get<IVisitPlanningService>().CreateCommand<IOptimizePlanCommand>();
                    command.RepId = options.RepId;
                    command.Date = options.Date;
                    command.ImpactOfAnnotations = options.ImpactOfAnnotations;
                    command.ImpactOfTravelDistance = options.ImpactOfTravelDistance;
                    command.ImpactOfTravelTime = options.ImpactOfTravelTime;
                    command.ImpactOfWaitingTime = options.ImpactOfWaitingTime;
                    command.CancellationToken = o.CancellationToken;
                    return command.Execute();
                }
            });
            var process = Services.Get<IProcessService>().AsProcess(operation);
            operation.Execute();
            if (operation.Wait(_asyncTimeout))
            {
                return operation.Result;
            }

            return AsyncProcessChannel.ProcessResult(process.Id);
        }

        /// <summary>
        /// Get the VisitPlan.
        /// </summary>
        /// <param name="options"><see cref="GetPlanOptions"/>.</param>
        /// <returns>The plan.</returns>
        [ChannelMethod]
        public VisitPlan GetPlan(GetPlanOptions options)
        {
            options = options ?? new GetPlanOptions();
            var command = Session.Services.Get<IVisitPlanningService>().CreateCommand<IReadVisitPlanCommand>();
            ApplyGetPlanOptions(command, options);
            return command.Execute();
        }

        /// <summary>
        /// Add a <see cref="VisitPlanItem" /> to a route.
        /// </summary>
        /// <param name="options">The <see cref="AddToRouteOptions"/>.</param>
        /// <returns>The <see cref="VisitPlanItem"/> corresponding to the related contact or suggestion.</returns>
        [ChannelMethod]
        public VisitPlanItem AddToRoute(AddToRouteOptions options)
        {
            var service = Session.Services.Get<IVisitPlanningService>();
            return service.AddToRoute(options);
        }

        /// <summary>
        /// Removes a <see cref="VisitPlanItem" /> from a route.
        /// </summary>
        /// <param name="options"><see cref="RemoveFromRouteOptions"/>.</param>
        /// <returns>The updated <see cref="VisitPlanItem"/>.</returns>
        [ChannelMethod]
        public VisitPlanItem RemoveFromRoute(RemoveFromRouteOptions options)
        {
            var service = Session.Services.Get<IVisitPlanningService>();
            return service.RemoveFromRoute(options);
        }

        private static void ApplyGetPlanOptions(IReadVisitPlanCommand command, GetPlanOptions options)
        {
            command.RepId = options.RepId;
            command.Date = options.Date;
            command.ContactFilterName = options.ContactFilterName;
            command.IncludeSuggestions = options.IncludeSuggestions;
            command.IncludeContacts = options.IncludeContacts;
            command.CustomFilterStatements = options.CustomFilterStatements;
        }

        /// <summary>
        /// Options used by <see cref="CreateSuggestionsAsync"/>.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class CreateSuggestionsOptions
        {
            /// <summary>
            /// The repId to use.
            /// </summary>
            public int RepId { get; set; }

            /// <summary>
            /// Start time for suggestion period.
            /// </summary>
            public System.DateTime StartTime { get; set; }

            /// <summary>
            /// End time for suggestion period.
            /// </summary>
            public System.DateTime EndTime { get; set; }

            /// <summary>
            /// Which location to start the route from.
            /// </summary>
            public StartLocation StartLocation { get; set; }

            /// <summary>
            /// Which location the route should end at (if StartLocation is home).
            /// </summary>
            public StartLocation OvernightLocation { get; set; }

            /// <summary>
            /// Custom filter statements to filter suggestions by.
            /// </summary>
            public string[] CustomFilterStatements { get; set; }
        }

        /// <summary>
        /// Options used by <see cref="DeleteSuggestions"/>.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class DeleteSuggestionsOptions
        {
            /// <summary>
            /// the repId to use.
            /// </summary>
            public int RepId { get; set; }

            /// <summary>
            /// Start date for the period to delete suggestions in (will use Date portion only).
            /// </summary>
            public DateTime? StartDate { get; set; }

            /// <summary>
            /// End date for the period to delete suggestions in (will use Date portion only).
            /// </summary>
            public DateTime? EndDate { get; set; }
        }

        /// <summary>
        /// Options used by <see cref="CreateContactFromSuggestions"/>.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class CreateContactFromSuggestionsOptions
        {
            /// <summary>
            /// The repId to use.
            /// </summary>
            public int RepId { get; set; }

            /// <summary>
            /// Start time for suggestion period.
            /// </summary>
            public System.DateTime StartDate { get; set; }

            /// <summary>
            /// End time for suggestion period.
            /// </summary>
            public System.DateTime EndDate { get; set; }
        }

        /// <summary>
        /// Options used by <see cref="UpdatePlan"/>.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class UpdatePlanOptions : GetPlanOptions
        {
            /// <summary>
            /// Should we attempt to update annotations?
            /// </summary>
            public bool UpdateAnnotations { get; set; }
        }

        /// <summary>
        /// Options used by <see cref="GetPlan"/>.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class GetPlanOptions
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="GetPlanOptions"/> class.
            /// </summary>
            public GetPlanOptions()
            {
                IncludeContacts = true;
                IncludeSuggestions = true;
            }

            /// <summary>
            /// The repId to use.
            /// </summary>
            public int RepId { get; set; }

            /// <summary>
            /// Start time for suggestion and plan period.
            /// </summary>
            public DateTime Date { get; set; }

            /// <summary>
            /// Name of a filter to apply to the contacts.
            /// </summary>
            public string ContactFilterName { get; set; }

            /// <summary>
            /// Indicates whether contacts should be included.
            /// </summary>
            public bool IncludeContacts { get; set; }

            /// <summary>
            /// Indicates whether suggestions should be included.
            /// </summary>
            public bool IncludeSuggestions { get; set; }

            /// <summary>
            /// Statements of a filter to apply to the suggestions.
            /// </summary>
            public string[] CustomFilterStatements { get; set; }
        }

        /// <summary>
        /// Options used by <see cref="OptimizePlanAsync"/>.
        /// </summary>
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class OptimizePlanOptions : GetPlanOptions
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="OptimizePlanOptions"/> class.
            /// </summary>
            public OptimizePlanOptions()
            {
                ImpactOfWaitingTime = .2;
                ImpactOfTravelDistance = .2;
                ImpactOfTravelTime = .2;
                ImpactOfAnnotations = .4;
            }

            /// <summary>
            /// Impact the waiting time in the route has when the route is optimized. 1.0 equals high impact, and 0.0 is equivalent to disabling the optimization.<br/>
            /// </summary>
            public double ImpactOfWaitingTime { get; set; }

            /// <summary>
            /// Impact the distance has when the route is optimized. 1.0 equals high impact, and 0.0 is equivalent to disabling the optimization.
            /// </summary>
            public double ImpactOfTravelDistance { get; set; }

            /// <summary>
            /// Impact the time it costs to travel in the route has when the route is optimized. 1.0 equals high impact, and 0.0 is equivalent to disabling the optimization.
            /// </summary>
            public double ImpactOfTravelTime { get; set; }

            /// <summary>
            /// Impact the annotations has when the route is optimized. 1.0 equals high impact, and 0.0 is equivalent to disabling the optimization.
            /// </summary>
            public double ImpactOfAnnotations { get; set; }
        }
    }
}
