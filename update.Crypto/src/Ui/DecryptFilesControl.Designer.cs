namespace update.Crypto.Ui
{
    partial class DecryptFilesControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///   <c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.
        ///   </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _checkBoxCreateLog = new System.Windows.Forms.CheckBox();
            _textLog = new System.Windows.Forms.TextBox();
            _textOutput = new System.Windows.Forms.TextBox();
            _checkBoxDelete = new System.Windows.Forms.CheckBox();
            _textInput = new System.Windows.Forms.TextBox();
            _buttonStart = new System.Windows.Forms.Button();
            _errorProvider = new System.Windows.Forms.ErrorProvider(components);
            _backgroundWorker = new System.ComponentModel.BackgroundWorker();
            var buttonSelectOutput = new System.Windows.Forms.Button();
            var buttonSelectInput = new System.Windows.Forms.Button();
            var label2 = new System.Windows.Forms.Label();
            var labelInput = new System.Windows.Forms.Label();
            var buttonSelectLog = new System.Windows.Forms.Button();
            var groupBoxMisc = new System.Windows.Forms.GroupBox();
            groupBoxMisc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_errorProvider)).BeginInit();
            SuspendLayout();
            // 
            // buttonSelectOutput
            // 
            buttonSelectOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            buttonSelectOutput.Location = new System.Drawing.Point(580, 67);
            buttonSelectOutput.Name = "buttonSelectOutput";
            buttonSelectOutput.Size = new System.Drawing.Size(24, 20);
            buttonSelectOutput.TabIndex = 6;
            buttonSelectOutput.Text = "...";
            buttonSelectOutput.UseVisualStyleBackColor = true;
            buttonSelectOutput.Click += OnSelectOutputClick;
            // 
            // buttonSelectInput
            // 
            buttonSelectInput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            buttonSelectInput.Location = new System.Drawing.Point(580, 19);
            buttonSelectInput.Name = "buttonSelectInput";
            buttonSelectInput.Size = new System.Drawing.Size(24, 20);
            buttonSelectInput.TabIndex = 2;
            buttonSelectInput.Text = "...";
            buttonSelectInput.UseVisualStyleBackColor = true;
            buttonSelectInput.Click += OnSelectInputClick;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 71);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(153, 13);
            label2.TabIndex = 4;
            label2.Text = "F&older receiving decrypted files";
            // 
            // labelInput
            // 
            labelInput.AutoSize = true;
            labelInput.Location = new System.Drawing.Point(6, 25);
            labelInput.Name = "labelInput";
            labelInput.Size = new System.Drawing.Size(159, 13);
            labelInput.TabIndex = 0;
            labelInput.Text = "&Folder containing encrypted files";
            // 
            // buttonSelectLog
            // 
            buttonSelectLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            buttonSelectLog.Location = new System.Drawing.Point(580, 95);
            buttonSelectLog.Name = "buttonSelectLog";
            buttonSelectLog.Size = new System.Drawing.Size(24, 20);
            buttonSelectLog.TabIndex = 9;
            buttonSelectLog.Text = "...";
            buttonSelectLog.UseVisualStyleBackColor = true;
            buttonSelectLog.Click += OnSelectLogClick;
            // 
            // groupBoxMisc
            // 
            groupBoxMisc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBoxMisc.Controls.Add(buttonSelectLog);
            groupBoxMisc.Controls.Add(buttonSelectOutput);
            groupBoxMisc.Controls.Add(buttonSelectInput);
            groupBoxMisc.Controls.Add(_checkBoxCreateLog);
            groupBoxMisc.Controls.Add(_textLog);
            groupBoxMisc.Controls.Add(_textOutput);
            groupBoxMisc.Controls.Add(label2);
            groupBoxMisc.Controls.Add(_checkBoxDelete);
            groupBoxMisc.Controls.Add(labelInput);
            groupBoxMisc.Controls.Add(_textInput);
            groupBoxMisc.Location = new System.Drawing.Point(0, 0);
            groupBoxMisc.Name = "groupOptions";
            groupBoxMisc.Size = new System.Drawing.Size(610, 253);
            groupBoxMisc.TabIndex = 0;
            groupBoxMisc.TabStop = false;
            groupBoxMisc.Text = "Decrypt & Verify Files";
            // 
            // _checkBoxCreateLog
            // 
            _checkBoxCreateLog.AutoSize = true;
            _checkBoxCreateLog.Location = new System.Drawing.Point(75, 96);
            _checkBoxCreateLog.Name = "_checkBoxCreateLog";
            _checkBoxCreateLog.Size = new System.Drawing.Size(90, 17);
            _checkBoxCreateLog.TabIndex = 7;
            _checkBoxCreateLog.Text = "Create &log file";
            _checkBoxCreateLog.UseVisualStyleBackColor = true;
            _checkBoxCreateLog.CheckedChanged += OnCreateLogCheckedChange;
            // 
            // _textLog
            // 
            _textLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            _textLog.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            _textLog.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            _textLog.Enabled = false;
            _textLog.Location = new System.Drawing.Point(171, 94);
            _textLog.Name = "_textLog";
            _textLog.Size = new System.Drawing.Size(403, 20);
            _textLog.TabIndex = 8;
            // 
            // _textOutput
            // 
            _textOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            _textOutput.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            _textOutput.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            _textOutput.Location = new System.Drawing.Point(171, 68);
            _textOutput.Name = "_textOutput";
            _textOutput.Size = new System.Drawing.Size(403, 20);
            _textOutput.TabIndex = 5;
            // 
            // _checkBoxDelete
            // 
            _checkBoxDelete.AutoSize = true;
            _checkBoxDelete.Location = new System.Drawing.Point(171, 45);
            _checkBoxDelete.Name = "_checkBoxDelete";
            _checkBoxDelete.Size = new System.Drawing.Size(207, 17);
            _checkBoxDelete.TabIndex = 3;
            _checkBoxDelete.Text = "Delete files after successful decryption";
            _checkBoxDelete.UseVisualStyleBackColor = true;
            // 
            // textInput
            // 
            _textInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            _textInput.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            _textInput.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            _textInput.Location = new System.Drawing.Point(171, 20);
            _textInput.Name = "_textInput";
            _textInput.Size = new System.Drawing.Size(403, 20);
            _textInput.TabIndex = 1;
            _textInput.TextChanged += OnOutputChange;
            // 
            // _buttonStart
            // 
            _buttonStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _buttonStart.Location = new System.Drawing.Point(491, 259);
            _buttonStart.Name = "_buttonStart";
            _buttonStart.Size = new System.Drawing.Size(119, 24);
            _buttonStart.TabIndex = 1;
            _buttonStart.Text = "Start Decrypting";
            _buttonStart.UseVisualStyleBackColor = true;
            _buttonStart.Click += OnButtonStartClick;
            // 
            // _errorProvider
            // 
            _errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            _errorProvider.ContainerControl = this;
            // 
            // _backgroundWorker
            // 
            _backgroundWorker.DoWork += OnDoWork;
            _backgroundWorker.RunWorkerCompleted += OnRunWorkerCompleted;
            // 
            // DecryptFilesControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBoxMisc);
            Controls.Add(_buttonStart);
            Name = "DecryptFilesControl";
            Size = new System.Drawing.Size(610, 283);
            Title = "Decrypt & Verify Files";
            groupBoxMisc.ResumeLayout(false);
            groupBoxMisc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_errorProvider)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.CheckBox _checkBoxCreateLog;
        private System.Windows.Forms.TextBox _textLog;
        private System.Windows.Forms.TextBox _textOutput;
        private System.Windows.Forms.CheckBox _checkBoxDelete;
        private System.Windows.Forms.TextBox _textInput;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.ComponentModel.BackgroundWorker _backgroundWorker;
        private System.Windows.Forms.Button _buttonStart;
    }
}
