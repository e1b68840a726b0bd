/*
 * Turns engine error codes into exceptions and maps them to error uids in the CRM core facility.
 * Every CoreException constructor funnels into the int constructor, which builds the uid through
 * ErrorUids.FromCoreErrorCode before storing the raw code, so code and uid always agree. The
 * message-only constructor uses ErrorCode.InternalError.
 */
namespace update.Crm.Core.Contracts
{
    using System;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Exceptions;

    /// <summary>
    /// An error reported by the CRM core engine. <see cref="ErrorCode"/> is the engine's own code; the error uid
    /// is built from it in the facility <see cref="ErrorUids.Facility"/>.
    /// </summary>
    [Serializable]
    public class CoreException : BusinessLogicException
    {
        public CoreException(int errorCode, string message)
            : base(ErrorUids.FromCoreErrorCode(errorCode), message)
        {
            ErrorCode = errorCode;
        }

        public CoreException(string message)
            : this(Contracts.ErrorCode.InternalError, message)
        {
        }

        public CoreException(ErrorCode errorCode, string message)
            : this((int)errorCode, message)
        {
        }

        /// <summary>
        /// Private setter: only the int constructor sets the code, so it stays the code the uid was
        /// built from.
        /// </summary>
        public int ErrorCode { get; private set; }
    }

    /// <summary>The error uids of the CRM core.</summary>
    public static class ErrorUids
    {
        public static readonly string Facility = "update.Crm.Core";

        public static class Default
        {
            public static readonly ErrorUid Success = ErrorUid.From(Facility, 0);
            /// <summary>
            /// Exception takes int.MaxValue, the top of the int range.
            /// </summary>
            public static readonly ErrorUid Exception = ErrorUid.From(Facility, int.MaxValue);
            public static readonly ErrorUid InvalidLogin = ErrorUid.From(Facility, 100);
            public static readonly ErrorUid PasswordExpired = ErrorUid.From(Facility, 101);
            public static readonly ErrorUid UserBlocked = ErrorUid.From(Facility, 102);
            public static readonly ErrorUid DuplicateRecord = ErrorUid.From(Facility, 103);
            public static readonly ErrorUid Password = ErrorUid.From(Facility, 104);
        }

        /// <summary>
        /// Code 0 returns the shared Default.Success instance; any other code, negative ones
        /// included, becomes ErrorUid.From(Facility, code), so code 103 is built exactly as
        /// Default.DuplicateRecord is.
        /// </summary>
        public static ErrorUid FromCoreErrorCode(int errorCode)
        {
            return errorCode == 0 ? Default.Success : ErrorUid.From(Facility, errorCode);
        }

        /// <summary>
        /// Casts the enum to int and reuses the int overload, so both forms map the same way.
        /// </summary>
        public static ErrorUid FromCoreErrorCode(ErrorCode errorCode)
        {
            return FromCoreErrorCode((int)errorCode);
        }
    }
}
