using update.Lib;
using update.Lib.Contracts.Services;

namespace update.Crm.Data
{
    /// <summary>
    /// Provides access to the international phone formatter
    /// if the vertical <c>InternationalPhoneIntegration</c> extension has been applied.
    /// </summary>
    /// <remarks>
    /// A service instance implementing this interface must be configured in the default services settings.
    /// </remarks>
    /// <code>
    /// <!--
    /// <add name="InternationalPhoneIntegration"
    ///      instanceType="update.Crm.Data.PhoneInternationalFormatProvider.PhoneInternationalFormatProvider, InternationalPhoneIntegration"
    ///      version="1.0"
    ///      type="update.Crm.Data.IPhoneInternationalFormatProvider, update.Crm.Base.Contracts"
    ///      ownership="Session" />
    /// -->
    /// </code>
    public interface IPhoneInternationalFormatProvider
    {
        /// <summary>
        /// Gives the provider the service locator. Format and ValidationError are read after this
        /// call.
        /// </summary>
        void Init(IServiceLocator services);

        /// <summary>
        /// Gets the phone format.
        /// </summary>
        /// <value>The phone format.</value>
        string Format { get; }

        /// <summary>
        /// Gets the phone validation error.
        /// </summary>
        /// <value>The phone validation error.</value>
        string ValidationError { get; }
    }
}
