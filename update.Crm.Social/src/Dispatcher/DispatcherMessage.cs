using System.Linq;

namespace update.Crm.Social.Dispatcher
{
  /// <summary>
  /// Message from dispatcher view point.
  /// </summary>
  public class DispatcherMessage
  {
    /// <summary>
    /// The subject is taken from field 16 of the outgoing message.
    /// </summary>
    public string Subject { get; set; }

    /// <summary>
    /// The text is taken from field 17.
    /// </summary>
    public string Text { get; set; }
  }
}
