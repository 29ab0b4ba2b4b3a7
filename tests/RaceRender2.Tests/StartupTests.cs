using System.Windows.Forms;
using Xunit;

public class StartupTests
{
    [Fact]
    public void MainWindowStartsUnregisteredWithItsListsAndPreview()
    {
        MainForm main = Ui.Start();
        try
        {
            Assert.True(main.Visible);
            Assert.Contains("RaceRender 2", main.Text);
            Assert.Contains("Unregistered", main.Text);
            Assert.NotNull(Ui.Get<ListView>(main, "lanesList"));
            Assert.NotNull(Ui.Get<PictureBox>(main, "canvasBox").Image);
        }
        finally { Ui.Close(main); }
    }
}
