using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Help, about, licence agreement and registration. The licence check stays in force: every key is refused.
public class HelpTests
{
    const string Web = "https://telbevelsoftware.example/";
    static int Reg(string name) => AppHelper.ReadRegistryInt(name, -1);
    static ToolStripMenuItem Item(MainForm main, string field) => Ui.Get<ToolStripMenuItem>(main, field);
    static string Version => Core.AccessChecker.VersionText();

    [Fact]
    public void AgreementAcceptedAtFirstStartIsRemembered()
    {
        Ui.Settings(agreed: false);
        Ui.Answer("I Agree");
        MainForm main = Ui.Show();
        try
        {
            Assert.StartsWith("License Agreement", Ui.Shown.Last());
            Assert.Equal(20111106, Reg("LicenseAccepted"));
            Ui.Close(main);
            int shown = Ui.Shown.Count;
            main = Ui.Show();
            Assert.True(main.Visible);
            Assert.Equal(shown, Ui.Shown.Count);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void AgreementDeclinedAsksThenEndsTheProgramBeforeTheOtherStartUpSteps()
    {
        Ui.Settings(agreed: false);
        AppHelper.WriteRegistryInt("LastReminderDay", 0);   // the reminder would ask if start-up went on
        Ui.Answer(f => Ui.Later(f, () => { Ui.Click(f, "I Do Not Agree"); Ui.Click(f, "I Do Not Agree"); }));
        Ui.Answer("No");
        Ui.Answer("Yes");
        MainForm main = Ui.Show(Ui.DataLog());   // nor is the file given to the program opened
        try
        {
            Assert.Contains("Quit now?", Ui.Shown.Last());
            Assert.Contains("Quit now?", Ui.Shown[Ui.Shown.Count - 2]);
            Assert.True(main.IsDisposed);
            Assert.True(Ui.Get<bool>(main, "isClosing"));
            Assert.Equal(0, Reg("LicenseAccepted"));
            Assert.Equal(0, Reg("LastReminderDay"));
            Assert.Equal(0U, Core.DeviceTable.GetChannelCount());
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void TitleShowsProductVersionAndUnregisteredWithTheRegisterItem()
    {
        MainForm main = Ui.Start();
        try
        {
            Assert.True(main.Visible);
            Assert.Contains("RaceRender 2 - " + Version + " - Unregistered", main.Text);
            Assert.True(Item(main, "registerMenuItem").Available);
            Assert.Equal("&Register...", Item(main, "registerMenuItem").Text);
            Assert.NotNull(Ui.Get<ListView>(main, "lanesList"));
            Assert.NotNull(Ui.Get<PictureBox>(main, "canvasBox").Image);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void RegisterOpensTheWebPageAndRefusesEveryKey()
    {
        MainForm main = Ui.Start();
        try
        {
            int opened = Ui.Opened().Length, shown = Ui.Shown.Count;
            Ui.Answer(f => Ui.Later(f, () =>
            {
                Ui.Click(f, "Drag Race Pro Registration");
                Ui.Get<TextBox>(f, "txtKey").Text = "ABCD-EFGH-1234";
                Ui.Get<TextBox>(f, "txtRegKey").Text = "RR2-0001";
                Ui.Click(f, "Verify Registration");
                Ui.Get<TextBox>(f, "txtKey").Text = "";
                Ui.Click(f, "Verify Registration");
                f.DialogResult = DialogResult.Cancel;
            }));
            Ui.Answer("OK");
            Ui.Answer("OK");
            Ui.Press(main, Keys.Control | Keys.U);
            Assert.Equal(new[] { Web + "key/update_drl.php" }, Ui.Opened().Skip(opened));
            Assert.Equal(2, Ui.Shown.Skip(shown).Count(s => s.Contains("registration key was refused")));
            Assert.Contains("Unregistered", main.Text);
            Assert.True(Item(main, "registerMenuItem").Available);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void ReminderAtStartAsksOnceADay()
    {
        Ui.Settings();
        AppHelper.WriteRegistryInt("LastReminderDay", 0);
        Ui.Answer("Yes");
        Ui.Answer(f => f.DialogResult = DialogResult.Cancel);
        MainForm main = Ui.Show();
        try
        {
            Assert.Contains("is not registered. Register it now?", Ui.Shown[Ui.Shown.Count - 2]);
            Assert.Contains("Verify Registration", Ui.Shown.Last());
            Assert.Equal(int.Parse(DateTime.Today.ToString("yyyyMMdd")), Reg("LastReminderDay"));
            Ui.Close(main);
            int shown = Ui.Shown.Count;
            main = Ui.Show();
            Assert.Equal(shown, Ui.Shown.Count);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void HelpWebsiteAndUpdateItemsOpenTheirPages()
    {
        MainForm main = Ui.Start();
        try
        {
            int opened = Ui.Opened().Length;
            Ui.Press(main, Keys.F1);
            Ui.ClickField(main, "optionsMenuItem");
            Ui.Answer("OK");
            Ui.ClickField(main, "helpMenu");
            Assert.Contains("This is RaceRender 2 " + Version, Ui.Shown.Last());
            Assert.Equal(new[] { Web + "media/help/index.html", Web, Web }, Ui.Opened().Skip(opened));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void HelpTargetThatCannotBeOpenedShowsTheErrorBox()
    {
        MainForm main = Ui.Start();
        Environment.SetEnvironmentVariable("RR2_OPEN_EXIT", "2");
        try
        {
            Ui.Answer("OK");
            Ui.Press(main, Keys.F1);
            Assert.Contains("The file: " + Web + "media/help/index.html could not be found", Ui.Shown.Last());
        }
        finally
        {
            Environment.SetEnvironmentVariable("RR2_OPEN_EXIT", null);
            Ui.Close(main);
        }
    }

    [Fact]
    public void PanelHelpButtonsOpenTheirPages()
    {
        MainForm main = Ui.Start();
        try
        {
            int opened = Ui.Opened().Length;
            Action<Form> help = f =>
            {
                CancelEventArgs click = new CancelEventArgs();
                Ui.Call(f, "OnHelpButtonClicked", click);
                Assert.True(click.Cancel);
            };
            Action<Form> helpAndClose = f => { help(f); f.DialogResult = DialogResult.Cancel; };
            Ui.Answer(helpAndClose);
            Ui.ClickField(main, "saveMenuItem");    // New from template: the template picker
            Ui.Answer(helpAndClose);
            Ui.ClickField(main, "helpButton");      // Options
            Ui.Answer(helpAndClose);
            Ui.ClickField(main, "registerMenuItem");       // Register
            Ui.ClickField(main, "saveButton");      // the timeline window
            help(MainForm.ChildForms.toolForm);
            main.AddFile(Ui.DataLog());
            Ui.Get<ListView>(main, "itemsList").Items[0].Selected = true;
            main.ShowDetails(null, EventArgs.Empty);
            Ui.Answer(helpAndClose);
            Ui.Handle(MainForm.ChildForms.itemForm.MdiChildren.OfType<RecordEditorForm>().First(), "_KeyLabelClicked");   // key time
            Assert.Equal(new[] { "templates", "options", "verify", "timeline", "key" }.Select(p => Web + "media/help/" + p + ".html"),
                Ui.Opened().Skip(opened));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void AboutShowsProductVersionAndLicenceStatusAndCloses()
    {
        MainForm main = Ui.Start();
        try
        {
            Ui.Answer("OK");
            Ui.ClickField(main, "aboutMenuItem");
            Assert.StartsWith("About RaceRender 2:", Ui.Shown.Last());
            Assert.Contains("Version " + Version, Ui.Shown.Last());
            Assert.Contains("Unregistered", Ui.Shown.Last());
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is AboutDialog);
        }
        finally { Ui.Close(main); }
    }
}
