using System;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Web.Channels.Feed;
using update.Configuration.Web.Extensions;
using update.Lib.Logging;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Lib.Extensions;

namespace update.Configuration.Web.Channels
{
  /// <summary>
  /// %Channel for headers
  /// </summary>
  [Channel]
  public class HeadersChannel : Channel
  {
    private static readonly GetHeaderOptions _defaultOptions = new GetHeaderOptions();

    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class GetHeaderOptions
    {
      public string InfoAreaId { get; set; }

      [System.Xml.Serialization.XmlArrayItem("Item", typeof(string))]
      public string[] AlternateHeaderNames { get; set; }

      public ProcessState ProcessState { get; set; }
    }

    /// <summary>
    /// Returns an header given by its name.
    /// </summary>
    /// <param name="writer">The writer.</param>
    /// <param name="headerName">Name of the header.</param>
    /// <param name="options">Options for the channel call</param>
    /// <returns>The feed of the header.</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="headerName"/> is <c>null</c>.</exception>
    [ChannelMethod, CacheOutput(ServerTimeSpan = 3600, ClientTimeSpan = 3600, 
           Private = true, MustRevalidate = true)]
    public virtual void GetHeader(IChannelWriter writer, string headerName, GetHeaderOptions options)
    {
      if(headerName == null) throw new ArgumentNullException(nameof(headerName));
      if (options == null) options = _defaultOptions;

      string foundInfoAreaId = options.InfoAreaId;
      if (string.IsNullOrEmpty(foundInfoAreaId) == true)
      {
        int index = headerName.IndexOf(':');
        if (index >= 0)
        {
          foundInfoAreaId = headerName.Substring(index + 1);
        }
      }
      
      HeaderFeed feed = Services.Create<HeaderFeed>();
      feed.InfoAreaId = foundInfoAreaId;
      feed.HeaderName = headerName;
      feed.IncludeActions = false;
      feed.AlternateHeaderNames = options.AlternateHeaderNames;
      feed.ProcessState = options.ProcessState;
      feed.Feed(writer);
    }

    [ChannelMethod]
    public void ExistsHeader(IChannelWriter writer, string headerName)
    {
      if (String.IsNullOrEmpty(headerName)) throw new ArgumentNullException(nameof(headerName));

      Header header =
          this.Session.GetUnitService<IHeaderService>().GetHeaderByFullName(headerName, UnitLookupOptions.ConfigurationHierarchy);
      writer.Write("exists", header != null);
    }
  }
}
