using System.Drawing;
using System.Windows.Forms;

public sealed class TextViewerDialog : Form
{
    private Label headingLabel;
    private TextBox textBox;
    private Button okButton;

    public TextViewerDialog()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        headingLabel = new Label();
        textBox = new TextBox();
        okButton = new Button();
        SuspendLayout();
        headingLabel.Location = new Point(12, 9);
        headingLabel.Size = new Size(440, 30);
        textBox.Location = new Point(12, 42);
        textBox.Multiline = true;
        textBox.ReadOnly = true;
        textBox.ScrollBars = ScrollBars.Vertical;
        textBox.Size = new Size(440, 240);
        textBox.TabStop = false;
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(377, 290);
        okButton.Size = new Size(75, 23);
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        AcceptButton = okButton;
        CancelButton = okButton;
        ClientSize = new Size(464, 325);
        Controls.Add(okButton);
        Controls.Add(textBox);
        Controls.Add(headingLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ResumeLayout(false);
    }

    public void SetContent(string heading, string text, string title)
    {
        headingLabel.Text = heading;
        textBox.Lines = text.Split('\n');
        Text = title;
    }
}
