using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class UploadTests
{
    // FileUploader reads RR2_UPLOAD_SERVER once, so the upload and the stopped server share one test.
    [Fact]
    public void UploadStoresTheFileAndAStoppedServerGivesNoToken()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string folder = Path.Combine(temp, "uploads");
        string file = Path.Combine(temp, "lap data.csv");
        Directory.CreateDirectory(temp);
        byte[] data = new byte[200000];
        new Random(7).NextBytes(data);
        File.WriteAllBytes(file, data);

        string script = Path.Combine(Ui.Repo, "stubs", "upload_server.py");
        Process server = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" {port} \"{folder}\"") { UseShellExecute = false });
        try
        {
            for (int tries = 0; ; tries++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) when (tries < 100 && !server.HasExited) { Thread.Sleep(100); }
            }
            Environment.SetEnvironmentVariable("RR2_UPLOAD_SERVER", $"http://127.0.0.1:{port}/listviewer/scripts/");

            FileUploader uploader = new FileUploader();
            Assert.True(uploader.RequestToken("racer", "secret"));
            Assert.True(uploader.Upload("racer", "secret", UploadCategory.Data, file, false, out string message), message);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "lap data.csv")));
        }
        finally
        {
            if (!server.HasExited)
                server.Kill();
            server.WaitForExit();
        }

        Assert.False(new FileUploader().RequestToken("racer", "secret"));
        Directory.Delete(temp, true);
    }
}
