/*
 * Checks the main form's start and stop through the Server helper and the config it reads and
 * writes. Starting must listen on the configured port or, on a taken port, log a failure and stay
 * stopped; closing the form must write every key; Config must read back what it saved; and a port
 * entered in the parameter dialog must apply at the next start.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ScanBarServer.Tests
{
    public class ServerTests
    {
        [Fact]
        public void StartListensOnTheConfiguredPort()
        {
            using (Server s = new Server())
            {
                Assert.Contains("条码服务器[127.0.0.1:" + s.Port + "]启动成功!", s.Log);
                Assert.Equal("断开服务", s.Button("TB2").Text);
                // TB1, which opens the parameter dialog, is expected disabled while serving, so
                // the dialog test stops the server first.
                Assert.False(s.Button("TB1").Enabled);
                s.Gun();
            }
        }

        [Fact]
        public void TakenPortFailsAndLeavesTheServerStopped()
        {
            // The listener holds the port so the form's own bind must fail.
            TcpListener taken = new TcpListener(IPAddress.Loopback, Server.FreePort());
            taken.Start();
            try
            {
                using (Server s = new Server(port: ((IPEndPoint)taken.LocalEndpoint).Port))
                {
                    Assert.Contains("条码服务器初始化失败", s.Log);
                    Assert.Equal("启动服务", s.Button("TB2").Text);
                }
            }
            finally
            {
                taken.Stop();
            }
        }

        [Fact]
        public void ClosingWritesEveryKey()
        {
            int port = Server.FreePort();
            // Only the port is given, so the host and upload address written on close must come
            // from the form's defaults, the host one expected to be 127.0.2.1.
            Server s = new Server("本地端口=" + port + "\n", port);
            string file = Path.Combine(s.Dir, "config.ini");
            // Disposing closes the form, which is expected to write config.ini.
            s.Dispose();
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            Assert.Contains("本地主机=127.0.2.1", lines);
            Assert.Contains("本地端口=" + port, lines);
            Assert.Contains(lines, l => l.StartsWith("远程网址="));
        }

        [Fact]
        public void ConfigReadsBackWhatItSaved()
        {
            // A random name that does not exist yet, so the first get returns the default.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Config cfg = new Config(file);
            Assert.Equal("默认", cfg.get("本地主机", "默认"));
            cfg.set("本地主机", "主机一");
            // The '=' inside the value checks that loading splits only at the first '='.
            cfg.set("远程网址", "http://h/a?b=c");
            cfg.save();
            Config again = new Config(file);
            Assert.Equal("主机一", again.get("本地主机", ""));
            Assert.Equal("http://h/a?b=c", again.get("远程网址", ""));
            Assert.Contains("本地主机=主机一", File.ReadAllText(file, Encoding.UTF8));
        }

        [Fact]
        public void ParameterDialogChangesThePortOfTheNextStart()
        {
            using (Server s = new Server())
            {
                s.Button("TB2").PerformClick();
                s.Button("TB1").PerformClick();
                // PerformClick returns with the dialog still open, so it was shown without
                // blocking and can be found among the open forms.
                frmParam dialog = Application.OpenForms.OfType<frmParam>().Single();
                Assert.Equal("127.0.0.1", dialog.HostName);
                Assert.Equal(s.Port.ToString(), dialog.HostPort);
                Assert.StartsWith("http://127.0.0.1:", dialog.WebAddr);
                int port = Server.FreePort();
                dialog.Controls["txtPort"].Text = port.ToString();
                ((Button)dialog.Controls["btnOK"]).PerformClick();
                // Closing a dialog shown without blocking also disposes it.
                Assert.True(dialog.IsDisposed);
                s.Button("TB2").PerformClick();
                // The new port is used only at this next start, after TB2 starts the server again.
                Assert.Contains("条码服务器[127.0.0.1:" + port + "]启动成功!", s.Log);
                s.Gun(port);
            }
        }
    }
}
