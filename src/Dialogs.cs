using System.Drawing;
using System.Windows.Forms;

public sealed class Dialogs : Form
{
    public enum InputMode { TextBox, Time, SignedNumber }

    private Label messageLabel;
    private TextBox textBox;
    private Label hintLabel;
    private Button okButton;
    private Button cancelButton;
    private InputMode mode;

    public Dialogs()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        messageLabel = new Label();
        textBox = new TextBox();
        hintLabel = new Label();
        okButton = new Button();
        cancelButton = new Button();
        SuspendLayout();
        messageLabel.Location = new Point(12, 9);
        messageLabel.Size = new Size(300, 30);
        textBox.Location = new Point(12, 42);
        textBox.Size = new Size(300, 20);
        textBox.TabIndex = 0;
        textBox.KeyPress += new KeyPressEventHandler(OnKeyPress);
        hintLabel.Location = new Point(12, 67);
        hintLabel.Size = new Size(300, 30);
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(156, 103);
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 1;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(237, 103);
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 2;
        cancelButton.Text = "Cancel";
        cancelButton.UseVisualStyleBackColor = true;
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(324, 138);
        Controls.Add(cancelButton);
        Controls.Add(okButton);
        Controls.Add(hintLabel);
        Controls.Add(textBox);
        Controls.Add(messageLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ResumeLayout(false);
    }

    public void Setup(string caption, string message, string hint, string text, InputMode mode)
    {
        this.mode = mode;
        Text = caption;
        messageLabel.Text = message;
        hintLabel.Text = hint;
        textBox.Text = text;
        textBox.SelectAll();
        ActiveControl = textBox;
    }

    public string GetText()
    {
        return textBox.Text;
    }

    private void OnKeyPress(object sender, KeyPressEventArgs e)
    {
        if (mode == InputMode.TextBox || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
            return;
        string allowed = mode == InputMode.Time ? ".,:" : ".,-";
        e.Handled = allowed.IndexOf(e.KeyChar) < 0;
    }
}
