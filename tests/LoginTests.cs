/*
 * Runs start-up and login: the start screen, the account request, server and area lists,
 * platform-kit callbacks, and role creation up to the main interface. Game.Start takes an optional
 * script of server replies ("on … send …"), and Game.LogIn types the account and password and
 * submits them.
 */
using System.Text;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class LoginTests
{
	/// <summary>
	/// Formats text the same way Game.Sent formats payloads, so a UTF-8 string can be found inside
	/// a sent packet.
	/// </summary>
	static string Hex(string s) { return System.BitConverter.ToString(Encoding.UTF8.GetBytes(s)); }

	// Frames that take real time, as a player's do, so a packet can arrive within one.
	static System.Collections.IEnumerator RealTimeFrames() { while (true) { System.Threading.Thread.Sleep(20); yield return null; } }

	[Fact]
	public void StartShowsLoginPanelWithRememberedAccountAndLoadsTables()
	{
		// Set before Start so the login panel can pre-fill the remembered account.
		PlayerPrefs.SetString("saveAcc", "bob");
		Game.Start();
		Assert.True(Game.Find("ANCHOR/LoginPanel").activeInHierarchy);
		Assert.Equal("bob", Game.Find("ANCHOR/LoginPanel/Login_Register/Acc_Input").GetComponent<UIInput>().text);
		// Start also loads the data tables; the random-name table has 236 rows.
		Assert.Equal(236, MainScript.GetDataBase.randomName.Count);
	}

	[Fact]
	public void LoginSendsAccountAndShowsServersGroupedByArea()
	{
		// The 10/2 reply lists two servers in two areas, North and South.
		Game.Start(@"
on login 10 20
send 10 2 short:2 int:1 string:""North 1"" string:North string:127.0.0.1 int:7777 int:1 byte:0 long:7 int:0 string:"""" int:0 int:0 int:0 int:2 string:""South 1"" string:South string:127.0.0.1 int:7777 int:1 byte:0 long:7 int:0 string:"""" int:0 int:0 int:0", alone: true);
		Game.LogIn("carol", "42");
		// The account name travels as UTF-8 inside the 10/20 request.
		Assert.Contains(Hex("carol"), Game.Sent(10, 20)[0]);
		Assert.Equal("North 1", Game.Text("ANCHOR/LoginPanel/ChooseServer/AllChooseGameServer/ChooseGameServer(Clone)/ServerName"));
		Assert.Equal("North", Game.Text("ANCHOR/LoginPanel/ChooseServer/AllArea/Area1/Label"));
		// The first area fills the existing Area1 entry, and each further area is cloned from it.
		Assert.Equal("South", Game.Text("ANCHOR/LoginPanel/ChooseServer/AllArea/Area1(Clone)/Label"));
		Game.Run("click ANCHOR/LoginPanel/ChooseServer/AllArea/Area1(Clone)", "wait 0.1");
		// Clicking an area redraws the server list with that area's servers only.
		Assert.Equal("South 1", Game.Text("ANCHOR/LoginPanel/ChooseServer/AllChooseGameServer/ChooseGameServer(Clone)/ServerName"));
		// A successful login stores the account under saveAcc.
		Assert.Equal("carol", PlayerPrefs.GetString("saveAcc"));
	}

	[Fact]
	public void ChoosingAServerThatHoldsARoleAsksForItsInfoAndALoginServerThatClosesEndsTheThread()
	{
		// The login server sends one server that holds a role and then closes the connection. The
		// game connection replies to 10/4.
		Game.Start(@"
on login 10 20
send 10 2 short:1 int:3 string:""East 3"" string:East string:127.0.0.1 int:7777 int:1 byte:1 long:8 int:777 string:Bob int:2 int:0 int:0
close
on connect game
send 10 4 short:1", alone: true);
		Game.LogIn("bob", "9");
		// The closed login connection ends the login socket's thread.
		Assert.False(LoginSocket.m_bThreadFlag);
		Game.Run("click ANCHOR/LoginPanel/ChooseServer/AllChooseGameServer/ChooseGameServer(Clone)");
		// Without these real-time frames, the 2-second wait could pass before the game reply
		// arrives.
		Game.Handle<GameLoginHandle>().StartCoroutine(RealTimeFrames());
		Game.Run("wait 2");
		Assert.Equal("00-00-00-00-00-00-00-08-00-03-62-6F-62-00-00-00-01-00-03-00-00-03-09-01-04-00", Game.Sent(10, 4)[0]);
		// Choosing a server that holds a role sends a single 10/4 request and a single 13/1
		// request.
		Assert.Single(Game.Sent(13, 1));
	}

	[Fact]
	public void EmptyPasswordIsRefusedWithoutSending()
	{
		Game.Start();
		Game.LogIn("dave", "");
		Assert.Equal("平台密码不能为空", Game.Text("PromptPanel/Label"));
		// An empty password shows the prompt that the platform password can't be empty (平台密码不能为空),
		// and no 10/20 is sent.
		Assert.Empty(Game.Sent(10, 20));
	}

	[Fact]
	public void PlatformKitCallbacksLogIn()
	{
		Game.Start();
		Game.Run("type ANCHOR/LoginPanel/Login_Register/Acc_Input frank", "type ANCHOR/LoginPanel/Login_Register/Pass_Input 777",
			"send Main U3D_loginCallBack 9", "wait 1");
		Assert.Empty(Game.Sent(10, 20));
		Game.Run("send Main U3D_currentUserName Erin", "wait 1");
		// The username callback triggers the send. The payload holds the callback's name in lower
		// case, "erin", and not the typed account.
		Assert.EndsWith(Hex("erin") + "-00-00-00-01-00-00-00-00-00-00-00-09", Game.Sent(10, 20)[0]);
	}

	[Fact]
	public void ChoosingServerCreatingRoleAndEnteringShowsMainInterface()
	{
		Game.Start();
		Game.LogIn();
		Game.Run("click ANCHOR/LoginPanel/ChooseServer/AllChooseGameServer/ChooseGameServer(Clone)", "wait 2", "send ANCHOR ClickRandomName");
		string name = Game.Find("ANCHOR/LoginPanel/CreateRole/InputName/Input").GetComponent<UIInput>().text;
		// The random name must start with a surname from the name table, and the create request
		// ends with that name's bytes.
		Game.Run("send ANCHOR ClickIntoGame", "wait 4");
		Assert.Contains(MainScript.GetDataBase.randomName.Values, r => name.StartsWith(r.m_surname));
		Assert.EndsWith(Hex(name), Game.Sent(10, 3)[0]);
		Assert.NotEmpty(Game.Sent(10, 4));
		// Entering the game shows the role's name, money and level on the main panel and creates
		// the bag handler.
		Assert.Equal("Hero", Game.Text("ANCHOR/MainPanel(Clone)/M_TopLeft/MainPanel_name_Label"));
		Assert.Equal("5000", Game.Text("ANCHOR/MainPanel(Clone)/M_TopLeft/money/MainPanel_money_Label"));
		Assert.Equal("1", Game.Text("ANCHOR/MainPanel(Clone)/M_TopLeft/MainPanel_level_Label"));
		Assert.NotNull(Game.Handle<UIGameBagHandle>());
	}
}
