/*
 * Serializable exception type for communication errors. Both constructors pass the message, and
 * the inner exception where one is given, straight to CrmBaseException without adding any state.
 */
using System;
using update.Crm.Contracts.Exceptions;

namespace update.Crm.Contracts.CampaignManagement.Lyris
{
    [Serializable]
    public class LyrisCommunicationException : CrmBaseException
    {
        #region Constructors
        public LyrisCommunicationException(string errorMessage) : base(errorMessage)
        { }

        public LyrisCommunicationException(string errorMessage, Exception innerException) : base(errorMessage, innerException)
        { }
        #endregion
    }
}
