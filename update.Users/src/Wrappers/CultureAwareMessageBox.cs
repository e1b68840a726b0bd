using System.Globalization;
using System.Windows.Forms;
using update.Users.Interfaces;

namespace update.Users.Wrappers
{
	class CultureAwareMessageBox : ICultureAwareMessageBox
	{
		/// <summary>
		/// Reads right to left when the owner control, or with no control the UI culture, does.
		/// </summary>
		public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			var control = owner as Control;
			bool rightToLeft = control != null ? control.RightToLeft == RightToLeft.Yes : CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
			if (!rightToLeft)
			{
				return MessageBox.Show(owner, text, caption, buttons, icon);
			}
			return MessageBox.Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
		}
	}
}
