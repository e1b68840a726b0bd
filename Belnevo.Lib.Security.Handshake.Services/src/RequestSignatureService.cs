/*
 * Signs and checks request data with a shared secret: data and secret are joined as "data:secret",
 * hashed by the injected hash provider, and that hash string is the signature. Verify recomputes
 * the signature and compares it with the one supplied, so both sides must format and hash
 * identically.
 */
#region Using Directives

using System;
using System.Security.Cryptography;
using Belnevo.Lib.Security.Handshake.Contract;

#endregion

namespace Belnevo.Lib.Security.Handshake.Services
{
    public class RequestSignatureService : IRequestSignatureService
    {
        private readonly IHashProvider _hashProvider;

        /// <summary>
        /// Provides service for requests signing using common secret
        /// </summary>
        public RequestSignatureService(IHashProvider hashProvider)
        {
            _hashProvider = hashProvider;
        }

        /// <summary>
        /// Verifies request data using provided signature and secret
        /// </summary>
        /// <param name="requestData">Data to be verified</param>
        /// <param name="requestSignature">Signature to verify data agains</param>
        /// <param name="handshakeSecret">Secret used to verify signature</param>
        /// <returns>True if data is verified by the signature, False otherwise</returns>
        public bool Verify(string requestData, string requestSignature, string handshakeSecret)
        {
            // The comparison is case-sensitive, so with HashProvider injected a signature sent in
            // uppercase hex does not match.
            return FixedTimeEquals(SignRequest(requestData,handshakeSecret), requestSignature);
        }

        private static bool FixedTimeEquals(string expected, string actual)
        {
            if (expected == null || actual == null)
            {
                // Two nulls count as equal, one null as unequal.
                return expected == actual;
            }

            // Starting from the XOR of the lengths makes a length mismatch fail even when one
            // string is a prefix of the other: "ab" against "abc" gives 2 ^ 3 = 1. The loop visits
            // every shared position instead of stopping at the first difference.
            int difference = expected.Length ^ actual.Length;
            for (int i = 0; i < expected.Length && i < actual.Length; i++)
            {
                difference |= expected[i] ^ actual[i];
            }

            return difference == 0;
        }

        /// <summary>
        /// Signs string data using common secret
        /// </summary>
        /// <param name="requestData">Data to be signed</param>
        /// <param name="handshakeSecret">Secret used to sign data</param>
        /// <returns>Hash of data combined with provided secret</returns>
        public string SignRequest(string requestData, string handshakeSecret)
        {
            string fullMessageString = GetFullMessageString(requestData, handshakeSecret);

            return _hashProvider.CreateHash(fullMessageString);
        }

        private string GetFullMessageString(string requestData, string handshakeSecret)
        {
            return String.Format("{0}:{1}", requestData, handshakeSecret);
        }
    }
}
