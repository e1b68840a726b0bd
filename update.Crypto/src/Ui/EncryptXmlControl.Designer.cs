namespace update.Crypto.Ui
{
    partial class EncryptXmlControl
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
            var groupBoxMisc = new System.Windows.Forms.GroupBox();
            var labelOutputFilename = new System.Windows.Forms.Label();
            var labelInputFilename = new System.Windows.Forms.Label();
            var buttonSelectOutput = new System.Windows.Forms.Button();
            _textOutput = new System.Windows.Forms.TextBox();
            var buttonSelectInput = new System.Windows.Forms.Button();
            _textInput = new System.Windows.Forms.TextBox();
            var labelKeyName = new System.Windows.Forms.Label();
            _textKeyName = new System.Windows.Forms.TextBox();
            _selectInputDialog = new System.Windows.Forms.OpenFileDialog();
            _selectOutputDialog = new System.Windows.Forms.SaveFileDialog();
            _buttonStart = new System.Windows.Forms.Button();
            _errorProvider = new System.Windows.Forms.ErrorProvider(components);
            groupBoxMisc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_errorProvider)).BeginInit();
            SuspendLayout();
            // 
            // groupBoxMisc
            // 
            groupBoxMisc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            groupBoxMisc.Controls.Add(labelOutputFilename);
            groupBoxMisc.Controls.Add(labelInputFilename);
            groupBoxMisc.Controls.Add(buttonSelectOutput);
            groupBoxMisc.Controls.Add(_textOutput);
            groupBoxMisc.Controls.Add(buttonSelectInput);
            groupBoxMisc.Controls.Add(_textInput);
            groupBoxMisc.Controls.Add(labelKeyName);
            groupBoxMisc.Controls.Add(_textKeyName);
            groupBoxMisc.Location = new System.Drawing.Point(0, 0);
            groupBoxMisc.Name = "groupOptions";
            groupBoxMisc.Size = new System.Drawing.Size(610, 140);
            groupBoxMisc.TabIndex = 0;
            groupBoxMisc.TabStop = false;
            groupBoxMisc.Text = "Encrypt XML";
            // 
            // labelOutputFilename
            // 
            labelOutputFilename.AutoSize = true;
            labelOutputFilename.Location = new System.Drawing.Point(7, 49);
            labelOutputFilename.Name = "labelOutputFilename";
            labelOutputFilename.Size = new System.Drawing.Size(100, 13);
            labelOutputFilename.TabIndex = 3;
            labelOutputFilename.Text = "En&crypted XML File";
            // 
            // labelInputFilename
            // 
            labelInputFilename.AutoSize = true;
            labelInputFilename.Location = new System.Drawing.Point(7, 23);
            labelInputFilename.Name = "labelInputFilename";
            labelInputFilename.Size = new System.Drawing.Size(99, 13);
            labelInputFilename.TabIndex = 0;
            labelInputFilename.Text = "&XML File";
            // 
            // buttonSelectOutput
            // 
            buttonSelectOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            buttonSelectOutput.Location = new System.Drawing.Point(580, 45);
            buttonSelectOutput.Name = "buttonSelectOutput";
            buttonSelectOutput.Size = new System.Drawing.Size(24, 20);
            buttonSelectOutput.TabIndex = 5;
            buttonSelectOutput.Text = "...";
            buttonSelectOutput.UseVisualStyleBackColor = true;
            buttonSelectOutput.Click += OnSelectOutputClick;
            // 
            // textOutput
            // 
            _textOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            _textOutput.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            _textOutput.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            _textOutput.Location = new System.Drawing.Point(143, 46);
            _textOutput.Name = "_textOutput";
            _textOutput.Size = new System.Drawing.Size(431, 20);
            _textOutput.TabIndex = 4;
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
            // textInput
            // 
            _textInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            _textInput.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            _textInput.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            _textInput.Location = new System.Drawing.Point(143, 20);
            _textInput.Name = "_textInput";
            _textInput.Size = new System.Drawing.Size(431, 20);
            _textInput.TabIndex = 1;
            // 
            // labelKeyName
            // 
            labelKeyName.AutoSize = true;
            labelKeyName.Location = new System.Drawing.Point(7, 75);
            labelKeyName.Name = "labelKeyName";
            labelKeyName.Size = new System.Drawing.Size(55, 13);
            labelKeyName.TabIndex = 6;
            labelKeyName.Text = "&Key Name";
            // 
            // textKeyName
            // 
            _textKeyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            _textKeyName.Location = new System.Drawing.Point(143, 72);
            _textKeyName.Name = "_textKeyName";
            _textKeyName.Size = new System.Drawing.Size(431, 20);
            _textKeyName.TabIndex = 7;
            // 
            // inputFileDialog
            // 
            _selectInputDialog.DefaultExt = "xml";
            _selectInputDialog.FileName = "users.xml";
            _selectInputDialog.Filter = "XML files|*.xml|All files|*.*";
            _selectInputDialog.Title = "Open XML File";
            // 
            // saveFileDialog
            // 
            _selectOutputDialog.DefaultExt = "xml";
            _selectOutputDialog.FileName = "encrypted.xml";
            _selectOutputDialog.Filter = "XML files|*.xml|All files|*.*";
            _selectOutputDialog.Title = "Encrypted XML File";
            // 
            // buttonStart
            // 
            _buttonStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _buttonStart.Location = new System.Drawing.Point(491, 146);
            _buttonStart.Name = "_buttonStart";
            _buttonStart.Size = new System.Drawing.Size(119, 24);
            _buttonStart.TabIndex = 1;
            _buttonStart.Text = "Encrypt";
            _buttonStart.UseVisualStyleBackColor = true;
            _buttonStart.Click += OnStartClick;
            // 
            // _errorProvider
            // 
            _errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            _errorProvider.ContainerControl = this;
            // 
            // EncryptXmlControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBoxMisc);
            Controls.Add(_buttonStart);
            Name = "EncryptXmlControl";
            Size = new System.Drawing.Size(610, 170);
            Title = "Encrypt XML File";
            groupBoxMisc.ResumeLayout(false);
            groupBoxMisc.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_errorProvider)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TextBox _textInput;
        private System.Windows.Forms.OpenFileDialog _selectInputDialog;
        private System.Windows.Forms.TextBox _textOutput;
        private System.Windows.Forms.TextBox _textKeyName;
        private System.Windows.Forms.SaveFileDialog _selectOutputDialog;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Button _buttonStart;
    }
}
