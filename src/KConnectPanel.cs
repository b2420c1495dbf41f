/*
 * Wraps each request in a JSON envelope {"action": code, "data": payload} and posts it over one
 * shared HttpClient to a server URL read from Resources/Settings on first use. A coroutine then
 * polls the task, so the callbacks run on the player loop. A transport error, a non-success
 * status, or an "err" other than ERR_CODE_NONE shows messageDialog and then calls the optional
 * failure callback; any other reply goes parsed to the success callback.
 */
using UnityEngine;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CYRORIA;

/// <summary>
/// Sends each request to the server named in Resources/Settings.json and hands the reply to the
/// callback on the player loop. Also holds the dialogs and helpers the rest of the game reaches through it.
/// </summary>
public class KConnectPanel : MonoBehaviour {
	public static string sServerUrl;
	static HttpClient sClient = new HttpClient();

	public KMessageDialog messageDialog;
	public KSimpleMessageDialog mSimpleMessageDialog;
	public KTempNoticePanel tempNoticePanel;
	public KNewbieTeachManager mNewbieTeachManager;
	public LevelUpFrameScript mLevelupFrame;
	public GotInvenInfoScript mGotInvenInfo;

	public void Connect(NetAction action, GetNetActionData getData, NetConnectSuccesCallback success, CommCallback failed = null)
	{
		// getData runs here, at send time, so the payload reflects the caller's fields as they are
		// now; a null delegate sends "data":null.
		Send(action, getData == null ? null : getData(), success, failed);
	}

	public void ConnectWithStr(NetAction action, string json, NetConnectSuccesCallback success)
	{
		Send(action, json, success, null);
	}

	void Send(NetAction action, string json, NetConnectSuccesCallback success, CommCallback failed)
	{
		// Read once into a static, so every panel and scene posts to the same URL.
		if (sServerUrl == null)
		{
			sServerUrl = JsonData.Parse(Resources.Load<TextAsset>("Settings").text)["server"].toString();
		}
		// json is spliced in unescaped, so it must already be valid JSON. Example: action 5 with
		// an empty string gives {"action":5,"data":null}.
		string body = "{\"action\":" + (int)action + ",\"data\":" + (string.IsNullOrEmpty(json) ? "null" : json) + "}";
		// Post starts the request at once; WaitReply only watches it.
		StartCoroutine(WaitReply(Post(sServerUrl, body), success, failed));
	}

	static async Task<string> Post(string url, string body)
	{
		HttpResponseMessage res = await sClient.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json"));
		res.EnsureSuccessStatusCode();
		return await res.Content.ReadAsStringAsync();
	}

	IEnumerator WaitReply(Task<string> task, NetConnectSuccesCallback success, CommCallback failed)
	{
		// Checking once per frame keeps the callbacks on Unity's main thread, where scene objects
		// may be touched.
		while (!task.IsCompleted)
		{
			yield return null;
		}
		JsonData reply = null;
		string msg = "无法连接服务器";
		// A faulted task, including one from EnsureSuccessStatusCode, leaves reply null and keeps
		// the default message.
		if (task.Status == TaskStatus.RanToCompletion)
		{
			reply = JsonData.Parse(task.Result);
			// A reply with no "err" key counts as success.
			if (reply.Contains("err") && reply["err"].toInt() != (int)NetErrResult.ERR_CODE_NONE)
			{
				msg = reply.Contains("msg") ? reply["msg"].toString() : KMulLanguage.sGetText("S_UNKNOW_ERROR");
				reply = null;
			}
		}
		if (reply == null)
		{
			messageDialog.Show(msg);
			if (failed != null)
			{
				failed();
			}
			yield break;
		}
		success(reply);
	}
}
