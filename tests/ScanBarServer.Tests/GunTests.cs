/*
 * Drives the shown main form through real loopback sockets via the Server helper, each TcpClient
 * playing a scan gun. The tests expect frames shaped @@n:payload##: the form greets a new gun with
 * @@1:##, a @@1 frame names the gun in lstBar, and a barcode frame adds a lstDetail row and
 * uploads it with the gun's name. Every check polls with WaitFor, because the form's socket work
 * reaches the list views only while the test thread pumps messages.
 */
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace ScanBarServer.Tests
{
    public class GunTests
    {
        [Fact]
        public void GunIsGreetedNamedAndDropped()
        {
            using (Server s = new Server())
            {
                TcpClient gun = s.Gun();
                // Waiting until six bytes are available first means a missing greeting fails by
                // timeout instead of Read blocking forever.
                Server.WaitFor(() => gun.Available >= 6);
                byte[] greeting = new byte[6];
                gun.GetStream().Read(greeting, 0, 6);
                Assert.Equal("@@1:##", Encoding.UTF8.GetString(greeting));
                string ep = gun.Client.LocalEndPoint.ToString();
                // Column 2 of a gun's row is expected to hold the peer endpoint as the server sees
                // it, which is the client's local endpoint.
                Assert.Equal(ep, s.Rows("lstBar")[0].SubItems[2].Text);
                Assert.Contains("发送:@@1:##成功", s.Log);

                Server.Send(gun, "@@1:G01##");
                // The name arrives asynchronously; column 1 changes only once the form has handled
                // the frame.
                Server.WaitFor(() => s.Rows("lstBar")[0].SubItems[1].Text == "G01");

                gun.Close();
                Server.WaitFor(() => s.Rows("lstBar").Count == 0);
                Assert.Contains("扫码枪[" + ep + "]已经关闭", s.Log);
            }
        }

        [Fact]
        public void StopDropsGunsAndStartListensAgain()
        {
            using (Server s = new Server())
            {
                TcpClient gun = s.Gun();
                s.Button("TB2").PerformClick();
                Assert.Contains("扫码枪服务器已经关闭", s.Log);
                Assert.Equal("启动服务", s.Button("TB2").Text);
                Assert.Empty(s.Rows("lstBar"));
                gun.ReceiveTimeout = 5000;
                // Reading until Read returns 0 proves the server closed this connection; the 5 s
                // timeout makes a socket that stays open throw instead of hanging.
                while (gun.GetStream().Read(new byte[16], 0, 16) > 0) { }
                // With the server stopped, a fresh connection must be refused.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", s.Port));

                s.Button("TB2").PerformClick();
                Assert.Equal("断开服务", s.Button("TB2").Text);
                s.Gun();
            }
        }

        [Fact]
        public void ScansAreUploadedWithTheGunId()
        {
            using (Server s = new Server(withUpload: true))
            {
                TcpClient named = s.Gun();
                Server.Send(named, "@@1:G01##");
                Server.WaitFor(() => s.Rows("lstBar")[0].SubItems[1].Text == "G01");
                Server.Send(named, "@@2:6901234567890##");
                Server.WaitFor(() => s.Rows("lstDetail").Count == 1);
                // Columns 1 to 3 of a detail row are expected to be gun name, barcode and upload
                // result.
                Assert.Equal(new[] { "G01", "6901234567890", "OK" },
                    new[] { 1, 2, 3 }.Select(i => s.Rows("lstDetail")[0].SubItems[i].Text));
                Assert.Contains("G01\t6901234567890", s.Uploads);

                TcpClient unnamed = s.Gun();
                Server.Send(unnamed, "@@3:6901234567891##");
                Server.WaitFor(() => s.Rows("lstDetail").Count == 2);
                // A gun that never sent a name has no id to upload with, and the row is expected
                // to show Fail.
                Assert.Equal("Fail", s.Rows("lstDetail")[1].SubItems[3].Text);
                Assert.Contains("上传数据异常", s.Log);
            }
        }

        [Fact]
        public void FramesInOneWriteAreEachHandled()
        {
            using (Server s = new Server(withUpload: true))
            {
                TcpClient gun = s.Gun();
                // Both frames come in one write, so the form must split the received bytes at each
                // ## rather than treat one receive as one frame.
                Server.Send(gun, "@@1:G01##@@2:6901234567890##");
                Server.WaitFor(() => s.Rows("lstDetail").Count == 1);
                Assert.Equal("G01", s.Rows("lstBar")[0].SubItems[1].Text);
                Assert.Equal("6901234567890", s.Rows("lstDetail")[0].SubItems[2].Text);

                // A receive's log line shows only after the one before it was handled.
                Server.Send(gun, "@@1##");
                Server.WaitFor(() => s.Log.Contains("=>@@1##"));
                Server.Send(gun, "end");
                Server.WaitFor(() => s.Log.Contains("=>end"));
                // @@1## has no colon and end has no frame marks; neither may rename the gun or add
                // a detail row.
                Assert.Equal("G01", s.Rows("lstBar")[0].SubItems[1].Text);
                Assert.Single(s.Rows("lstDetail"));
            }
        }
    }
}
