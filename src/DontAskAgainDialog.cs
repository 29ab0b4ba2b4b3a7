using System.Drawing;
using System.Windows.Forms;

public sealed class DontAskAgainDialog : Form
{
    private Label messageLabel;
    private CheckBox dontAskCheckBox;
    private Button yesButton;
    private Button noButton;

    public DontAskAgainDialog()
    {
        InitializeComponent();
    }

    public uint DontAskAgain
    {
        get { return dontAskCheckBox.Checked ? 1U : 0U; }
    }

    private void InitializeComponent()
    {
        messageLabel = new Label();
        dontAskCheckBox = new CheckBox();
        yesButton = new Button();
        noButton = new Button();
        SuspendLayout();
        messageLabel.Location = new Point(12, 12);
        messageLabel.Size = new Size(300, 32);
        messageLabel.Text = "The last session did not end normally. Restore it?";
        dontAskCheckBox.AutoSize = true;
        dontAskCheckBox.Location = new Point(12, 54);
        dontAskCheckBox.TabIndex = 2;
        dontAskCheckBox.Text = "Don't ask again";
        dontAskCheckBox.UseVisualStyleBackColor = true;
        yesButton.DialogResult = DialogResult.Yes;
        yesButton.Location = new Point(156, 80);
        yesButton.Size = new Size(75, 23);
        yesButton.TabIndex = 0;
        yesButton.Text = "Yes";
        yesButton.UseVisualStyleBackColor = true;
        noButton.DialogResult = DialogResult.No;
        noButton.Location = new Point(237, 80);
        noButton.Size = new Size(75, 23);
        noButton.TabIndex = 1;
        noButton.Text = "No";
        noButton.UseVisualStyleBackColor = true;
        AcceptButton = yesButton;
        CancelButton = noButton;
        ClientSize = new Size(324, 115);
        Controls.Add(noButton);
        Controls.Add(yesButton);
        Controls.Add(dontAskCheckBox);
        Controls.Add(messageLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = Core.AccessChecker.ProductTitle();
        ResumeLayout(false);
    }
}
