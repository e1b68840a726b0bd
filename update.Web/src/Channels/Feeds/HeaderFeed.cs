using update.Configuration.Contracts;
using update.Configuration.Web.Channels.Feed;
using update.Crm.Configuration;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Channels.Feeds
{
  /// <summary>
  /// Feed <see cref="Header"/> units, including applying filter by function permission.
  /// </summary>
  [Export(typeof(HeaderFeed), Scope = "$transient")]
  [Export(typeof(global::update.Configuration.Web.Channels.Feed.HeaderFeed), Scope = "$transient")]
  public class HeaderFeed : global::update.Configuration.Web.Channels.Feed.HeaderFeed
  {
    private MenuFilter _filter;

    /// <summary>
    /// Initializes a new instance of the <see cref="HeaderFeed" /> class.
    /// </summary>
    /// <param name="services">The service locator.</param>
    public HeaderFeed(IServiceLocator services) : base(services)
    {
    }

    /// <summary>
    /// Performs initialization actions.
    /// </summary>
    protected override void Init()
    {
      base.Init();

      // The ambient info area is the one passed to the feed, falling back to the header's own, and
      // must be set after base initialization has supplied both values.
      _filter = new MenuFilter(Services) { AmbientInfoAreaId = InfoAreaId ?? Header.InfoAreaId };
    }

    /// <summary>
    /// Determines whether the specified header infoarea is visible after applying the application-specific menu filter.
    /// </summary>
    /// <param name="infoArea">The infoArea.</param>
    /// <returns><c>true</c> if the specified header info area is visible; otherwise, <c>false</c>.</returns>
    protected override bool IsVisible(HeaderInfoArea infoArea)
    {
      // Null entries count as hidden, so the filter is only asked about real info areas and
      // buttons.
      return infoArea != null && _filter.IsInfoAreaToBeIncluded(infoArea.InfoAreaId);
    }

    /// <summary>
    /// Determines whether the specified header button is visible after applying the application-specific menu filter.
    /// </summary>
    /// <param name="button">The button.</param>
    /// <returns><c>true</c> if the specified header button is visible; otherwise, <c>false</c>.</returns>
    protected override bool IsVisible(Button button)
    {
      return button != null && _filter.IsInfoAreaToBeIncluded(button.InfoAreaId);
    }
  }
}
