using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class CredentialForm : Form
{
    private IContainer components;
    private Label accountLabel;
    private TextBox accountBox;
    private Label passwordLabel;
    private TextBox passwordBox;
    private Label categoryLabel;
    private ComboBox categoryBox;
    private Label fileLabel;
    private TextBox fileBox;
    private Button browseButton;
    private CheckBox appendCheck;
    private ProgressBar progressBar;
    private Label statusLabel;
    private Button uploadButton;
    private Button cancelButton;
    private OpenFileDialog openDialog;
    private Timer progressTimer;
    private BackgroundWorker worker;
    private FileUploader uploader;
    private string account;
    private string password;
    private string fileName;
    private UploadCategory category;
    private bool append;
    private bool uploaded;
    private string message;

    public CredentialForm(string file, bool append)
    {
        InitializeComponent();
        fileBox.Text = file ?? "";
        appendCheck.Checked = append;
        accountBox.Text = AppHelper.RemoveCharOffset(AppHelper.ReadRegistryString("UploadAccount", ""), "RR2");
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        accountLabel = new Label();
        accountBox = new TextBox();
        passwordLabel = new Label();
        passwordBox = new TextBox();
        categoryLabel = new Label();
        categoryBox = new ComboBox();
        fileLabel = new Label();
        fileBox = new TextBox();
        browseButton = new Button();
        appendCheck = new CheckBox();
        progressBar = new ProgressBar();
        statusLabel = new Label();
        uploadButton = new Button();
        cancelButton = new Button();
        openDialog = new OpenFileDialog();
        progressTimer = new Timer(components);
        worker = new BackgroundWorker();
        SuspendLayout();
        accountLabel.Location = new Point(12, 15);
        accountLabel.Size = new Size(80, 17);
        accountLabel.Text = "Account:";
        accountBox.Location = new Point(95, 12);
        accountBox.Size = new Size(245, 20);
        accountBox.TabIndex = 0;
        passwordLabel.Location = new Point(12, 41);
        passwordLabel.Size = new Size(80, 17);
        passwordLabel.Text = "Password:";
        passwordBox.Location = new Point(95, 38);
        passwordBox.Size = new Size(245, 20);
        passwordBox.TabIndex = 1;
        passwordBox.UseSystemPasswordChar = true;
        categoryLabel.Location = new Point(12, 67);
        categoryLabel.Size = new Size(80, 17);
        categoryLabel.Text = "Category:";
        categoryBox.DropDownStyle = ComboBoxStyle.DropDownList;
        categoryBox.Items.AddRange(new object[] { UploadCategory.Video, UploadCategory.Project, UploadCategory.Data });
        categoryBox.Location = new Point(95, 64);
        categoryBox.SelectedIndex = 0;
        categoryBox.Size = new Size(245, 21);
        categoryBox.TabIndex = 2;
        fileLabel.Location = new Point(12, 94);
        fileLabel.Size = new Size(80, 17);
        fileLabel.Text = "File:";
        fileBox.Location = new Point(95, 91);
        fileBox.Size = new Size(210, 20);
        fileBox.TabIndex = 3;
        browseButton.Location = new Point(310, 90);
        browseButton.Size = new Size(30, 22);
        browseButton.TabIndex = 4;
        browseButton.Text = "...";
        browseButton.UseVisualStyleBackColor = true;
        browseButton.Click += new EventHandler(OnBrowseClick);
        appendCheck.Location = new Point(95, 117);
        appendCheck.Size = new Size(245, 20);
        appendCheck.TabIndex = 5;
        appendCheck.Text = "Append to the data already uploaded";
        appendCheck.UseVisualStyleBackColor = true;
        progressBar.Location = new Point(12, 145);
        progressBar.Size = new Size(328, 18);
        statusLabel.Location = new Point(12, 168);
        statusLabel.Size = new Size(328, 30);
        uploadButton.Location = new Point(184, 203);
        uploadButton.Size = new Size(75, 23);
        uploadButton.TabIndex = 6;
        uploadButton.Text = "Upload";
        uploadButton.UseVisualStyleBackColor = true;
        uploadButton.Click += new EventHandler(OnUploadClick);
        cancelButton.Location = new Point(265, 203);
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 7;
        cancelButton.Text = "Cancel";
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += new EventHandler(OnCancelClick);
        progressTimer.Interval = 200;
        progressTimer.Tick += new EventHandler(OnProgressTick);
        worker.DoWork += new DoWorkEventHandler(OnDoWork);
        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnWorkDone);
        AcceptButton = uploadButton;
        CancelButton = cancelButton;
        ClientSize = new Size(352, 238);
        Controls.Add(cancelButton);
        Controls.Add(uploadButton);
        Controls.Add(statusLabel);
        Controls.Add(progressBar);
        Controls.Add(appendCheck);
        Controls.Add(browseButton);
        Controls.Add(fileBox);
        Controls.Add(fileLabel);
        Controls.Add(categoryBox);
        Controls.Add(categoryLabel);
        Controls.Add(passwordBox);
        Controls.Add(passwordLabel);
        Controls.Add(accountBox);
        Controls.Add(accountLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Upload";
        FormClosing += new FormClosingEventHandler(OnFormClosing);
        ResumeLayout(false);
    }

    private void OnBrowseClick(object sender, EventArgs e)
    {
        if (openDialog.ShowDialog(this) == DialogResult.OK)
            fileBox.Text = openDialog.FileName;
    }

    private void OnUploadClick(object sender, EventArgs e)
    {
        account = accountBox.Text;
        password = passwordBox.Text;
        fileName = fileBox.Text;
        category = (UploadCategory)categoryBox.SelectedItem;
        append = appendCheck.Checked;
        uploaded = false;
        message = "";
        uploader = new FileUploader();
        uploadButton.Enabled = false;
        statusLabel.Text = "Uploading...";
        progressBar.Value = 0;
        progressTimer.Start();
        worker.RunWorkerAsync();
    }

    // Runs on the worker thread: only the copied inputs are used here.
    private void OnDoWork(object sender, DoWorkEventArgs e)
    {
        if (uploader.RequestToken(account, password))
            uploaded = uploader.Upload(account, password, category, fileName, append, out message);
        else
            message = "Sign-in failed: check the account and the password.";
    }

    private void OnWorkDone(object sender, RunWorkerCompletedEventArgs e)
    {
        progressTimer.Stop();
        uploadButton.Enabled = true;
        if (e.Error != null)
            message = e.Error.Message;
        else if (message.Length == 0)
            message = "Upload cancelled.";
        if (uploaded)
        {
            progressBar.Value = 100;
            AppHelper.WriteRegistryString("UploadAccount", AppHelper.ApplyCharOffset(account, "RR2"));
        }
        statusLabel.Text = message;
        MessageBox.Show(this, message, Text, MessageBoxButtons.OK, uploaded ? MessageBoxIcon.Information : MessageBoxIcon.Error);
    }

    private void OnProgressTick(object sender, EventArgs e)
    {
        progressBar.Value = (int)uploader.progressPercent;
    }

    // While uploading, closing cancels the upload instead (OnFormClosing).
    private void OnCancelClick(object sender, EventArgs e)
    {
        Close();
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        if (worker.IsBusy)
        {
            uploader.Cancel();
            e.Cancel = true;
        }
    }
}
