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
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			ConnectServer con = game.Get<ConnectServer>();
			con.IP = "127.0.0.1";
			con.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			con.ChangeServerInfo();
			using (TcpClient peer = listener.AcceptTcpClient())
			{
				game.RunUntil(() => con.IsConnected);
				NetworkStream stream = peer.GetStream();
				byte[] first = Encoding.UTF8.GetBytes("{\"Type\":202,\"Changed\":[{\"Type\":");
				byte[] rest = Encoding.UTF8.GetBytes("4,\"Value\":777}]}\r");
				stream.Write(first, 0, first.Length);
				stream.Flush();
				System.Threading.Thread.Sleep(200);
				Assert.NotEqual(777, game.Get<LocatValue>().gold);
				stream.Write(rest, 0, rest.Length);
				game.RunUntil(() => game.Get<LocatValue>().gold == 777);
			}
			listener.Stop();
		}
	}
}
