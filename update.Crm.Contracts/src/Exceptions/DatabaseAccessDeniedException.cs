/*
 * Access-denied database error that also carries the info area involved. InfoAreaId is written
 * into the serialization data and read back under the same "InfoAreaId" key, so both places must
 * change together.
 */
using System;
using System.Runtime.Serialization;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Exceptions
{

    // This is a external serializable type and as such:
    // NOTE: Do not change the serialized form of this type.
    [Serializable]
    public class DatabaseAccessDeniedException : DatabaseException
    {
        /// <summary>
        /// No uid is passed here, so the base parameterless constructor applies: the uid is
        /// Database.Unspecified rather than AccessDenied, and InfoAreaId stays null.
        /// </summary>
        public DatabaseAccessDeniedException() { }
        public DatabaseAccessDeniedException(string errorMessage) : base(ErrorUids.Database.AccessDenied, errorMessage) { }
        public DatabaseAccessDeniedException(string errorMessage, Exception ex) : base(ErrorUids.Database.AccessDenied, errorMessage, ex) { }
        public DatabaseAccessDeniedException(string errorMessage, string infoAreaId) : base(ErrorUids.Database.AccessDenied, errorMessage) { InfoAreaId = infoAreaId; }
        public DatabaseAccessDeniedException(Lib.Contracts.ErrorUid errorUid, string errorMessage, string infoAreaId) : base(errorUid, errorMessage) { InfoAreaId = infoAreaId; }
        public DatabaseAccessDeniedException(Lib.Contracts.ErrorUid errorUid, string errorMessage, string infoAreaId, Exception ex) : base(errorUid, errorMessage, ex) { InfoAreaId = infoAreaId; }

        protected DatabaseAccessDeniedException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            // GetString throws SerializationException when the key is absent, so the data must
            // have been written by GetObjectData below.
            InfoAreaId = serializationInfo.GetString("InfoAreaId");
        }

        public String InfoAreaId { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("InfoAreaId", InfoAreaId);
        }
    }
}
