using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace update.Crypto.Ui
{
    partial class EncryptFilesControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        IContainer components;

        TextBox _textOutput;
        CheckBox _checkBoxDeleteInput;
        TextBox _textInput;
        ErrorProvider _errorProvider;
        BackgroundWorker _backgroundWorker;

        CheckBox _checkBoxLog;
        TextBox _textLog;
        Button _buttonStart;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var groupBox1 = new GroupBox();
            this._checkBoxLog = new CheckBox();
            this._textLog = new TextBox();
            var buttonSelectLog = new Button();
            this._textOutput = new TextBox();
            var buttonSelectOuput = new Button();
            var labelOutput = new Label();
            this._checkBoxDeleteInput = new CheckBox();
            var buttonSelectInput = new Button();
            var labelInput = new Label();
            this._textInput = new TextBox();
            this._backgroundWorker = new BackgroundWorker();
            this._buttonStart = new Button();
            this._errorProvider = new ErrorProvider(this.components);
            groupBox1.SuspendLayout();
            ((ISupportInitialize) (this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                                 | AnchorStyles.Left)
                                | AnchorStyles.Right);
            groupBox1.Controls.Add(buttonSelectLog);
            groupBox1.Controls.Add(buttonSelectOuput);
            groupBox1.Controls.Add(buttonSelectInput);
            groupBox1.Controls.Add(this._checkBoxLog);
            groupBox1.Controls.Add(this._textLog);
            groupBox1.Controls.Add(this._textOutput);
            groupBox1.Controls.Add(labelOutput);
            groupBox1.Controls.Add(this._checkBoxDeleteInput);
            groupBox1.Controls.Add(labelInput);
            groupBox1.Controls.Add(this._textInput);
            groupBox1.Location = new Point(0, 0);
            groupBox1.Name = "groupOptions";
            groupBox1.Size = new Size(610, 253);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Encrypt Files";
            // 
            // buttonSelectLog
            // 
            buttonSelectLog.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            buttonSelectLog.Location = new Point(580, 95);
            buttonSelectLog.Name = "buttonSelectLog";
            buttonSelectLog.Size = new Size(24, 20);
            buttonSelectLog.TabIndex = 9;
            buttonSelectLog.Text = "...";
            buttonSelectLog.UseVisualStyleBackColor = true;
            buttonSelectLog.Click += OnSelectLogClick;
            // 
            // buttonSelectOuput
            // 
            buttonSelectOuput.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            buttonSelectOuput.Location = new Point(580, 67);
            buttonSelectOuput.Name = "buttonSelectOutput";
            buttonSelectOuput.Size = new Size(24, 20);
            buttonSelectOuput.TabIndex = 6;
            buttonSelectOuput.Text = "...";
            buttonSelectOuput.UseVisualStyleBackColor = true;
            buttonSelectOuput.Click += OnSelectOutputClick;
            // 
            // buttonSelectInput
            // 
            buttonSelectInput.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            buttonSelectInput.Location = new Point(580, 19);
            buttonSelectInput.Name = "buttonSelectInput";
            buttonSelectInput.Size = new Size(24, 20);
            buttonSelectInput.TabIndex = 2;
            buttonSelectInput.Text = "...";
            buttonSelectInput.UseVisualStyleBackColor = true;
            buttonSelectInput.Click += OnSelectInputClick;
            // 
            // _checkBoxLog
            // 
            this._checkBoxLog.AutoSize = true;
            this._checkBoxLog.Location = new Point(75, 96);
            this._checkBoxLog.Name = "_checkBoxLog";
            this._checkBoxLog.Size = new Size(90, 17);
            this._checkBoxLog.TabIndex = 7;
            this._checkBoxLog.Text = "Create &log file";
            this._checkBoxLog.UseVisualStyleBackColor = true;
            this._checkBoxLog.CheckedChanged += OnCheckBoxLogCheckedChanged;
            // 
            // _textLog
            // 
            this._textLog.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                                    | AnchorStyles.Right);
            this._textLog.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this._textLog.AutoCompleteSource = AutoCompleteSource.FileSystem;
            this._textLog.Enabled = false;
            this._textLog.Location = new Point(171, 94);
            this._textLog.Name = "_textLog";
            this._textLog.Size = new Size(403, 20);
            this._textLog.TabIndex = 8;
            // 
            // _textOutput
            // 
            this._textOutput.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                                       | AnchorStyles.Right);
            this._textOutput.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this._textOutput.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            this._textOutput.Location = new Point(171, 68);
            this._textOutput.Name = "_textOutput";
            this._textOutput.Size = new Size(403, 20);
            this._textOutput.TabIndex = 5;
            // 
            // labelOutput
            // 
            labelOutput.AutoSize = true;
            labelOutput.Location = new Point(6, 71);
            labelOutput.Name = "labelOutput";
            labelOutput.Size = new Size(153, 13);
            labelOutput.TabIndex = 4;
            labelOutput.Text = "F&older receiving encrypted files";
            // 
            // _checkBoxDeleteInput
            // 
            this._checkBoxDeleteInput.AutoSize = true;
            this._checkBoxDeleteInput.Location = new Point(171, 45);
            this._checkBoxDeleteInput.Name = "_checkBoxDeleteInput";
            this._checkBoxDeleteInput.Size = new Size(207, 17);
            this._checkBoxDeleteInput.TabIndex = 3;
            this._checkBoxDeleteInput.Text = "Delete files after successful encryption";
            this._checkBoxDeleteInput.UseVisualStyleBackColor = true;
            // 
            // labelInput
            // 
            labelInput.AutoSize = true;
            labelInput.Location = new Point(6, 25);
            labelInput.Name = "labelInput";
            labelInput.Size = new Size(159, 13);
            labelInput.TabIndex = 0;
            labelInput.Text = "&Folder containing files to encrypt";
            // 
            // _textInput
            // 
            this._textInput.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
                                      | AnchorStyles.Right);
            this._textInput.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this._textInput.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            this._textInput.Location = new Point(171, 20);
            this._textInput.Name = "_textInput";
            this._textInput.Size = new Size(403, 20);
            this._textInput.TabIndex = 1;
            this._textInput.TextChanged += OnOutputTextChanged;
            // 
            // _backgroundWorker
            // 
            this._backgroundWorker.DoWork += OnDoWork;
            this._backgroundWorker.RunWorkerCompleted += OnWorkCompleted;
            // 
            // _buttonStart
            // 
            this._buttonStart.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this._buttonStart.Location = new Point(491, 259);
            this._buttonStart.Name = "_buttonStart";
            this._buttonStart.Size = new Size(119, 24);
            this._buttonStart.TabIndex = 1;
            this._buttonStart.Text = "Start Encrypting";
            this._buttonStart.UseVisualStyleBackColor = true;
            this._buttonStart.Click += OnButtonStartClick;
            // 
            // _errorProvider
            // 
            this._errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this._errorProvider.ContainerControl = this;
            // 
            // EncryptFilesControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(groupBox1);
            this.Controls.Add(this._buttonStart);
            this.Name = "EncryptFilesControl";
            this.Size = new Size(610, 283);
            this.Title = "Encrypt & Sign Files";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize) (this._errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
