using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The upload server stand-in on one port for the whole run: FileUploader reads RR2_UPLOAD_SERVER once per process.
internal static class UploadServer
{
    static readonly int port = FreePort();

    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int free = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("RR2_UPLOAD_SERVER", $"http://127.0.0.1:{free}/listviewer/scripts/");
        return free;
    }

    // Starts the server storing into folder; the caller stops it with Stop.
    public static Process Start(string folder)
    {
        string script = Path.Combine(Ui.Repo, "stubs", "upload_server.py");
        Process server = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" {port} \"{folder}\"") { UseShellExecute = false });
        for (int tries = 0; ; tries++)
        {
            try { new TcpClient("127.0.0.1", port).Close(); return server; }
            catch (SocketException) when (tries < 100 && !server.HasExited) { Thread.Sleep(100); }
        }
    }

    public static void Stop(Process server)
    {
        if (!server.HasExited)
            server.Kill();
        server.WaitForExit();
    }
}

public class UploadTests
{
    [Fact]
    public void UploadStoresTheFileOnTheServer()
    {
        string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string folder = Path.Combine(temp, "uploads");
        string file = Path.Combine(temp, "lap data.csv");
        Directory.CreateDirectory(temp);
        byte[] data = new byte[200000];
        new Random(7).NextBytes(data);
        File.WriteAllBytes(file, data);

        Process server = UploadServer.Start(folder);
        try
        {
            FileUploader uploader = new FileUploader();
            Assert.True(uploader.RequestToken("racer", "secret"));
            Assert.True(uploader.Upload("racer", "secret", UploadCategory.Data, file, false, out string message), message);
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "lap data.csv")));
        }
        finally { UploadServer.Stop(server); }
        Directory.Delete(temp, true);
    }
}
