using System;
using System.Runtime.Serialization;

namespace update.Crm.Contracts.Exceptions
{
    /// <summary>
    /// Represents an exception that occurred while save attempting to save changes in interests
    /// </summary>
    [Serializable]
    public class InterestSaveException : CrmException
    {
        #region Constructors
        /// <summary>
        /// Constructors without failedInterestChanges use the Unspecified error UID of the base
        /// class and leave FailedInterestChanges null.
        /// </summary>
        public InterestSaveException()
        {
        }
        
        public InterestSaveException(string errorMessage) : base(errorMessage)
        {
        }

        public InterestSaveException(string errorMessage, Exception innerException) : base(errorMessage, innerException)
        {
        }

        /// <summary>
        /// Only these overloads set the InterestsSaveFailed error UID together with the failed
        /// changes.
        /// </summary>
        public InterestSaveException(string errorMessage, string failedInterestChanges) : base(ErrorUids.Default.InterestsSaveFailed, errorMessage)
        {
            this.FailedInterestChanges = failedInterestChanges;
        }

        public InterestSaveException(string errorMessage, string failedInterestChanges, Exception ex) : base(ErrorUids.Default.InterestsSaveFailed, errorMessage, ex)
        {
            this.FailedInterestChanges = failedInterestChanges;
        }

        /// <summary>
        /// This constructor does not read FailedInterestChanges back from the serialization info,
        /// so it is null after deserialization.
        /// </summary>
        protected InterestSaveException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
        #endregion

                #region Public properties
        
        /// <summary>
        /// Gets a list (deliminated by character '\t') of interests
        /// with the listed changes that were attempted to save
        /// and were not saved successfully
        /// </summary>
        public string FailedInterestChanges { get; private set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Base data has to be written first so that the standard exception fields stay intact.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The key name "FailedInterestChanges" has to match any code that reads the value
            // back.
            info.AddValue("FailedInterestChanges", this.FailedInterestChanges);
        }
        #endregion
    }
}
