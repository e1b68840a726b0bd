/*
 * A property page that collects an input folder, an output folder, an optional log file and a
 * delete-input flag, then encrypts on a background worker. The constructor fills the fields from
 * saved settings and the program options. Start validates, saves the fields back and hands a
 * CryptoCommandLineOptions to the worker. OnDoWork runs Program.ExecuteOperation with
 * FileCrypto.EncryptFiles and passes any exception through Result to OnWorkCompleted, which
 * reports it and re-enables Start.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace update.Crypto.Ui
{
    public partial class EncryptFilesControl : PropertyPage
    {
        public EncryptFilesControl()
        {
            InitializeComponent();

            // Setting the input first fires the TextChanged handler, which derives the output and
            // log paths from it. The next two lines then overwrite those with the saved values, so
            // this order keeps the saved settings.
            _textInput.Text = Settings.Default.EncryptFilesInput;
            _textOutput.Text = Settings.Default.EncryptFilesOutput;
            _textLog.Text = Settings.Default.EncryptFilesLog;
            _checkBoxLog.Checked = Settings.Default.EncryptFilesCreateLog;
            _checkBoxDeleteInput.Checked = Settings.Default.EncryptFilesDeleteInput;

            CryptoCommandLineOptions options = Program.Options;
            // A log file given in the program options overrides the saved one. Checking the box
            // also fires CheckedChanged, which enables the log text box.
            if (options.LogFile != null)
            {
                _textLog.Text = options.LogFile;
                _checkBoxLog.Checked = true;
            }

            DragAndDrop.EnableFileDropping(_textInput);
            DragAndDrop.EnableFileDropping(_textOutput);

            Image = Images.EncryptFilesImage;
        }

        public override void OnEnter()
        {
            // Set dialog accept button
            Form form = ParentForm;
            if (form != null)
            {
                form.AcceptButton = _buttonStart;
            }
        }

        public override bool OnLeave()
        {
            // Returning false while the worker is busy keeps the user on this page until
            // encryption finishes.
            if (_backgroundWorker.IsBusy)
            {
                return false;
            }

            return base.OnLeave();
        }

        void OnButtonStartClick(object sender, EventArgs e)
        {
            if (!Validate())
            {
                return;
            }

            // These are also the command line options
            var options = new CryptoCommandLineOptions
                          {
                              Input = _textInput.Text,
                              Output = _textOutput.Text,
                              LogFile = (_checkBoxLog.Checked ? _textLog.Text : null),
                              DeleteInput = _checkBoxDeleteInput.Checked
                          };

            // Save the last settings from the UI
            Settings.Default.EncryptFilesInput = options.Input;
            Settings.Default.EncryptFilesOutput = options.Output;
            // The log path is saved even when logging is off, so it is remembered, although
            // options.LogFile is null in that case.
            Settings.Default.EncryptFilesLog = _textLog.Text;
            Settings.Default.EncryptFilesCreateLog = _checkBoxLog.Checked;
            Settings.Default.EncryptFilesDeleteInput = options.DeleteInput;
            Settings.Default.Save();

            // Start the background worker
            _buttonStart.Enabled = false;
            // Start stays disabled until OnWorkCompleted, so a second click cannot call
            // RunWorkerAsync while the worker is busy, which would throw.
            _backgroundWorker.RunWorkerAsync(options);
        }

        /// <summary>
        /// Checks every field instead of stopping at the first failure, setting or clearing an
        /// ErrorProvider message on each, and returns true only if all of them pass.
        /// </summary>
        public bool Validate()
        {
            bool ok = true;

            // Validate that we got a root input
            if (String.IsNullOrEmpty(_textInput.Text))
            {
                _errorProvider.SetError(_textInput, "Path for unencrypted files was not set!");
                ok = false;
            }
            else
            {
                _errorProvider.SetError(_textInput, null);
            }

            // Validate that we got a root output
            if (String.IsNullOrEmpty(_textOutput.Text))
            {
                _errorProvider.SetError(_textOutput, "Path for encrypted files was not set!");
                ok = false;
            }
            else
            {
                _errorProvider.SetError(_textOutput, null);
            }

            // Validate we got a logfile
            if ((String.IsNullOrEmpty(_textLog.Text) && _checkBoxLog.Checked))
            {
                _errorProvider.SetError(_textLog, "Path for log file was not set!");
                ok = false;
            }
            else
            {
                _errorProvider.SetError(_textLog, null);
            }

            // Make sure the directory exists
            if (!Directory.Exists(_textInput.Text))
            {
                // This check also runs on an empty path, where Directory.Exists is false, so the
                // 'not valid' message replaces the 'not set' one from above.
                _errorProvider.SetError(_textInput, "Path for unencrypted files is not valid!");
                ok = false;
            }
            else
            {
                _errorProvider.SetError(_textInput, null);
            }

            return ok;
        }

        void OnSelectInputClick(object sender, EventArgs e)
        {
            var dialog = new FolderBrowserDialog {SelectedPath = _textInput.Text};
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _textInput.Text = dialog.SelectedPath;
            }
        }

        void OnSelectOutputClick(object sender, EventArgs e)
        {
            var dialog = new FolderBrowserDialog {SelectedPath = _textOutput.Text};
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _textOutput.Text = dialog.SelectedPath;
            }
        }

        void OnSelectLogClick(object sender, EventArgs e)
        {
            var dialog = new SaveFileDialog {FileName = _textLog.Text};
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Picking a file turns logging on, which through CheckedChanged also enables the
                // log text box.
                _checkBoxLog.Checked = true;
                _textLog.Text = dialog.FileName;
            }
        }

        void OnCheckBoxLogCheckedChanged(object sender, EventArgs e)
        {
            _textLog.Enabled = _checkBoxLog.Checked;
        }

        /// <summary>
        /// Wired to the input box's TextChanged. Each non-empty input resets both other paths: for
        /// example, C:\data gives C:\data\encrypted and C:\data\encrypted\encrypt.log. An empty
        /// input leaves them unchanged.
        /// </summary>
        void OnOutputTextChanged(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(_textInput.Text))
            {
                _textOutput.Text = _textInput.Text + "\\encrypted";
                _textLog.Text = _textInput.Text + "\\encrypted\\encrypt.log";
            }
        }

        #region | Background Worker |

        void OnDoWork(object sender, DoWorkEventArgs e)
        {
            var options = (CryptoCommandLineOptions) e.Argument;
            // Runs on a worker thread. Catching every exception into Result leaves
            // RunWorkerCompletedEventArgs.Error null, so OnWorkCompleted can read Result without
            // it throwing.
            try
            {
                Program.ExecuteOperation(options, FileCrypto.EncryptFiles);
            }
            catch (Exception exception)
            {
                e.Result = exception;
            }
        }

        void OnWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null Result means the operation returned without throwing.
            var exception = e.Result as Exception;
            if (exception != null)
            {
                CultureAwareMessageBox.Show(
                    exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                CultureAwareMessageBox.Show(
                    String.Format(CultureInfo.InvariantCulture, "Encryption complete!"), "Info",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            _buttonStart.Enabled = true;
        }

        #endregion
    }
}
