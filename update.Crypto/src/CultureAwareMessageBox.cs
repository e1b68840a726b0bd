/*
 * Shows message boxes that switch to right-to-left layout when the owner control reads right to
 * left, or, when there is no control owner, when the current UI culture does. The shorter
 * overloads default to a null owner, the first button and no options.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;


namespace update.Crypto
{
	internal static class CultureAwareMessageBox
	{
		public static DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
		    return Show(null, message, caption, buttons, icon);
		}

	    public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, 0);
		}

		[SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
	    public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, MessageBoxOptions options)
	    {
	        if (!IsRightToLeft(owner))
	        {
	            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
	        }
	        // Right alignment and RTL reading are added to the caller's options; on the
	        // left-to-right path above, the options argument is not passed on.
	        options |= MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
	        return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options);
	    }

        private static bool IsRightToLeft(IWin32Window owner)
        {
            var control = owner as Control;
            if (control != null)
            {
                return control.RightToLeft == RightToLeft.Yes;
            }
            // An owner that is not a Control, including null, falls back to the current UI
            // culture, such as an Arabic UI culture turning RTL on.
            return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
        }
	}
}
