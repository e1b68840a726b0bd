/*
 * Sets the process graph page title from the query string; processName takes precedence over
 * stepName, and with neither the title is empty.
 */
using System;
using System.Globalization;
using update.Configuration.Designer.Lib;

namespace update.Configuration.Designer.Pages
{
    public class ProcessGraph : DesignerPage
    {
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
      var processName = Request.QueryString.GetString("processName", String.Empty);
      var stepName = Request.QueryString.GetString("stepName", String.Empty);
      var title = String.Empty;
      // For example, processName=Order gives "Process 'Order'", and stepName=Check alone gives
      // "Step 'Check'".
      if (!String.IsNullOrEmpty(processName))
        title = String.Format(CultureInfo.InvariantCulture, "Process '{0}'", processName);
      else if (!String.IsNullOrEmpty(stepName))
        title = String.Format(CultureInfo.InvariantCulture, "Step '{0}'", stepName);
			PageTitle = title;
		} 
    
    }
}
