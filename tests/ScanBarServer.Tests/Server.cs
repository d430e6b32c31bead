/*
 * Runs one shown main form per test. A fresh temp folder becomes the process's current directory,
 * a config.ini pointing at a free loopback port is written there, and the form is then created and
 * shown, which the tests expect to start listening. Guns opened through Gun are remembered so
 * Dispose can close them after the form, and WaitFor pumps messages so the form's invoked socket
 * updates run on the test thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The form's socket threads Invoke onto the thread that made it, so WinForms tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScanBarServer.Tests
{
    /// <summary>
    /// The shown main form, started in a fresh working folder that holds its config.ini, with the
    /// upload stand-in started beside it on request.
    /// </summary>
    sealed class Server : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        public readonly int Port;
        public readonly frmScanBar Form;
        private readonly Process upload;
        private readonly List<TcpClient> guns = new List<TcpClient>();

        public Server(string config = null, int port = 0, bool withUpload = false)
        {
            Directory.CreateDirectory(Dir);
            // A zero port means pick a free one; the taken-port test passes a busy port on
            // purpose.
            Port = port != 0 ? port : FreePort();
            // The upload address gets its own free port even without withUpload, so the config
            // always names one.
            string web = "http://127.0.0.1:" + FreePort() + "/serverX.svc";
            if (withUpload)
            {
                // The prefix ends in '/', which HttpListener requires, and the child runs in Dir
                // so its uploads.txt lands where Uploads reads it.
                upload = Process.Start(new ProcessStartInfo("mono",
                    "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UploadServer.exe") + "\" " + web + "/")
                {
                    WorkingDirectory = Dir,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                });
                // Blocks until the child prints its first line, which it writes only after
                // listener.Start, so later uploads are not refused.
                upload.StandardOutput.ReadLine();
            }
            File.WriteAllText(Path.Combine(Dir, "config.ini"),
                config ?? "本地主机=127.0.0.1\n本地端口=" + Port + "\n远程网址=" + web + "\n", Encoding.UTF8);
            // Set before the form is constructed, since the form is expected to find config.ini in
            // the current folder.
            Environment.CurrentDirectory = Dir;
            Form = new frmScanBar();
            Form.Show();
        }

        public static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read back and then released for
            // the caller to bind.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Pumps the form's messages until the condition holds, for ten seconds at most.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                // DoEvents runs the Invoke calls queued by the form's socket threads; this thread
                // owns the form, so without it no update would ever show.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checked once more after the loop so a timeout fails the test instead of returning
            // quietly.
            Assert.True(condition());
        }

        public ToolStripItem Button(string name)
        {
            // Controls are found by Name, so these strings must match the form's control names.
            return ((ToolStrip)Form.Controls["ToolBar"]).Items[name];
        }

        public ListView.ListViewItemCollection Rows(string list)
        {
            return ((ListView)Form.Controls[list]).Items;
        }

        public string Log
        {
            get { return Form.Controls["txtLogText"].Text; }
        }

        public string Uploads
        {
            // The file appears only after the first append, so reading before any upload throws.
            get { return File.ReadAllText(Path.Combine(Dir, "uploads.txt")); }
        }

        /// <summary>Connects a gun and waits until the form lists it.</summary>
        public TcpClient Gun(int port = 0)
        {
            int before = Rows("lstBar").Count;
            TcpClient gun = new TcpClient("127.0.0.1", port != 0 ? port : Port);
            guns.Add(gun);
            // The row count taken before connecting means the gun is ready once exactly one more
            // row shows.
            WaitFor(() => Rows("lstBar").Count == before + 1);
            return gun;
        }

        public static void Send(TcpClient gun, string frames)
        {
            byte[] data = Encoding.UTF8.GetBytes(frames);
            gun.GetStream().Write(data, 0, data.Length);
        }

        public void Dispose()
        {
            // The form goes first; ClosingWritesEveryKey expects closing it to write config.ini
            // before the guns are closed.
            Form.Close();
            Form.Dispose();
            foreach (TcpClient gun in guns)
            {
                gun.Close();
            }
            if (upload != null)
            {
                // The upload server loops forever, so it has to be killed.
                upload.Kill();
                upload.WaitForExit();
            }
        }
    }
}
