/*
 * Shows an agreement dialog and records the user's choice as an integer registry value. Accepting
 * stores a fixed nonzero value and closes the form with OK. Declining stores zero and, after a Yes
 * confirmation, cancels and exits the application. The window's own close control is blocked until
 * a button has set a result.
 */
using System;
using System.Windows.Forms;

public sealed partial class AgreementForm : Form
{
    public AgreementForm()
    {
        InitializeComponent();
    }

    private void go_Click(object sender, EventArgs e)
    {
        AppHelper.WriteRegistryInt(ResourceStrings.LoadStringResource(1183583150), 20111106);
        DialogResult = DialogResult.OK;
        Hide();
    }

    private void no_Click(object sender, EventArgs e)
    {
        // Zero is written before the prompt, so the stored value is cleared even if the user
        // answers No and stays on the form.
        AppHelper.WriteRegistryInt(ResourceStrings.LoadStringResource(1183583150), 0);
        DialogResult dr = MessageBox.Show(
            ResourceStrings.LoadStringResource(1183583162), 
            ResourceStrings.LoadStringResource(1183583017), 
            MessageBoxButtons.YesNo, 
            MessageBoxIcon.Question);
        if (dr == DialogResult.Yes)
        {
            DialogResult = DialogResult.Cancel;
            Application.Exit();
            Hide();
        }
    }

    private void next_Click(object sender, EventArgs e)
    {
        // With any other value of Core.dh the click does nothing.
        if (Core.dh == 1)
        {
            messageBox.Text = info_msg.Text;
        }
    }

    private void AgreementForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only user closes with no result yet are cancelled. Closes after go or no set
        // DialogResult, and those from Application.Exit, proceed.
        if (e.CloseReason == CloseReason.UserClosing && DialogResult == DialogResult.None)
        {
            e.Cancel = true;
        }
    }
}
