/*
 * Windows Forms view of the users file: it exposes its controls through IUsersView members and
 * forwards every button, list and checkbox event to an IUsersPresenter. InitializeView must be
 * called before the form is shown, because it creates the presenter that OnShown and all handlers
 * call. Dialogs, cursor changes and error messages appear on the presenter's request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using update.Lib.Contracts.Annotations;

using update.Users.Interfaces;

namespace update.Users.Views
{
	internal class UsersForm : Form, IUsersView
	{
		private Button _buttonCancel;
		private Button _buttonEdit;
		private Button _buttonSave;
		private Button _buttonOpen;
		private CheckBox _checkBoxEncrypted;
		private OpenFileDialog _fileOpenDialog;
		private SaveFileDialog _fileSaveDialog;
		private Label _labelKeyContainer;
		private Label _labelStandardUser;
		private Label _labelFileName;
		private ListBox _listUsers;
		private TextBox _textFileName;
		private TextBox _textKeyContainer;

		public IUsersPresenter Presenter { get; private set; }

		public UsersForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Resolves a fresh presenter and hands it this view, the users file and the key name.
		/// Calling it again replaces the presenter.
		/// </summary>
		public void InitializeView([NotNull] IUsersFile users, string keyName)
		{
			if (users == null)
			{
				throw new ArgumentNullException("users");
			}

			Presenter = UsersResolver.Get<IUsersPresenter>();
			Presenter.Initialize(this, users, keyName);
		}

		protected override void OnShown(EventArgs e)
		{
			Presenter.OnShown();
		}

		private void OnButtonSaveClick(object sender, EventArgs e)
		{
			Presenter.OnSave();
		}

		private void OnButtonCancelClick(object sender, EventArgs e)
		{
			Presenter.OnCancel();
		}

		private void OnButtonEditClick(object sender, EventArgs e)
		{
			Presenter.OnEdit();
		}

		/// <summary>
		/// Double-clicking the list edits, the same as the Edit button.
		/// </summary>
		private void OnListUsersDoubleClick(object sender, EventArgs e)
		{
			Presenter.OnEdit();
		}

		private void OnEncryptedCheckedChanged(object sender, EventArgs e)
		{
			Presenter.OnEncryptedCheckedChanged();
		}

		private void OnButtonOpenClick(object sender, EventArgs e)
		{
			Presenter.OnOpenFile();
		}

		#region IUsersView

		void IUsersView.WaitCursor()
		{
			Cursor = Cursors.WaitCursor;
		}

		void IUsersView.RestoreCursor()
		{
			Cursor = Cursors.Default;
		}
		
		string IUsersView.FileNameText
		{
			get
			{
				return _textFileName.Text;
			}
			set
			{
				_textFileName.Text = value;
			}
		}

		bool IUsersView.EncryptedChecked
		{
			get
			{
				return _checkBoxEncrypted.Checked;
			}
			set
			{
				_checkBoxEncrypted.Checked = value;
			}
		}

		bool IUsersView.EncryptedEnabled
		{
			get
			{
				return _checkBoxEncrypted.Enabled;
			}
			set
			{
				_checkBoxEncrypted.Enabled = value;
			}
		}

		string IUsersView.KeyContainerText
		{
			get
			{
				return _textKeyContainer.Text;
			}
			set
			{
				_textKeyContainer.Text = value;
			}
		}

		bool IUsersView.KeyContainerEnabled
		{
			get
			{
				return _textKeyContainer.Enabled;
			}
			set
			{
				_textKeyContainer.Enabled = value;
			}
		}

		void IUsersView.UpdateUsers(IList<IUser> list, int selectedIndex, bool moveFocusToControl)
		{
			_listUsers.Items.Clear();
			foreach (IUser item in list)
			{
				_listUsers.Items.Add(item);
			}

			// An empty list gets no selection. Otherwise selectedIndex must be a valid index into
			// it.
			if (list.Count > 0)
			{
				_listUsers.SelectedIndex = selectedIndex;
			}

			if (moveFocusToControl)
			{
				_listUsers.Focus();
			}
		}

		object IUsersView.SelectedUser
		{
			get
			{
				// This is null when nothing is selected, and callers receive the stored object and
				// must cast it.
				return _listUsers.SelectedItem;
			}
		}

		[ExcludeFromCodeCoverage]
		DialogResult IUsersView.ShowFileOpenDialog()
		{
			return _fileOpenDialog.ShowDialog(this);
		}

		[ExcludeFromCodeCoverage]
		DialogResult IUsersView.ShowFileSaveDialog()
		{
			return _fileSaveDialog.ShowDialog(this);
		}

		string IUsersView.FileOpenDialogFileName
		{
			get
			{
				return _fileOpenDialog.FileName;
			}
		}

		string IUsersView.FileSaveDialogFileName
		{
			get
			{
				return _fileSaveDialog.FileName;
			}
		}

		object IUsersView.FindForm()
		{
			return this;
		}

		void IUsersView.ShowErrorMessage(string msg)
		{
			UsersResolver.Get<ICultureAwareMessageBox>().Show(this, msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		void IUsersView.Close()
		{
			Close();
		}
		#endregion

		/// <summary>
		/// Builds and lays out all controls. The checkbox starts checked before its CheckedChanged
		/// handler is attached, so no event reaches the presenter during construction. Save and
		/// Cancel are the Accept and Cancel buttons, so Enter and Escape also run OnSave and
		/// OnCancel. The file name box is read-only and changes only through the open button.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(UsersForm));
			_buttonSave = new Button();
			_listUsers = new ListBox();
			_buttonCancel = new Button();
			_buttonEdit = new Button();
			_labelStandardUser = new Label();
			_fileOpenDialog = new OpenFileDialog();
			_checkBoxEncrypted = new CheckBox();
			_textKeyContainer = new TextBox();
			_labelKeyContainer = new Label();
			_fileSaveDialog = new SaveFileDialog();
			_labelFileName = new Label();
			_textFileName = new TextBox();
			_buttonOpen = new Button();
			SuspendLayout();

			// _buttonSave
			_buttonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_buttonSave.DialogResult = DialogResult.OK;
			_buttonSave.FlatStyle = FlatStyle.System;
			_buttonSave.Location = new Point(324, 341);
			_buttonSave.Name = "_buttonSave";
			_buttonSave.Size = new Size(88, 24);
			_buttonSave.TabIndex = 6;
			_buttonSave.Text = "Save";
			_buttonSave.Click += OnButtonSaveClick;

			// _listUsers
			_listUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_listUsers.IntegralHeight = false;
			_listUsers.Location = new Point(8, 72);
			_listUsers.Name = "_listUsers";
			_listUsers.Size = new Size(498, 210);
			_listUsers.TabIndex = 4;
			_listUsers.DoubleClick += OnListUsersDoubleClick;

			// _buttonCancel
			_buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_buttonCancel.DialogResult = DialogResult.Cancel;
			_buttonCancel.FlatStyle = FlatStyle.System;
			_buttonCancel.Location = new Point(418, 341);
			_buttonCancel.Name = "_buttonCancel";
			_buttonCancel.Size = new Size(88, 24);
			_buttonCancel.TabIndex = 7;
			_buttonCancel.Text = "Cancel";
			_buttonCancel.Click += OnButtonCancelClick;

			// _buttonEdit
			_buttonEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_buttonEdit.FlatStyle = FlatStyle.System;
			_buttonEdit.Location = new Point(8, 340);
			_buttonEdit.Name = "_buttonEdit";
			_buttonEdit.Size = new Size(144, 24);
			_buttonEdit.TabIndex = 5;
			_buttonEdit.Text = "&Edit User";
			_buttonEdit.Click += OnButtonEditClick;

			// _labelStandardUser
			_labelStandardUser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_labelStandardUser.Location = new Point(8, 50);
			_labelStandardUser.Name = "_labelStandardUser";
			_labelStandardUser.Size = new Size(499, 19);
			_labelStandardUser.TabIndex = 2;
			_labelStandardUser.Text = "&Users";

			// _fileOpenDialog
			_fileOpenDialog.DefaultExt = "*.xml";
			_fileOpenDialog.Filter = "xml Files|*.xml|All Files|*.*";
			_fileOpenDialog.Title = "update.CRM - Open users.xml";

			// _checkBoxEncrypted
			_checkBoxEncrypted.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_checkBoxEncrypted.AutoSize = true;
			_checkBoxEncrypted.Checked = true;
			_checkBoxEncrypted.CheckState = CheckState.Checked;
			_checkBoxEncrypted.Location = new Point(9, 294);
			_checkBoxEncrypted.Name = "_checkBoxEncrypted";
			_checkBoxEncrypted.Size = new Size(118, 17);
			_checkBoxEncrypted.TabIndex = 8;
			_checkBoxEncrypted.Text = "Use Xml Encryption";
			_checkBoxEncrypted.UseVisualStyleBackColor = true;
			_checkBoxEncrypted.CheckedChanged += OnEncryptedCheckedChanged;

			// _textKeyContainer
			_textKeyContainer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_textKeyContainer.Location = new Point(243, 292);
			_textKeyContainer.Name = "_textKeyContainer";
			_textKeyContainer.Size = new Size(264, 20);
			_textKeyContainer.TabIndex = 9;

			// _labelKeyContainer
			_labelKeyContainer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_labelKeyContainer.AutoSize = true;
			_labelKeyContainer.Location = new Point(133, 295);
			_labelKeyContainer.Name = "_labelKeyContainer";
			_labelKeyContainer.Size = new Size(101, 13);
			_labelKeyContainer.TabIndex = 10;
			_labelKeyContainer.Text = "Key container name";

			// _fileSaveDialog
			_fileSaveDialog.DefaultExt = "*.xml";
			_fileSaveDialog.FileName = "users.xml";
			_fileSaveDialog.Filter = "xml Files|*.xml|All Files|*.*";
			_fileSaveDialog.Title = "update.CRM - Save users.xml";

			// _labelFileName
			_labelFileName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_labelFileName.Location = new Point(8, 9);
			_labelFileName.Name = "_labelFileName";
			_labelFileName.Size = new Size(498, 19);
			_labelFileName.TabIndex = 11;
			_labelFileName.Text = "Filename";

			// _textFileName
			_textFileName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_textFileName.Location = new Point(8, 27);
			_textFileName.Name = "_textFileName";
			_textFileName.ReadOnly = true;
			_textFileName.Size = new Size(466, 20);
			_textFileName.TabIndex = 12;

			// _buttonOpen
			_buttonOpen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_buttonOpen.Location = new Point(480, 27);
			_buttonOpen.Name = "_buttonOpen";
			_buttonOpen.Size = new Size(25, 20);
			_buttonOpen.TabIndex = 13;
			_buttonOpen.Text = "...";
			_buttonOpen.UseVisualStyleBackColor = true;
			_buttonOpen.Click += OnButtonOpenClick;

			// UsersForm
			AcceptButton = _buttonSave;
			CancelButton = _buttonCancel;
			ClientSize = new Size(514, 372);
			Controls.Add(_buttonOpen);
			Controls.Add(_textFileName);
			Controls.Add(_labelFileName);
			Controls.Add(_labelKeyContainer);
			Controls.Add(_textKeyContainer);
			Controls.Add(_checkBoxEncrypted);
			Controls.Add(_labelStandardUser);
			Controls.Add(_listUsers);
			Controls.Add(_buttonEdit);
			Controls.Add(_buttonCancel);
			Controls.Add(_buttonSave);
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "UsersForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "update.CRM - Users";
			TopMost = true;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
