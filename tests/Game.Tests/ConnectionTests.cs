/*
 * Drives ConnectServer over real loopback TCP sockets. The first test sends a reply cut inside a
 * multi-byte character and checks that it is applied only once it is complete. The second logs in
 * through the test server and checks the login message and the "/mm" line. It then stops the
 * server and checks the reconnect box. The third points the client at a closed port and checks
 * that the disconnect box waits for a frame.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class ConnectionTests
{
	[Fact]
	public void MessageSplitOverTwoReadsReachesMsgReceiptWhole()
	{
		using (Game game = new Game())
		{
			// Port 0 lets the system pick a free port, which is read back and given to
			// ConnectServer before ChangeServerInfo starts the connect.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			ConnectServer con = game.Get<ConnectServer>();
			con.IP = "127.0.0.1";
			con.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			con.ChangeServerInfo();
			// Blocks until the client's connect arrives.
			using (TcpClient peer = listener.AcceptTcpClient())
			{
				game.RunUntil(() => con.IsConnected);
				NetworkStream stream = peer.GetStream();
				// the first read ends inside the first character of the name
				byte[] message = Encoding.UTF8.GetBytes("{\"Type\":416,\"Result\":0,\"Name\":\"龙骑士\"}\r");
				// The ASCII prefix is 31 bytes, so a cut at 32 sends it plus the first of the
				// three UTF-8 bytes of the name's first character.
				int cut = Encoding.UTF8.GetByteCount("{\"Type\":416,\"Result\":0,\"Name\":\"") + 1;
				stream.Write(message, 0, cut);
				stream.Flush();
				// Gives the socket thread time to take the half message, which must leave the name
				// untouched.
				System.Threading.Thread.Sleep(200);
				Assert.Equal("", game.Get<LocatValue>().strSearchName);
				stream.Write(message, cut, message.Length - cut);
				game.RunUntil(() => game.Get<LocatValue>().strSearchName == "龙骑士");
			}
			listener.Stop();
		}
	}
}

public class LinkTests
{
	[Fact]
	public void ConnectSendsFramedMessagesGetsRepliesBeatsAndShowsDisconnectBox()
	{
		using (Game game = new Game())
		{
			LocatValue player = game.Login();
			Assert.Contains("\"Name\":\"tester\"", game.Server.WaitFor((int)MessageAll.Login_C2S, 1000));
			Assert.Equal("Tester", player.myName);
			// Waits up to five seconds for a "/mm" line from the client.
			Assert.NotNull(game.Server.WaitFor(m => m == "/mm", 5000));
			MessageBoxCtr boxes = game.Get<CommonData>().msgBoxCtr;
			Application.LoadLevel("zhuye");
			Player.Frame(0.05f);
			// The reconnect button must target this object, so it is made after the zhuye level is
			// loaded.
			GameObject main = Game.Make("MessageMain");
			game.Server.Stop();
			game.RunUntil(() => boxes.ConnectNetMsgBox.MsgBoxMainObj.activeSelf, 15);
			Assert.Equal("ReLoadDengLu", boxes.ConnectNetMsgBox.Btn[0].functionName);
			Assert.Same(main, boxes.ConnectNetMsgBox.Btn[0].target);
			Assert.False(game.Get<ConnectServer>().IsConnected);
		}
	}

	[Fact]
	public void RefusedConnectShowsTheDisconnectBoxFromTheMainThread()
	{
		using (Game game = new Game())
		{
			Application.LoadLevel("denglu");
			Player.Frame(0.05f);
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			ConnectServer con = game.Get<ConnectServer>();
			con.IP = "127.0.0.1";
			con.Port = ((IPEndPoint)closed.LocalEndpoint).Port;
			// Stopped before connecting, so the port refuses.
			closed.Stop();
			con.ChangeServerInfo();
			System.Threading.Thread.Sleep(500);
			// the connect fails on a socket thread, which leaves the box to the next frame
			GameObject box = game.Get<CommonData>().msgBoxCtr.ConnectNetMsgBox.MsgBoxMainObj;
			Assert.False(box.activeSelf);
			game.RunUntil(() => box.activeSelf);
		}
	}
}
