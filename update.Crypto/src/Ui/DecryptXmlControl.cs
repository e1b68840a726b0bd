/*
 * Decrypts one XML file with XmlCrypto.Decrypt through Program.ExecuteOperation, synchronously on
 * the UI thread. The constructor restores the last paths from Settings and passes both text boxes
 * to DragAndDrop.EnableFileDropping; the browse buttons fill them from the designer's file
 * dialogs. Start validates, saves the paths, runs the operation and reports success or the error
 * message in a box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using update.Lib.Extensions;

namespace update.Crypto.Ui
{
    public partial class DecryptXmlControl : PropertyPage
    {
        public DecryptXmlControl()
        {
            InitializeComponent();
            _textInput.Text = Settings.Default.DecryptXmlInput;
            _textOutput.Text = Settings.Default.DecryptXmlOutput;
            DragAndDrop.EnableFileDropping(_textInput);
            DragAndDrop.EnableFileDropping(_textOutput);
            Image = Images.DecryptXmlImage;
        }

        public override void OnEnter()
        {
            var form = ParentForm;

            if (form != null)
            {
                // Makes pressing Enter in the hosting form click Decrypt.
                form.AcceptButton = _buttonStart;
            }
        }

        private void OnSelectInputClick(object sender, EventArgs e)
        {
            // show file select dialog
            if (_selectInputDialog.ShowDialog() == DialogResult.OK)
            {
                // set text
                _textInput.Text = _selectInputDialog.FileName;
            }
        }

        private void OnSelectOutputClick(object sender, EventArgs e)
        {
            // show file select dialog
            if (_selectOutputDialog.ShowDialog() == DialogResult.OK)
            {
                // set text
                _textOutput.Text = _selectOutputDialog.FileName;
            }
        }

        /// <summary>
        /// Runs on the UI thread, so the page does not respond until decryption ends; the log file
        /// comes from Program.Options.LogFile, as this page has no field for it.
        /// </summary>
        private void OnStartClick(object sender, EventArgs e)
        {
            // validate
            if (!Validate())
            {
                return;
            }

            // create command line options
            var options =
                new CryptoCommandLineOptions()
                {
                    Input = _textInput.Text,
                    Output = _textOutput.Text,
                    LogFile = Program.Options.LogFile
                };

            // remember values
            Settings.Default.DecryptXmlInput = options.Input;
            Settings.Default.DecryptXmlOutput = options.Output;
            Settings.Default.Save();

            // get caption
            var caption = ParentForm == null ? "Error" : ParentForm.Text + " - Error";

            // The caption falls back to "Error" when there is no parent form, and both the success
            // box and the error box use it.
            try
            {
                Program.ExecuteOperation(options, XmlCrypto.Decrypt);

                // show message
                CultureAwareMessageBox.Show("The XML file has been decrypted!", caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Exceptions for which IsCorruptingState is true are rethrown; all others become
                // an error box and leave the page usable.
                if (ex.IsCorruptingState())
                {
                    throw;
                }

                // show error message
                CultureAwareMessageBox.Show(ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Both checks always run so each box gets its mark; the input must name an existing file,
        /// while the output only has to be non-empty.
        /// </summary>
        public bool Validate()
        {
            var result = true;

            // validate input
            if (string.IsNullOrEmpty(_textInput.Text) || !File.Exists(_textInput.Text))
            {
                _errorProvider.SetError(_textInput, "Enter a valid file name");
                result = false;
            }
            else
            {
                _errorProvider.SetError(_textInput, null);
            }

            // validate output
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
