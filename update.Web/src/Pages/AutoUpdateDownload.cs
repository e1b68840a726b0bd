using update.Lib.Extensions;
using update.Web.Contracts;

namespace update.Web.Pages
{
  /// <summary> A page for downloading files for automatic update. </summary>
  public class AutoUpdateDownload : update.Server.Web.Pages.AutoUpdateDownload
  {
    /// <summary> Authenticates this request. </summary>
    protected override void Authenticate() {
      // Unlike the base page, downloads require an authenticated web session.
      Services.Get<IWebSession>().AssertAuthenticated(Context);
    }
  }
}
