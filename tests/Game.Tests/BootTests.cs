using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootLoadsTablesFetchesServerListAndGoesToLogin()
	{
		using (Game game = new Game())
		{
			LoadData data = game.Get<LoadData>();
			Assert.Empty(Player.Errors);
			Assert.NotEmpty(data.CardList);
			Assert.NotEmpty(data.MsgBoxInfoList);
			Assert.Equal(3, data.ZhenXingIDList.Count);
			GameObject start = GameHost.LogoScene();
			GameObject tip = GameObject.Find("LoadingLogin/Tip");
			// Waits for the server list; its first address must carry the test server's port, and
			// one more frame must pass before the loading tip is checked as hidden.
			game.RunUntil(() => data.m_bIsGetServerInfo);
			Assert.Equal(game.Server.TcpPort, data.AddressList[0].getPort());
			Player.Frame(0.05f);
			Assert.False(tip.activeSelf);
			start.SendMessage("OnClick");
			Player.Frame(0.05f);
			Assert.Equal("denglu", Application.loadedLevelName);
			ConnectServer con = game.Get<ConnectServer>();
			Assert.Equal("127.0.0.1", con.IP);
			Assert.Equal(game.Server.TcpPort, con.Port);
		}
	}
}
