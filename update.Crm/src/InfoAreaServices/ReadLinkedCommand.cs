namespace update.Crm.InfoAreaServices
{
    using System;
    using System.Linq;

    using update.Crm.Collections;
    using update.Crm.Contracts;
    using update.Crm.Contracts.Collections;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Lib.Contracts;

    /// <summary>
    ///     Read all linked info areas. A result data record is added for every entry of
    ///     the <see cref="ReadLinkedCommand.Links" /> list, containing the requested output fields.
    ///     If the link is not filled in the source record, the result for that entry is null.
    /// </summary>
    [Export(typeof(IReadLinkedCommand))]
    public sealed class ReadLinkedCommand : IReadLinkedCommand
    {
        /// <summary>
        ///     Gets or sets the record id.
        /// </summary>
        /// <value>
        ///     The record id.
        /// </value>
        public RecordId RecordId { get; set; }

        /// <summary>
        ///     Gets or sets the results.
        /// </summary>
        /// <value>
        ///     The results.
        /// </value>
        public IBusinessObjectByAliasDictionary Results { get; set; }

        public IReadLinkedDictionary Links
        {
            get { return _links; }
            set { _links = value; }
        }

        public event EventHandler PreExecute;

        public event EventHandler PostExecute;

        public IInfoAreaService InfoArea { get; private set; }

        /// <summary>
        /// Unlike the other commands, this Init may be called again and simply replaces the info
        /// area.
        /// </summary>
        public void Init(IInfoAreaService infoArea)
        {
            if (infoArea == null)
            {
                throw new ArgumentNullException("infoArea");
            }

            InfoArea = infoArea;
        }

        public void Execute()
        {
            EventHandler preExecute = PreExecute;
            if (preExecute != null)
            {
                preExecute(this, EventArgs.Empty);
            }

            var results = new BusinessObjectByAliasDictionary();
            var serviceLocator = InfoArea.Services;
            if (Links != null)
            {
                foreach (var pair in Links)
                {
                    var key = pair.Key;
                    var link = pair.Value;

                    // The lookup runs for each entry. Two keys with the same link name read the
                    // same record twice.
                    RecordUid linkedRecordUid = InfoArea.GetLinkedRecord(RecordId, link.LinkName);
                    if (linkedRecordUid.IsValid)
                    {
                        var businessObject = serviceLocator.From(linkedRecordUid)
                                                           .Select(link.OutputFields)
                                                           .Execute();

                        // Keys come from the Links dictionary, so they are unique, and Add cannot
                        // fail on a duplicate key.
                        results.Add(key, businessObject);
                    }
                    else
                    {
                        results.Add(key, null);
                    }
                }
            }

            // Results is replaced on every Execute, so results from an earlier run are never
            // merged in.
            this.Results = results;

            EventHandler postExecute = PostExecute;
            if (postExecute != null)
            {
                postExecute(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            // Dispose only drops the Links; the info area and Results stay reachable.
            Links = null;
            GC.SuppressFinalize(this);
        }

        private IReadLinkedDictionary _links = new ReadLinkedDictionary();
    }
}
