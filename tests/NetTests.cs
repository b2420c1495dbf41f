/*
 * Boots the server and the core scene, then uses its connect panel to check how failed requests
 * reach the player and the caller.
 */
using UnityEngine;

public class NetTests
{
	static KConnectPanel Boot()
	{
		TestGame.Boot();
		TestGame.Load("Common/Core");
		return TestGame.Find("KCoreManager/ConnectPanel").GetComponent<KConnectPanel>();
	}

	[Fact]
	public void ErrorReplyShowsDialogAndCallsFailed()
	{
		KConnectPanel panel = Boot();
		TestGame.SetReply("LOGIN", "{\"err\":4,\"msg\":\"relogin\"}");
		bool succeeded = false, failed = false;
		// An error reply runs only the failure callback and shows its msg in a dialog that has OK
		// but no Cancel.
		panel.Connect(NetAction.LOGIN, null, reply => succeeded = true, () => failed = true);
		TestGame.RunUntil(() => failed);
		Assert.False(succeeded);
		Assert.Equal("relogin", TestGame.Find("KCoreManager/ConnectPanel/MessageDialog/Label").GetComponent<UILabel>().text);
		Assert.False(TestGame.Find("KCoreManager/ConnectPanel/MessageDialog/ButtonCancel").activeSelf);
		TestGame.Click("KCoreManager/ConnectPanel/MessageDialog/ButtonOK");
		Assert.False(panel.messageDialog.gameObject.activeSelf);
	}

	[Fact]
	public void RefusedConnectionShowsDialog()
	{
		KConnectPanel panel = Boot();
		// Nothing listens on port 1 of loopback, so the request is refused.
		KConnectPanel.sServerUrl = "http://127.0.0.1:1/";
		bool succeeded = false;
		panel.ConnectWithStr(NetAction.LOGIN, "{}", reply => succeeded = true);
		TestGame.RunUntil(() => panel.messageDialog.gameObject.activeSelf);
		// Two extra frames confirm that the success callback never runs late.
		TestGame.Frames(2);
		Assert.False(succeeded);
	}
}
