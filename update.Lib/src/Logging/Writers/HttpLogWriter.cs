/*
 * Sends each log message as UTF-8 plain text in an HTTP POST to a configured URL. Open reads the
 * url attribute after the base settings are loaded, and Write converts the message to a string,
 * encodes it and posts it with a new WebClient. Close does nothing, so disposal only marks the
 * writer as disposed.
 */
namespace update.Lib.Logging.Writers
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Net;
  using System.Text;
  using System.Xml;
  using Xml;

  public class HttpLogWriter : LogWriterBase, IDisposable
  {
    private bool _disposed;

    #region IDisposable Members

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion

    public string Url { get; set; }

    public override void Open(XmlNode settingsNode)
    {
      base.Open(settingsNode);
      // The url attribute wins. Without it the previous Url is kept, or "http://localhost/logging" when
      // none was set.
      Url = settingsNode.GetAttributeValue("url", Url ?? "http://localhost/logging");
    }

    public override void Write(object message)
    {
      // Null messages are dropped without a request.
      if (message == null)
      {
        return;
      }

      var messageString = message as string;
      var bytes = Encoding.UTF8.GetBytes(messageString ?? message.ToString());

      // A new WebClient is created for every message.
      using (var webClient = new WebClient())
      {
        webClient.Headers.Add("content-type", "text/plain");
        webClient.Headers.Add("content-encoding", "utf8");

        // A WebException is swallowed here, so a failed post never reaches the caller and cannot
        // make a LogChannel switch to its fallback writer.
        try
        {
          using (var stream = webClient.OpenWrite(Url, "Post"))
          {
            stream.Write(bytes, 0, bytes.Length);
          }
        }
        catch (WebException)
        {
        }
      }
    }

    public override void Close()
    {
    }

    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Is disposed by Close() method.")]
    protected virtual void Dispose(bool disposing)
    {
      // Only the first Dispose(true) call runs Close.
      if (!disposing || _disposed)
      {
        return;
      }

      Close();

      _disposed = true;
    }
  }
}
