using update.Lib.Contracts;

namespace update.Web.Pages
{
  /// <summary> A calendar page. </summary>
  public class Calendar : BasePage
  {
    #region Event handlers

    protected override void OnGet() {
      // Adds no behaviour of its own beyond the base page.
      base.OnGet();
    }
    
    #endregion
  }
}
