using update.Web.Base.Contracts;

namespace update.Web.Pages
{
  /// <summary> An base page for anonymous pages. Authentication is not needed in this page. </summary>
  public class AnonymousPage : BasePage, IAllowAnonymousAccess {}
}
