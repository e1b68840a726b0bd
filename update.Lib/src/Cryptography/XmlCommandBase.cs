/*
 * Shared base for the XML encryption commands. It holds the key container name, an optional
 * ready-made RSA key and the key store flags, and it opens the RSA key from a CSP container.
 * CreateAlgorithm turns two known container errors into BusinessLogicException messages that name
 * the container and the current user, and rethrows every other failure. Subclasses choose between
 * Algorithm and CreateAlgorithm, and dispose only the keys they create.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Security.Principal;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Threading;
using update.Lib.Xml;

namespace update.Lib.Cryptography
{
    public abstract class XmlCommandBase : ICommand
    {
        /// <summary>
        /// HRESULT values that CreateAlgorithm compares with CryptographicException.HResult.
        /// </summary>
        private const int KeysetNotFound = -2146893802;
        private const int KeysetExists = -2146893809;

        public abstract void Execute();

        protected XmlCommandBase()
        {
            UseMachineKeyStore = true;
            // By default only existing containers are opened; EncryptXmlCommand turns this off so
            // that a missing container can be created.
            UseExistingKey = true;
        }

        public string KeyName
        {
            get;
            set;
        }

        public RSA Algorithm
        {
            get;
            set;
        }

        public bool UseMachineKeyStore
        {
            get;
            set;
        }

        public bool UseExistingKey
        {
            get;
            set;
        }

        protected virtual CspParameters CreateProviderParameters()
        {
            CspParameters parameters = new CspParameters
                                           {
                                               Flags = CspProviderFlags.NoPrompt,
                                               KeyContainerName = KeyName
                                           };

            if(UseMachineKeyStore)
            {
                // Selects the machine-wide key store instead of the current user's store.
                parameters.Flags |= CspProviderFlags.UseMachineKeyStore;
            }

            if(UseExistingKey)
            {
                parameters.Flags |= CspProviderFlags.UseExistingKey;
            }

            return parameters;
        }

        protected RSA CreateAlgorithm()
        {
            CspParameters parameters = null;
            try
            {
                parameters = CreateProviderParameters();
                // The caller owns the returned provider and must dispose it.
                return new RSACryptoServiceProvider(parameters);
            }
            catch(CryptographicException e)
            {
                // parameters is null only when CreateProviderParameters itself threw, and in that
                // case the original exception is rethrown.
                if(e.HResult == KeysetNotFound)
                {
                    if(parameters != null)
                    {
                        WindowsIdentity identity = WindowsIdentity.GetCurrent();
                        string userName = identity == null ? Environment.UserName : identity.Name;

                        // An attempt was made to open a nonexistent key-set.
                        string message = string.Format(
                            CultureInfo.InvariantCulture,
                            "Cryptographic key '{0}' does not exist or is inaccessible!\nPlease make sure that the key exists and user '{1}' has access to it.",
                            parameters.KeyContainerName,
                            userName);

                        throw new BusinessLogicException(ErrorUids.Default.NotFound, message, e);
                    }
                }
                else if(e.HResult == KeysetExists)
                {
                    // Mapped only when the container may be created, that is, when UseExistingKey
                    // is off; otherwise the original error is rethrown.
                    if(parameters != null && (parameters.Flags & CspProviderFlags.UseExistingKey) == 0)
                    {
                        WindowsIdentity identity = WindowsIdentity.GetCurrent();
                        string userName = identity == null ? Environment.UserName : identity.Name;

                        string message = string.Format(
                            CultureInfo.InvariantCulture,
                            "Cryptographic key '{0}' is not inaccessible!\nPlease make sure user '{1}' has access to it.",
                            parameters.KeyContainerName,
                            userName);

                        throw new BusinessLogicException(ErrorUids.Default.AccessDenied, message, e);
                    }
                }

                // Other codes, and handled codes whose condition did not hold, rethrow the
                // original exception with its stack trace.
                throw;
            }
        }
    }
}
