/*
 * Collects an encrypted-files folder, an output folder, an optional log file and a delete flag,
 * then runs FileCrypto.DecryptFiles through Program.ExecuteOperation on a BackgroundWorker. Start
 * validates, saves the values, disables itself and passes a CryptoCommandLineOptions to the
 * worker. OnDoWork stores any exception in Result, and OnRunWorkerCompleted reports the outcome
 * and re-enables Start. Editing the input folder rewrites the output and log paths, and the page
 * cannot be left while the worker is busy.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace update.Crypto.Ui
{
    public partial class DecryptFilesControl : PropertyPage
    {
        public DecryptFilesControl()
        {
            // InitializeComponent wires the event handlers, so the assignments below already fire
            // them.
            InitializeComponent();

            // initialize properties
            _textInput.Text = Settings.Default.DecryptFilesInput;
            // Setting the input text fired OnOutputChange, which derived the output and log paths
            // from it; these lines come after it so the saved values replace the derived ones.
            _textOutput.Text = Settings.Default.DecryptFilesOutput;
            _textLog.Text = Settings.Default.DecryptFilesLog;
            // Changing Checked fires OnCreateLogCheckedChange, so the log box ends up enabled
            // exactly when this is true.
            _checkBoxCreateLog.Checked = Settings.Default.DecryptFilesCreateLog;
            _checkBoxDelete.Checked = Settings.Default.DecryptFilesDeleteInput;

            // get global options - override properties
            var options = Program.Options;

            // A log file from the global options overrides the saved log settings and turns
            // logging on.
            if (options.LogFile != null)
            {
                _textLog.Text = options.LogFile;
                _checkBoxCreateLog.Checked = true;
            }

            // set images
            Image = Images.DecryptFilesImage;
        }

        public override void OnEnter()
        {
            var form = ParentForm;

            if (form != null)
            {
                form.AcceptButton = _buttonStart;
            }
        }

        public override bool OnLeave()
        {
            // Refuses to leave while decryption runs; because of the short-circuit, base.OnLeave
            // is only asked when the worker is idle.
            return !_backgroundWorker.IsBusy
                && base.OnLeave();
        }

        private void OnButtonStartClick(object sender, EventArgs e)
        {
            // validate
            if (!Validate())
            {
                // invalid - return
                return;
            }

            // create command line options
            var options =
                new CryptoCommandLineOptions()
                {
                    Input = _textInput.Text,
                    Output = _textOutput.Text,
                    LogFile = _checkBoxCreateLog.Checked ? _textLog.Text : null,
                    DeleteInput = _checkBoxDelete.Checked
                };

            // remember values
            Settings.Default.DecryptFilesInput = options.Input;
            Settings.Default.DecryptFilesOutput = options.Output;
            // The log path is saved even when logging is off, so it is filled in next time, while
            // options.LogFile stays null in that case.
            Settings.Default.DecryptFilesLog = _textLog.Text;
            Settings.Default.DecryptFilesCreateLog = _checkBoxCreateLog.Checked;
            Settings.Default.DecryptFilesDeleteInput = options.DeleteInput;
            Settings.Default.Save();

            // Stays disabled until OnRunWorkerCompleted, so a second click cannot call
            // RunWorkerAsync on a busy worker, which would throw.
            _buttonStart.Enabled = false;

            // create and start background worker
            _backgroundWorker.RunWorkerAsync(options);
        }

        /// <summary>
        /// Runs every check without stopping at the first failure, so each field sets or clears its
        /// own error mark; returns true only when none failed.
        /// </summary>
        public bool Validate()
        {
            var result = true;

            // validate input dir
            if (string.IsNullOrEmpty(_textInput.Text))
            {
                _errorProvider.SetError(_textInput, "Path for encrypted files was not set!");
                result = false;
            }
            else
            {
                _errorProvider.SetError(_textInput, null);
            }

            // validate output dir
            if (string.IsNullOrEmpty(_textOutput.Text))
            {
                _errorProvider.SetError(_textOutput, "Path for decrypted files was not set!");
                result = false;
            }
            else
            {
                _errorProvider.SetError(_textOutput, null);
            }

            // validate log file
            if (string.IsNullOrEmpty(_textLog.Text) && _checkBoxCreateLog.Checked)
            {
                _errorProvider.SetError(_textLog, "Path for log file was not set!");
                result = false;
            }
            else
            {
                // An unchecked log option clears any earlier log error, even if the path is empty.
                _errorProvider.SetError(_textLog, null);
            }

            // validate dirs exist
            if (!Directory.Exists(_textInput.Text))
            {
                // This overwrites the input mark set above: an empty input also fails
                // Directory.Exists, so it ends with "is not valid" rather than "was not set".
                _errorProvider.SetError(_textInput, "Path for encrypted files is not valid!");
                result = false;
            }
            else
            {
                _errorProvider.SetError(_textInput, null);
            }

            return result;
        }

        private void OnSelectInputClick(object sender, EventArgs e)
        {
            // Only OK changes the text, and the new text fires OnOutputChange, replacing the
            // output and log paths.
            var browser =
                new FolderBrowserDialog()
                {
                    SelectedPath = _textInput.Text
                };

            // show file select dialog
            if (browser.ShowDialog() == DialogResult.OK)
            {
                // set text
                _textInput.Text = browser.SelectedPath;
            }
        }

        private void OnSelectOutputClick(object sender, EventArgs e)
        {
            var browser =
                new FolderBrowserDialog()
                {
                    SelectedPath = _textOutput.Text
                };

            // show file select dialog
            if (browser.ShowDialog() == DialogResult.OK)
            {
                // set text
                _textOutput.Text = browser.SelectedPath;
            }
        }

        private void OnSelectLogClick(object sender, EventArgs e)
        {
            // Picking a file ticks the log check box, which enables the log text box through
            // OnCreateLogCheckedChange.
            var dialog =
                new SaveFileDialog()
                {
                    FileName = _textLog.Text
                };

            // show dialog
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // check create log file
                _checkBoxCreateLog.Checked = true;

                // set value
                _textLog.Text = dialog.FileName;
            }
        }

        private void OnCreateLogCheckedChange(object sender, EventArgs e)
        {
            // update controls
            _textLog.Enabled = _checkBoxCreateLog.Checked;
        }

        /// <summary>
        /// Wired to the input box's TextChanged. For input C:\data it sets output C:\data\decrypted
        /// and log C:\data\decrypted\decrypt.log, overwriting typed values on every change; empty
        /// input leaves both alone.
        /// </summary>
        private void OnOutputChange(object sender, EventArgs e)
        {
            // check empty
            if (!string.IsNullOrEmpty(_textInput.Text))
            {
                // set new output dir
                _textOutput.Text = _textInput.Text + Path.DirectorySeparatorChar + "decrypted";

                // set new log file
                _textLog.Text = _textInput.Text + Path.DirectorySeparatorChar + "decrypted" + Path.DirectorySeparatorChar + "decrypt.log";
            }
        }

        /// <summary>
        /// Runs on a worker thread and reads only the options given to RunWorkerAsync. Storing the
        /// exception in Result lets the completion handler read it; an unhandled one would make
        /// reading Result throw.
        /// </summary>
        private void OnDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // get options
            var options = (CryptoCommandLineOptions)e.Argument;

            try
            {
                Program.ExecuteOperation(options, FileCrypto.DecryptFiles);
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// Shows the stored exception's message or a success note, then re-enables Start in either
        /// case.
        /// </summary>
        private void OnRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // check for exception
            var exception = e.Result as Exception;

            if (exception != null)
            {
                CultureAwareMessageBox.Show(
                    exception.Message,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                // show message
                CultureAwareMessageBox.Show(
                    string.Format(CultureInfo.InvariantCulture, "Decryption complete!"),
                    "Info",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            _buttonStart.Enabled = true;
        }
    }
}
