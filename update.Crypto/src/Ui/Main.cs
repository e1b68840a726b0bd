/*
 * Main window that hosts PropertyPage instances. Callers add pages to Pages before the form loads.
 * OnLoad then makes one toolbar button per page and shows the first page, and ShowPage swaps the
 * visible page after asking the current one to let go.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace update.Crypto.Ui
{
    /// <summary>
    /// The window: a button per page on the left, the selected page on the right.
    /// </summary>
    public class Main : Form
    {
        private readonly List<PropertyPage> _pages = new List<PropertyPage>();
        private readonly ToolStrip _toolStrip;
        private readonly Panel _panel;
        private PropertyPage _current;

        public Main()
        {
            _toolStrip = new ToolStrip
            {
                Dock = DockStyle.Left,
                GripStyle = ToolStripGripStyle.Hidden,
                LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow,
                ImageScalingSize = new Size(32, 32)
            };
            _panel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            // The fill panel is added before the left-docked strip, so the strip takes the left
            // edge first and the panel gets the rest.
            Controls.Add(_panel);
            Controls.Add(_toolStrip);
            ClientSize = new Size(800, 320);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "update.Crypto";
        }

        public IList<PropertyPage> Pages
        {
            get { return _pages; }
        }

        protected override void OnLoad(EventArgs e)
        {
            foreach (var page in _pages)
            {
                // Ampersands are doubled so they show as text instead of marking a mnemonic.
                var button = new ToolStripButton(page.Title.Replace("&", "&&"), page.Image)
                {
                    TextImageRelation = TextImageRelation.ImageAboveText,
                    Tag = page
                };
                // Each button carries its page in Tag, which the click handler and the check marks
                // in ShowPage read back.
                button.Click += (sender, args) => ShowPage((PropertyPage) ((ToolStripItem) sender).Tag);
                _toolStrip.Items.Add(button);
            }
            if (_pages.Count > 0)
            {
                ShowPage(_pages[0]);
            }
            base.OnLoad(e);
        }

        private void ShowPage(PropertyPage page)
        {
            // Nothing changes when the page is already shown or when the current page's OnLeave
            // returns false.
            if (page == _current || (_current != null && !_current.OnLeave()))
            {
                return;
            }
            _panel.Controls.Clear();
            page.Dock = DockStyle.Fill;
            _panel.Controls.Add(page);
            foreach (ToolStripButton button in _toolStrip.Items)
            {
                button.Checked = button.Tag == page;
            }
            _current = page;
            page.OnEnter();
        }
    }
}
