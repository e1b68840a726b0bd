using update.Mobile.Models.Call;

namespace update.Mobile.Services
{
    /// <summary>
    /// Creates models related to phone calls.
    /// </summary>
    public interface ICallService
    {
        /// <summary>
        /// Creates a call model which displays the outbound screen.
        /// </summary>
        /// <param name="options">Options which sets late-defined parameters such as outbound assignments.</param>
        /// <returns>A call model which is ready to be displayed.</returns>
        Call CreateCallModel(CallOptions options);

        /// <summary>
        /// Creates finalising call record on the CRM server.
        /// </summary>
        /// <param name="options">Options which are set as call record parameters.</param>
        void CreateCallRecord(CallOptions options);
    }
}
