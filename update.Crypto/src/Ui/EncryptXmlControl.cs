/*
 * Property page that encrypts an XML file. The constructor fills the input, output and key name
 * boxes from the saved settings, and Validate checks them and marks bad boxes with the error
 * provider. The Encrypt button validates, saves the entries back to the settings and runs
 * XmlCrypto.Encrypt through Program.ExecuteOperation. It then reports success or the error message
 * in a message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using update.Lib.Extensions;

namespace update.Crypto.Ui
{
    public partial class EncryptXmlControl : PropertyPage
    {
        /// <summary>
        /// The boxes start with the last saved paths and key name; the path boxes also accept
        /// dropped files.
        /// </summary>
        public EncryptXmlControl()
        {
            InitializeComponent();
            _textInput.Text = Settings.Default.EncryptXmlInput;
            _textOutput.Text = Settings.Default.EncryptXmlOutput;
            _textKeyName.Text = Settings.Default.EncryptXmlKeyName;
            DragAndDrop.EnableFileDropping(_textInput);
            DragAndDrop.EnableFileDropping(_textOutput);
            Image = Images.EncryptXmlImage;
        }

        /// <summary>
        /// Makes Encrypt the form's accept button while this page is shown, so pressing Enter
        /// starts encryption; without a parent form nothing is set.
        /// </summary>
        public override void OnEnter()
        {
            var form = ParentForm;

            if (form != null)
            {
                form.AcceptButton = _buttonStart;
            }
        }

        /// <summary>
        /// Cancelling the dialog leaves the box unchanged.
        /// </summary>
        private void OnSelectInputClick(object sender, EventArgs e)
        {
            if (_selectInputDialog.ShowDialog() == DialogResult.OK)
            {
                _textInput.Text = _selectInputDialog.FileName;
            }
        }

        private void OnSelectOutputClick(object sender, EventArgs e)
        {
            if (_selectOutputDialog.ShowDialog() == DialogResult.OK)
            {
                _textOutput.Text = _selectOutputDialog.FileName;
            }
        }

        private void OnStartClick(object sender, EventArgs e)
        {
            if (!Validate())
            {
                return;
            }

            // An empty key name is passed as null, while the log file comes from the program's own
            // options.
            var options =
                new CryptoCommandLineOptions()
                {
                    Input = _textInput.Text,
                    Output = _textOutput.Text,
                    KeyName = string.IsNullOrEmpty(_textKeyName.Text) ? null : _textKeyName.Text,
                    LogFile = Program.Options.LogFile
                };

            // Settings are saved before the operation runs, so the entries are kept even when
            // encryption fails.
            Settings.Default.EncryptXmlInput = options.Input;
            Settings.Default.EncryptXmlOutput = options.Output;
            Settings.Default.EncryptXmlKeyName = _textKeyName.Text;
            Settings.Default.Save();

            // For a parent form titled "update.Crypto" the caption becomes "update.Crypto -
            // Error"; the success message uses the same caption.
            var caption = ParentForm == null ? "Error" : ParentForm.Text + " - Error";

            try
            {
                Program.ExecuteOperation(options, XmlCrypto.Encrypt);

                CultureAwareMessageBox.Show("The XML file has been encrypted!", caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Exceptions for which IsCorruptingState is true are rethrown; any other failure
                // is reported by its message and the page stays open.
                if (ex.IsCorruptingState())
                {
                    throw;
                }

                CultureAwareMessageBox.Show(ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The input file must exist; the output only has to be non-empty. The key name may stay
        /// empty.
        /// </summary>
        public bool Validate()
        {
            var result = true;

            // Both boxes are always checked, so every wrong entry gets its error mark in one pass
            // and corrected entries have their mark cleared.
            if (string.IsNullOrEmpty(_textInput.Text) || !File.Exists(_textInput.Text))
            {
                _errorProvider.SetError(_textInput, "Enter a valid file name");
                result = false;
            }
            else
            {
                _errorProvider.SetError(_textInput, null);
            }

            if (string.IsNullOrEmpty(_textOutput.Text))
            {
                _errorProvider.SetError(_textOutput, "Enter a valid file name");
                result = false;
            }
            else
            {
                _errorProvider.SetError(_textOutput, null);
            }

            return result;
        }
    }
}
