/*
 * Tests UpdateManager's downloads and server version lookup against a local Python server. Each
 * test class instance makes a fresh temp folder whose "files" subfolder holds UpdateVer.xml. A
 * python3 script beside the test binary is started with a free port and the folder above "files".
 * The default web proxy is pointed at that port, so requests to update.example go to the local
 * process. Dispose kills the server after each test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace ShopeeChats.AutoUpdate.Tests
{
    public class UpdateManagerTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "files");
        private readonly Process server;
        private readonly UpdateManager manager = new UpdateManager();

        public UpdateManagerTests()
        {
            Directory.CreateDirectory(root);
            File.WriteAllText(Path.Combine(root, "UpdateVer.xml"), UpdateConfigTests.ServerXml);
            int port = FreePort();
            string args = Path.Combine(Application.StartupPath, "update_server.py") + " " + port + " " + Path.GetDirectoryName(root);
            server = Process.Start(new ProcessStartInfo("python3", args) { UseShellExecute = false, RedirectStandardOutput = true });
            // DefaultWebProxy is static, so this redirects every WebRequest in the test process
            // that uses the default proxy.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            // This blocks until the script writes its first line, a ready signal that comes before
            // any request is sent.
            server.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            server.Kill();
        }

        /// <summary>
        /// Port 0 makes the OS choose an unused loopback port. The port is released before
        /// returning, so another process could take it first.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void DownFileSavesServedFile()
        {
            File.WriteAllText(Path.Combine(root, "a"), "abc");
            manager.DownFile("http://update.example/files/a", root + "/b");
            Assert.Equal("abc", File.ReadAllText(root + "/b"));
        }

        [Fact]
        public void DownFileLogsMissingFile()
        {
            string log = Path.Combine(Application.StartupPath + @"\log", "UpdateLog.txt");
            // Deleting the log first means the assertions see only text from this download.
            File.Delete(log);
            manager.DownFile("http://update.example/files/none", root + "/b");
            string text = File.ReadAllText(log);
            Assert.Contains("下载文件失败", text);
            Assert.Contains("http://update.example/files/none", text);
        }

        [Fact]
        public void GetSeverVersionReadsServerFileOrGivesDefaults()
        {
            UpdateConfigTests.AssertServerSettings(manager.GetSeverVersion());
            // A freshly freed port has nothing listening, so the request fails and default
            // settings with version "1.0" are expected.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", FreePort());
            Assert.Equal("1.0", manager.GetSeverVersion().Version);
        }
    }
}
