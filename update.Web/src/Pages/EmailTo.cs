/*
 * Serves a GET page whose response text is encoded with the code page number read from the
 * EMail.ClientSide.MailEncoding configuration entry.
 */
using System;
using System.Text;
using update.Lib.Extensions;
using update.Web.Base;

namespace update.Web.Pages
{
  public class EmailTo : BasePage
  {
    #region Public Methods
    protected override void OnGet()
    {
      base.OnGet();

      Response.ContentEncoding = Encoding.GetEncoding(Convert.ToInt32(Configuration["EMail.ClientSide.MailEncoding"]));
    }
    #endregion
  }
}
