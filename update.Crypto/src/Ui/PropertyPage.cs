using System.Drawing;
using System.Windows.Forms;

namespace update.Crypto.Ui
{
    /// <summary>
    /// A page of the <see cref="Main"/> window, listed there by its title and image.
    /// </summary>
    public class PropertyPage : UserControl
    {
        public string Title { get; set; }

        public Image Image { get; set; }

        /// <summary>
        /// Called when the page is shown.
        /// </summary>
        public virtual void OnEnter()
        {
        }

        /// <summary>
        /// Called before another page is shown; returning false keeps this page.
        /// </summary>
        public virtual bool OnLeave()
        {
            return true;
        }
    }
}
