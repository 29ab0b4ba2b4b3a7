using System.Drawing;
using System.Windows.Forms;

public sealed class AboutDialog : Form
{
    private PictureBox pictureBox;
    private Label titleLabel;
    private Label versionLabel;
    private Label statusLabel;
    private Button okButton;

    public AboutDialog(MainForm parent)
    {
        InitializeComponent();
        titleLabel.Text = Core.AccessChecker.ProductTitle();
        versionLabel.Text = "Version " + Core.AccessChecker.VersionText();
        statusLabel.Text = Core.AccessChecker.StatusNames[(int)Core.AccessChecker.GetStatus()];
        Text = "About " + titleLabel.Text;
    }

    private void InitializeComponent()
    {
        pictureBox = new PictureBox();
        titleLabel = new Label();
        versionLabel = new Label();
        statusLabel = new Label();
        okButton = new Button();
        ((System.ComponentModel.ISupportInitialize)(pictureBox)).BeginInit();
        SuspendLayout();
        pictureBox.Image = ImageResources.GetBitmapTwo();
        pictureBox.Location = new Point(12, 12);
        pictureBox.Size = new Size(401, 240);
        pictureBox.TabStop = false;
        titleLabel.Font = new Font(ResourceStrings.LoadStringResource(1183619837), 12F, FontStyle.Bold);
        titleLabel.Location = new Point(12, 260);
        titleLabel.Size = new Size(401, 22);
        versionLabel.Location = new Point(12, 285);
        versionLabel.Size = new Size(401, 17);
        statusLabel.Location = new Point(12, 305);
        statusLabel.Size = new Size(300, 17);
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(338, 302);
        okButton.Size = new Size(75, 23);
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        AcceptButton = okButton;
        CancelButton = okButton;
        ClientSize = new Size(425, 337);
        Controls.Add(okButton);
        Controls.Add(statusLabel);
        Controls.Add(versionLabel);
        Controls.Add(titleLabel);
        Controls.Add(pictureBox);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ((System.ComponentModel.ISupportInitialize)(pictureBox)).EndInit();
        ResumeLayout(false);
    }
}
