/*
 * Searches a control tree depth-first for an ID: each level tries FindControl, then recurses into
 * the children in order and stops at the first match. A null start control yields null.
 */
using System.Web.UI;

namespace update.Web.Base.Extensions
{
    public static class ControlExtensions
    {
        public static Control FindControlRecursive(this Control control, string id)
        {
            if (control == null)
            {
                return null;
            }

            var ctrl = control.FindControl(id);
            if (ctrl == null)
            {
                foreach (Control child in control.Controls)
                {
                    ctrl = FindControlRecursive(child, id);
                    if (ctrl != null)
                    {
                        break;
                    }
                }
            }
            return ctrl;
        }
    }
}
