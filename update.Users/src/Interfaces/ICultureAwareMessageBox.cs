/*
 * Shows a modal message box over an owner window and returns the chosen button.
 */
using System.Windows.Forms;

namespace update.Users.Interfaces
{
	interface ICultureAwareMessageBox
	{
		DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
	}
}
