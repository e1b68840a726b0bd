/*
 * Runs a matchup for a business object by handing its record id, write links and options to a
 * MatchupCursor and storing the cursor's responses. A caller calls Init once with the info area
 * service, sets BusinessObject and optionally Links and the two flags, then calls Execute, which
 * raises PreExecute, runs the cursor, raises PostExecute and returns Responses.
 */
namespace update.Crm.InfoAreaServices
{
    using System;
    using System.Linq;

    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Contracts.Links;
    using update.Crm.Data;
    using update.Crm.Links;
    using update.Lib.Contracts;
    using update.Lib.Extensions;

    /// <summary>
    ///     Performs a matchup, by reading the other site, using the information from the specified business object.
    /// </summary>
    [Export(typeof(IMatchupCommand))]
    sealed class MatchupCommand : IMatchupCommand
    {
        private bool _isDisposed;

        /// <summary>
        /// External matchup is on unless the caller turns it off, while ReadDeletedRecords keeps
        /// its default of false.
        /// </summary>
        public MatchupCommand()
        {
            UseExternalMatchup = true;
        }

        public event EventHandler PreExecute;

        public event EventHandler PostExecute;

        public IInfoAreaService InfoArea { get; private set; }

        public IBusinessObject BusinessObject { get; set; }

        public System.Collections.Generic.IList<IBusinessObjectLink> Links { get; set; }

        public bool UseExternalMatchup { get; set; }

        public bool ReadDeletedRecords { get; set; }

        public System.Collections.Generic.IList<MatchupResponse> Responses { get; set; }

        public void Init(IInfoAreaService infoArea)
        {
            if (infoArea == null)
            {
                throw new ArgumentNullException("infoArea");
            }

            // Init accepts a service only once; Dispose resets InfoArea to null.
            if (InfoArea != null)
            {
                throw new InvalidOperationException("This command has already been initialized.");
            }

            InfoArea = infoArea;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public System.Collections.Generic.IList<MatchupResponse> Execute()
        {
            OnPreExecute();
            ExecuteInternal();
            OnPostExecute();

            return Responses;
        }

        /// <summary>
        /// The untyped ICommand entry point runs the same sequence and discards the returned list.
        /// </summary>
        void update.Lib.Contracts.ICommand.Execute()
        {
            Execute();
        }

        private void Dispose(bool isDisposing)
        {
            if (_isDisposed || !isDisposing)
            {
                return;
            }

            InfoArea = null;
            _isDisposed = true;
        }

        private void OnPreExecute()
        {
            // The handler is copied to a local so an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke.
            EventHandler preExecute = PreExecute;
            if (preExecute != null)
            {
                preExecute(this, EventArgs.Empty);
            }
        }

        private void OnPostExecute()
        {
            EventHandler postExecute = PostExecute;
            if (postExecute != null)
            {
                postExecute(this, EventArgs.Empty);
            }
        }

        private void ExecuteInternal()
        {
            // The cursor gets write links built from the business object and the extra Links list,
            // and is told not to create new catalog values, whatever the business object holds.
            var cursor = new MatchupCursor(InfoArea.Services)
                             {
                                 Links = LinkTools.BuildWriteLinks(BusinessObject, this.Links),
                                 RecordId = BusinessObject.Uid.RecordId,
                                 CreateNewCatalogValues = false,
                                 UseExternalMatchup = UseExternalMatchup,
                                 ReadDeletedRecords = ReadDeletedRecords
                             };

            // Responses is replaced on each Execute with the cursor's answer for this business
            // object.
            Responses = cursor.Execute(BusinessObject);
        }
    }
}
