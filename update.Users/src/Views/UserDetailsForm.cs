/*
 * A fixed-size dialog for editing one user's name and password that passes its logic to a
 * presenter. InitializeView must run before the buttons are used, because it resolves the
 * presenter and hands it this view and the user. The Ok and Cancel clicks only forward to that
 * presenter.
 */
using update.Users.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using update.Lib.Contracts.Annotations;

namespace update.Users.Views
{
    /// <summary>
    /// this form is responsible for editing user details
    /// </summary>
    internal class UserDetailsForm : Form, IUserDetailsView
    {
        /// <summary>
        /// gets the presenter of this view
        /// </summary>
        public IUserDetailsPresenter Presenter { get; private set; }

        public UserDetailsForm()
        {
            InitializeComponent();
        }

        public void InitializeView([NotNull] IUser user)
        {
            if (user == null) throw new ArgumentNullException("user");

            Presenter = UsersResolver.Get<IUserDetailsPresenter>();
            Presenter.Initialize(this, user);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _components != null)
                _components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// handles the cancel button click
        /// </summary>
        internal void OnButtonCancelClick(object sender, EventArgs e)
        {
            // This button is the CancelButton and has DialogResult.Cancel, so Escape or a click
            // also closes a modal dialog.
            Presenter.OnCancel();
        }

        /// <summary>
        /// handles the ok button click
        /// </summary>
        internal void OnButtonOkClick(object sender, EventArgs e)
        {
            // Ok sets no DialogResult, so the dialog stays open until the presenter acts; Enter
            // reaches here through AcceptButton.
            Presenter.OnSubmit();
        }

        #region implementing IUserDetailsView
        string IUserDetailsView.Title
        {
            get { return Text; }
            set { Text = value; }
        }

        string IUserDetailsView.UserName
        {
            get { return _textUser.Text; }
            set { _textUser.Text = value; }
        }

        string IUserDetailsView.Password
        {
            // PasswordChar only masks the display; this returns the typed plain text.
            get { return _textPassword.Text; }
            set { _textPassword.Text = value; }
        }
        #endregion

        /// <summary>
        /// Each TabIndex puts a label just before its box, so the label's &amp; mnemonic moves
        /// focus into that field.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDetailsForm));
            _labelUser = new System.Windows.Forms.Label();
            _labelPassword = new System.Windows.Forms.Label();
            _textUser = new System.Windows.Forms.TextBox();
            _textPassword = new System.Windows.Forms.TextBox();
            _buttonOk = new System.Windows.Forms.Button();
            _buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // 
            // _labelUser
            // 
            _labelUser.Location = new System.Drawing.Point(16, 16);
            _labelUser.Name = "_labelUser";
            _labelUser.Size = new System.Drawing.Size(72, 16);
            _labelUser.TabIndex = 0;
            _labelUser.Text = "&User";
            _labelUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // _labelPassword
            // 
            _labelPassword.Location = new System.Drawing.Point(16, 48);
            _labelPassword.Name = "_labelPassword";
            _labelPassword.Size = new System.Drawing.Size(72, 16);
            _labelPassword.TabIndex = 2;
            _labelPassword.Text = "&Password";
            _labelPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // _textUser
            // 
            _textUser.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            _textUser.Location = new System.Drawing.Point(96, 12);
            _textUser.Name = "_textUser";
            _textUser.Size = new System.Drawing.Size(184, 20);
            _textUser.TabIndex = 1;
            // 
            // _textPassword
            // 
            _textPassword.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            _textPassword.Location = new System.Drawing.Point(96, 44);
            _textPassword.Name = "_textPassword";
            _textPassword.PasswordChar = '*';
            _textPassword.Size = new System.Drawing.Size(184, 20);
            _textPassword.TabIndex = 3;
            // 
            // _buttonOk
            // 
            _buttonOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            _buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _buttonOk.Location = new System.Drawing.Point(80, 72);
            _buttonOk.Name = "_buttonOk";
            _buttonOk.Size = new System.Drawing.Size(96, 24);
            _buttonOk.TabIndex = 4;
            _buttonOk.Text = "Ok";
            _buttonOk.Click += new System.EventHandler(OnButtonOkClick);

            // 
            // _buttonCancel
            // 
            _buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            _buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _buttonCancel.Location = new System.Drawing.Point(184, 72);
            _buttonCancel.Name = "_buttonCancel";
            _buttonCancel.Size = new System.Drawing.Size(96, 24);
            _buttonCancel.TabIndex = 5;
            _buttonCancel.Text = "Cancel";
            _buttonCancel.Click += new System.EventHandler(OnButtonCancelClick);

            // 
            // UserDetailsForm
            // 
            AcceptButton = _buttonOk;
            CancelButton = _buttonCancel;
            ClientSize = new System.Drawing.Size(288, 102);
            Controls.Add(_buttonCancel);
            Controls.Add(_buttonOk);
            Controls.Add(_textPassword);
            Controls.Add(_textUser);
            Controls.Add(_labelPassword);
            Controls.Add(_labelUser);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UserDetailsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "update.CRM - User Details";
            ResumeLayout(false);
            PerformLayout();
        }

       #region IUserDetailsView  Interface

        DialogResult IUserDetailsView.ShowDialog(IWin32Window owner)
        {
            return this.ShowDialog(owner);
        }

        void IUserDetailsView.Close()
        {
            Close();
        }

        #endregion


        private readonly System.ComponentModel.Container _components;
        private System.Windows.Forms.Button _buttonCancel;
        private System.Windows.Forms.Button _buttonOk;
        private System.Windows.Forms.Label _labelPassword;
        private System.Windows.Forms.Label _labelUser;
        private System.Windows.Forms.TextBox _textPassword;
        private System.Windows.Forms.TextBox _textUser;
    }
}
