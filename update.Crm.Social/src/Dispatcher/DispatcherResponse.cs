using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Social.Dispatcher
{
  /// <summary>
  /// Represents a response from the dispatcher.
  /// </summary>
  [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instances are creating by the JSON deserializer.")]
  public class DispatcherResponse
  {
    /// <summary>
    /// Successful status code.
    /// </summary>
    public const int StatusSuccess = 0;

    /// <summary>
    /// Gets or sets the a token that references the response message to the send request.
    /// </summary>
    public string CorrelationToken { get; set; }

    /// <summary>
    /// Gets or sets the status code of the request.
    /// </summary>
    public int Status { get; set; }

    /// <summary>
    /// Gets or sets the error description for non-zero status codes.
    /// </summary>
    public string ErrorDescription { get; set; }
  }
}
