using System;

namespace update.Lib.Contracts.Cryptography {
    /// <summary>
    /// The keys of the ticket and cookie encryption.
    /// </summary>
    public interface ICryptographySettings : ICloneable {
        byte[] ValidationKey { get; }
        byte[] DecryptionKey192Bits { get; }
        byte[] InitializationVector { get; }
        TimeSpan Expiration { get; set; }
    }
}
