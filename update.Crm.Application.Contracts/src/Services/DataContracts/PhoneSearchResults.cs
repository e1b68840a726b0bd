namespace update.Crm.Contracts.Services.DataContracts
{
    public class PhoneSearchResults
    {
        #region Properties
        /// <summary>
        /// Matching record UIDs; check SimilarHits before treating them as exact matches.
        /// </summary>
        public RecordUid[] Uids { get; set; }
        public bool SimilarHits { get; set; }  // if true, the hits we found are "similar" rather than exact matches
        #endregion
    }
}
