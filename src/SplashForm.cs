using System.Drawing;
using System.Windows.Forms;

public sealed class SplashForm : Form
{
    private PictureBox pictureBox;
    private Label statusLabel;

    public SplashForm()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        pictureBox = new PictureBox();
        statusLabel = new Label();
        ((System.ComponentModel.ISupportInitialize)(pictureBox)).BeginInit();
        SuspendLayout();
        pictureBox.Image = ImageResources.GetBitmapTwo();
        pictureBox.Location = new Point(0, 0);
        pictureBox.Size = new Size(401, 240);
        pictureBox.TabStop = false;
        statusLabel.Location = new Point(4, 242);
        statusLabel.Size = new Size(393, 16);
        ClientSize = new Size(401, 260);
        Controls.Add(statusLabel);
        Controls.Add(pictureBox);
        FormBorderStyle = FormBorderStyle.None;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        ((System.ComponentModel.ISupportInitialize)(pictureBox)).EndInit();
        ResumeLayout(false);
    }

    public void SetStatus(string text)
    {
        statusLabel.Text = text;
        Refresh();
    }
}
