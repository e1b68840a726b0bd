/*
 * Turns a business logic exception into a typed WCF fault that carries the exception's error id
 * and message.
 */
using System;
using System.ServiceModel;
using update.Configuration.Contracts.Exceptions;
using update.Lib.Contracts.Exceptions;

namespace update.Configuration.Extensions
{
    internal static class ConfigurationFaultExtensions
    {
        public static FaultException<ConfigurationFault> ToFaultException(this BusinessLogicException exception)
        {
            // A null exception throws here instead of producing an empty fault.
            if (exception == null) throw new ArgumentNullException("exception");

            return new FaultException<ConfigurationFault>(
                new ConfigurationFault
                {
                    ErrorUid = exception.ErrorUid,
                    Message = exception.Message
                });
        }
    }
}
